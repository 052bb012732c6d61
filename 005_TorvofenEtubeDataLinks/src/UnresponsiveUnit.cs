/*
 * Supplies a placeholder unit whose shared dummy spec has Unknown category and a fixed label, so a
 * slot with no response can still be held as a Unit.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ペアリング機能では応答無しに対するユニットを表現するためのユニット
    /// </summary>
    public class UnresponsiveUnit : Unit
    {
        private static UnitSpec spec_;

        static UnresponsiveUnit()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.Unknown,
                ModelNo = "Unresponsive Unit",
                IsDummy = true,
            };
        }

        public UnresponsiveUnit(byte slotNo)
            : base(slotNo)
        {
            // Every instance shares the one dummy spec.
            this.spec = spec_;
        }

        public static UnitSpec Spec { get { return spec_; } }
    }
}
