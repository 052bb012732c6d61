namespace Torvofen.SMPCE1COM {
    /// <summary>
    /// Value type: copies made during assignment or taken from a list do not share field changes,
    /// though FwDataArray still points to the same array.
    /// </summary>
    public struct CreatedDataItem
    {
        /// <summary>
        /// ファームバイナリの書き込みから何バイト目を起点として作成したデータか
        /// </summary>
        public int DataIndex;
        /// <summary>
        /// コンストラクタで指定したサイズのバイナリデータ
        /// </summary>
        public byte[] FwDataArray;
        /// <summary>
        /// 区分点までのチェックサム
        /// </summary>
		public byte PartCheckSum;
        /// <summary>
        /// パケットナンバー
        /// </summary>
        public byte PacketNumber;
        /// <summary>
        /// チェックサムとノーチェックサムメモ
        /// </summary>
        public bool IsCheckSum;
        /// <summary>
        /// ブートプロ転送区分前のチェックサム
        /// </summary>
        public byte BeforPartCheckSum;
        /// <summary>
        /// ヘッダ情報を除くブートプロ転送区分前のチェックサムの合計
        /// </summary>
        public byte BeforAllCheckSum;
    }
}
