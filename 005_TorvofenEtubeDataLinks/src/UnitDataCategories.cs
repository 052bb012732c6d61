namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// データの分類名を宣言したクラスです。
    /// </summary>
    public static class UnitDataCategories
    {
        #region 共通設定情報
        /// <summary>共通設定情報</summary>
        public static readonly string CommonSetting = "common_setting";
        /// <summary>ユニット情報</summary>
        public static readonly string UnitSetting = "unit_setting";
        /// <summary>無線接続情報</summary>
        public static readonly string ConnectionSetting = "connection_setting";
        /// <summary>設定情報</summary>
        public static readonly string Setting = "setting";
        /// <summary>設定情報(1桁目)</summary>
        public static readonly string Setting1 = "setting1";
        /// <summary>設定情報(2桁目)</summary>
        public static readonly string Setting2 = "setting2";
        /// <summary>使用履歴情報</summary>
        public static readonly string UseHistory = "use_history";
        /// <summary>故障履歴情報</summary>
        public static readonly string FailureHistory = "failure_history";
        #endregion
    }
}
