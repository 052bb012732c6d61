namespace Torvofen.EtubeProject
{
    /// <summary>
    /// 63/67Uユニットを含むチャートの新規座標
    /// </summary>
    public static class ChartDrawPoint
    {
        /// <summary>
        /// Fixed chart layout values. As const fields they are copied into calling code at compile
        /// time, so changing one requires rebuilding the callers.
        /// </summary>
        public const int StartX = 8;
        public const int StartY = 36;

        public const int Height1 = 52;
        public const int Height2 = 79;
        public const int Height3 = 129;
        public const int HeightExtension = 13;
        public const int Height4 = 13;
        public const int Space1 = 7;
        public const int Space2 = 31;

        public const int HomeWidth1 = 152;
        public const int HomeWidth2 = 177;
        public const int HomeWidthExtension = 38; //変更後：38 変更前：25
        public const int UnitWidth1 = 165;
        public const int UnitWidth2 = 338;

        public const int UnitBeginX = 192;
        public const int UnitRigntX = 365;

        public const int LineLeft = 272;
        public const int LineCenter = 360;
        public const int LineRight = 445;

        public const int StSwRightX = 355;
    }
}
