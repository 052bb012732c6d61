namespace Torvofen.EtubeProject
{
    /// <summary>
    /// ユニット枠の座標
    /// </summary>
    public static class UnitFramePointInfo
    {
        /// <summary>
        /// Fixed coordinates for unit frames. As const fields they are compiled into callers, so a
        /// changed value takes effect only after the callers are rebuilt.
        /// </summary>
        public const int locationX1 = 191;
        public const int locationX2 = 370;
        public const int locationX3 = 355;
        public const int locationXL = 275;
        public const int locationY = 44;
        public const int locationOneBox = 110;
        public const int locationOneBoxS = 83;
        public const int locationPanelH1 = 34;
        public const int locationPanelH2 = 47;
        public const int locationPanelH3 = 72;
        public const int lineStartPtX1 = 132;
        public const int lineStartPtY1 = 28;
        public const int lineStartPtX2 = 75;
        public const int lineStartPtY2 = 39;
        public const int lineStartPtY3 = 64;
    }
}
