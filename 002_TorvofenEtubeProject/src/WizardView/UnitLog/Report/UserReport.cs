using CrystalDecisions.CrystalReports.Engine;

namespace Torvofen.EtubeProject.WizardView.UnitLog.Report
{
    /// <summary>
    /// ユニットログのレポート。データにはユニットログの表(ユニット名、バージョン、項目、値)を結び付ける。
    /// </summary>
    public class UserReport : ReportDocument
    {
    }
}
