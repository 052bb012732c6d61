namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// 画面遷移情報
    /// </summary>
    class WizardContentInfo
    {
        /// <summary>
        /// 遷移先の画面ID
        /// </summary>
        public string ContentID { get; set; }

        /// <summary>
        /// 遷移先の画面に渡すパラメータ
        /// </summary>
        public object Parameter { get; set; }
    }
}
