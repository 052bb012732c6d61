using System;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証データの送信情報
    /// </summary>
    public class WarrantyAccessData
    {
        /// <summary>
        /// フレームID
        /// </summary>
        public string FrameID { get; set; }

        /// <summary>
        /// 処理日時
        /// </summary>
        public DateTime ProceccingDate { get; set; }

        /// <summary>
        /// レポートデータ
        /// </summary>
        public string ReportData { get; set; }
    }
}
