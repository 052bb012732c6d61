using CrystalDecisions.CrystalReports.Engine;

namespace Torvofen.EtubeProject.WizardView.UnitLog.Report
{
    /// <summary>
    /// ユニットログのレポート
    /// </summary>
    public class UserReport : ReportDocument
    {
    }
}
