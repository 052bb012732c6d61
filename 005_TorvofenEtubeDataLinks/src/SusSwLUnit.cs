/*
 * Defines a virtual unit for the left-side control switch. Its dummy spec has series 0x03, unit
 * number 0xff and IsDummy set, and no category, firmware or commands. Each instance takes its slot
 * number from the caller and shares the one static spec.
 */
using Torvofen.EtubeCommons;

using Commons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニットクラスの実装 - SUS-SW-L (仮想ユニット)
    /// </summary>
    /// <remarks>このユニットはスペシャルユニットです．</remarks>
    public class SusSwLUnit : Unit
    {
        /// <summary>
        /// ユニットの仕様情報.
        /// </summary>
        private static UnitSpec susSwLSpec;

        /// <summary>
        /// ユニットの仕様情報への参照を返します.
        /// </summary>
        public static UnitSpec Spec
        {
            get
            {
                return susSwLSpec;
            }
        }

        /// <summary>
        /// 静的なメンバの初期化を行います.
        /// </summary>
        static SusSwLUnit()
        {
            SusSwLUnit.susSwLSpec = new UnitSpec()
            {   
                SeriesNo = 0x03,
                UnitNo = 0xff,
                ModelNo = "Control switch on side L",
                IsDummy = true,
            };
        }

        /// <summary>
        /// 引数付きコンストラクタ.
        /// </summary>
        /// <param name="slotNo">ユニットが接続されているスロット番号.</param>
        public SusSwLUnit( byte slotNo )
            : base( slotNo )
        {
            // Points the instance at the shared static spec; changes to it affect every instance.
            this.spec = SusSwLUnit.susSwLSpec;
        }
    }
}
