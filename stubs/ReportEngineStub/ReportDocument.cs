// Stand-in for the report engine (CrystalDecisions.CrystalReports.Engine and CrystalDecisions.Shared);
// it is not the engine and draws no report. It holds only the members the program calls: a report
// is bound to a DataTable with SetDataSource, exported with ExportToDisk and released with Dispose.
// ExportToDisk writes the bound data as CSV (a header line of the column captions, then one line
// per row, fields quoted where they hold a comma, quote or line break) to the file the program
// names, whatever format it asks for.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
    /// <summary>
    /// 出力形式
    /// </summary>
    public enum ExportFormatType
    {
        /// <summary>PDF</summary>
        PortableDocFormat,
    }
}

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

        /// <summary>
        /// 結び付けたデータをファイルに出力する(この代役ではCSV)。
        /// </summary>
        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            if (this.dataSource == null)
            {
                throw new InvalidOperationException("No data source is set.");
            }
            var text = new StringBuilder();
            text.AppendLine(string.Join(",", this.dataSource.Columns.Cast<DataColumn>().Select(c => Field(c.Caption))));
            foreach (DataRow row in this.dataSource.Rows)
            {
                text.AppendLine(string.Join(",", row.ItemArray.Select(v => Field(Convert.ToString(v)))));
            }
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }

        private static string Field(string value)
        {
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        public void Dispose()
        {
            this.dataSource = null;
        }
    }
}
