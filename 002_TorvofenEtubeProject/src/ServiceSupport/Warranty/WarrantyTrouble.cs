namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// ユニットの不具合(イベント)情報
    /// </summary>
    public class WarrantyTrouble
    {
        /// <summary>
        /// イベントID (0: no event)
        /// </summary>
        public int? EventId { get; set; }

        /// <summary>
        /// レポート内容
        /// </summary>
        public string ReportContents { get; set; }

        /// <summary>
        /// イベント時のクランク回転数
        /// </summary>
        public int EventCrankRevolutions { get; set; }

        /// <summary>
        /// 累積クランク回転数
        /// </summary>
        public int CumulativeCrankRevolutions { get; set; }
    }
}
