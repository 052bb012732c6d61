namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// dbSCLogテーブルのItemPosition列で使用する定数クラス
    /// </summary>
    public static class SCLogItemKey
    {
        /// <summary>
        /// 距離計単位（マイル/ＫＭ）
        /// </summary>
        public const string DistanceUnit = "DistanceUnit";

        /// <summary>
        /// バックライト
        /// </summary>
        public const string BackLight = "BackLight";

        /// <summary>
        /// ビープ音
        /// </summary>
        public const string Beep = "Beep";

        /// <summary>
        /// 言語
        /// </summary>
        public const string Language = "Language";

        /// <summary>
        /// 表示時間
        /// </summary>
        public const string DisplayTime = "DisplayTime";

        /// <summary>
        /// 走行時間
        /// </summary>
        public const string DrivingTime = "DrivingTime";

        /// <summary>
        /// 平均速度
        /// </summary>
        public const string AverageVelocity = "AverageVelocity";

        /// <summary>
        /// 最高速度
        /// </summary>
        public const string MaximumVelocity = "MaximumVelocity";

        /// <summary>
        /// 航続距離残量
        /// </summary>
        public const string RangeOverview = "RangeOverview";

        /// <summary>
        /// ケイデンス
        /// </summary>
        public const string Cadence = "Cadence";

        /// <summary>
        /// 現在時刻
        /// </summary>
        public const string Nowtime = "NowTime";

        /// <summary>
        /// バックライト輝度
        /// </summary>
        public const string BackLightBrightness = "BackLightBrightness";

        /// <summary>
        /// 文字表示色
        /// </summary>
        public const string FontColor = "FontColor";

        /// <summary>
        /// 身長
        /// </summary>
        public const string BodyHeight = "BodyHeight";

        /// <summary>
        /// 体重
        /// </summary>
        public const string BodyWeight = "BodyWeight";

        //--LogCordium
        /// <summary>
        /// FRONT SUS
        /// </summary>
        public const string SusFClimbState = "SusFClimbState";

        /// <summary>
        /// REAR SUS
        /// </summary>
        public const string SusRClimbState = "SusRClimbState";

        /// <summary>
        /// FRONT SUS
        /// </summary>
        public const string SusFTrailState = "SusFTrailState";

        /// <summary>
        /// REAR SUS
        /// </summary>
        public const string SusRTrailState = "SusRTrailState";

        /// <summary>
        /// FRONT SUS
        /// </summary>
        public const string SusFDescendState = "SusFDescendState";

        /// <summary>
        /// REAR SUS
        /// </summary>
        public const string SusRDescendState = "SusRDescendState";
    }
}
