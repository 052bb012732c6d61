/*
 * A unit with no known category. Its static spec uses the Unknown category, series 255 (the same
 * series value as the SeriesUnknownUnit fallbacks) and a fixed model name, and every instance in
 * any slot is given it.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ペアリング機能では未知のユニットを表現するためのクラス
    /// </summary>
    public class UnknownUnit : Unit
    {
        private static UnitSpec spec_;

        static UnknownUnit()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.Unknown,
                SeriesNo = 255,
                ModelNo = "Unknown Unit",
            };
        }

        public UnknownUnit(byte slotNo)
            : base(slotNo)
        {
            this.spec = spec_;
        }

        public static UnitSpec Spec { get { return spec_; } }
    }
}
