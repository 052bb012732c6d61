namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 2つのファームウェア（内蔵マイコン）を持つUnitの基本クラスです
    /// </summary>
    public abstract class MultipleFirmwareUnit : Unit
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        public MultipleFirmwareUnit(byte slotNo)
            : base(slotNo)
        {
        }

        /// <summary>
        /// 内蔵マイコン間のファームウェアバージョンが一致していないかどうか
        /// </summary>
        public bool IsFirmwareVersionDisagreement { get; set; }

        /// <summary>
        /// 電源の入っていない内蔵マイコンがあるかどうか
        /// </summary>
        public bool AreAnyMicomPoweredOff { get; set; }
    }
}
