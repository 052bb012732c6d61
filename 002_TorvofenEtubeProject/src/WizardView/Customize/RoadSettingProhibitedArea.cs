namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// ロードSTモードの禁止値に関するロジック
    /// </summary>
    public static class RoadSettingProhibitedArea
    {
        /// <summary>
        /// フリーポジションの0始まりのポジション位置
        /// </summary>
        public const int FreamPositon = 2;

        /// <summary>
        /// ロードSTモード可能な最大ポジション位置(Gen2)
        /// </summary>
        public const int RdPositionMaxGen2 = 2;

        /// <summary>
        /// ロードSTモード可能な最大ポジション位置(Gen3)
        /// </summary>
        public const int RdPositionMaxGen3 = 4;
    }
}
