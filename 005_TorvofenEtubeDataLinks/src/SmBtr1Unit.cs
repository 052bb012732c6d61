/*
 * Defines SM-BTR1 as a dummy unit whose spec has category Other, unit number 0xff and IsDummy set,
 * with no firmware or commands. Every instance sits on slot 0xFF and shares the one static spec.
 */
namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Unitクラスの実装 - SM-BTR1.
    /// </summary>
    /// <remarks>このUnitはスペシャルユニットです．</remarks>
    public class SmBtr1Unit : Unit
    {
        /// <summary>
        /// ユニットの仕様情報.
        /// </summary>
        private static UnitSpec btr1Spec;

        /// <summary>
        /// ユニットの仕様情報への参照を返します.
        /// </summary>
        public static UnitSpec Spec
        {
            get
            {
                return btr1Spec;
            }
        }

        /// <summary>
        /// 静的なメンバの初期化を行います.
        /// </summary>
        static SmBtr1Unit()
        {
            SmBtr1Unit.btr1Spec = new UnitSpec()
            {   
                Category = UnitCategory.Other,
                SeriesNo = 0x02,
                UnitNo = 0xff,
                ModelNo = "SM-BTR1",
                IsDummy = true
            };
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SmBtr1Unit()
            : base( 0xFF )
        {
            // Assigns the shared static spec; the slot was already fixed at 0xFF by the base call.
            this.spec = SmBtr1Unit.btr1Spec;
        }
    }
}
