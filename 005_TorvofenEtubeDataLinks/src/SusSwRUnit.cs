/*
 * Defines a virtual unit for the right-side control switch. Its dummy spec has series 0x03, unit
 * number 0xff and IsDummy set, and no category, firmware or commands. Instances take their slot
 * from the caller and all share the same static spec.
 */
using Torvofen.EtubeCommons;

using Commons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニットクラスの実装 - SUS-SW-R (仮想ユニット)
    /// </summary>
    /// <remarks>このユニットはスペシャルユニットです．</remarks>
    public class SusSwRUnit : Unit
    {
        /// <summary>
        /// ユニットの仕様情報.
        /// </summary>
        private static UnitSpec susSwRSpec;

        /// <summary>
        /// ユニットの仕様情報への参照を返します.
        /// </summary>
        public static UnitSpec Spec
        {
            get
            {
                return susSwRSpec;
            }
        }

        /// <summary>
        /// 静的なメンバの初期化を行います.
        /// </summary>
        static SusSwRUnit()
        {
            SusSwRUnit.susSwRSpec = new UnitSpec()
            {
                SeriesNo = 0x03,
                UnitNo = 0xff,
                ModelNo = "Control switch on side R",
                IsDummy = true,
            };
        }

        /// <summary>
        /// 引数付きコンストラクタ.
        /// </summary>
        /// <param name="slotNo">ユニットが接続されているスロット番号.</param>
        public SusSwRUnit( byte slotNo )
            : base( slotNo )
        {
            // Assigns the shared spec rather than a copy, so every instance sees the same object.
            this.spec = SusSwRUnit.susSwRSpec;
        }
    }
}
