namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// スイッチの操作の表示テキスト（テキストテーブルのキー）
    /// </summary>
    public static class SwitchOperationText
    {
        /// <summary>Display</summary>
        public const string Display = "Display";
        /// <summary>Rear Shift Up</summary>
        public const string RearShiftUp = "Rear Shift Up";
        /// <summary>Rear Shift Down</summary>
        public const string RearShiftDown = "Rear Shift Down";
        /// <summary>D-FLY Ch1</summary>
        public const string DflyCh1 = "D-FLY Ch1";
        /// <summary>D-FLY Ch2</summary>
        public const string DflyCh2 = "D-FLY Ch2";
        /// <summary>D-FLY Ch3</summary>
        public const string DflyCh3 = "D-FLY Ch3";
        /// <summary>D-FLY Ch4</summary>
        public const string DflyCh4 = "D-FLY Ch4";
    }
}
