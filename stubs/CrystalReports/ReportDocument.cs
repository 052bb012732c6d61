// Stand-in for the report engine's ReportDocument (CrystalDecisions.CrystalReports.Engine); it is
// not the engine. It holds the members the program calls: a report is bound to its data with
// SetDataSource and released with Dispose.
using System;
using System.Data;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// データを結び付けて出力するレポート
    /// </summary>
    public class ReportDocument : IDisposable
    {
        private DataTable dataSource;

        /// <summary>
        /// レポートにデータを結び付ける。
        /// </summary>
        public void SetDataSource(DataTable dataTable)
        {
            this.dataSource = dataTable;
        }

        public void Dispose()
        {
            this.dataSource = null;
        }
    }
}
