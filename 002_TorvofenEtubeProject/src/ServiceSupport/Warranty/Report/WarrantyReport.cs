using CrystalDecisions.CrystalReports.Engine;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty.Report
{
    /// <summary>
    /// 保証書のレポート。データには保証情報の表(項目、値)を結び付ける。
    /// </summary>
    public class WarrantyReport : ReportDocument
    {
    }
}
