using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.WizardView.UnitLog.Report;

namespace Torvofen.EtubeProject.WizardView.UnitLog
{
    /// <summary>
    /// ユニットログ表示パネルクラス。読んだログを表示し、ファイルに保存し、レポートを出力する。
    /// </summary>
    public class UnitLogResultPanel : WizardContentPanel
    {
        #region field - Controls

        private Label lblMessage;
        private ListView lvwLog;
        private LogButton btnSave;
        private LogButton btnReport;

        #endregion

        #region Field

        private IContainer components = null;

        #endregion

        #region Property

        /// <summary>
        /// ログ表(ユニット名、バージョン、項目、値)
        /// </summary>
        public DataTable LogTable { get; set; }

        #endregion

        #region Constructor

        public UnitLogResultPanel()
        {
            InitializeComponent();
            this.LeftButtonVisible = false;
            this.RightButtonVisible = false;
            this.SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
        }

        #endregion

        #region Method

        internal override void OnStart()
        {
            base.OnStart();
            foreach (DataColumn column in this.LogTable.Columns)
            {
                this.lvwLog.Columns.Add(column.Caption, 80);
            }
            foreach (DataRow row in this.LogTable.Rows)
            {
                this.lvwLog.Items.Add(new ListViewItem(row.ItemArray.Select(v => Convert.ToString(v)).ToArray()));
            }
        }

        /// <summary>
        /// 保存ボタン。ログ表をタブ区切りのテキストファイルに保存する。
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string fileName = SelectFile("FileDiv_TXT", ".txt");
            if (fileName == null)
            {
                return;
            }
            var text = new StringBuilder();
            text.AppendLine(string.Join("\t", this.LogTable.Columns.Cast<DataColumn>().Select(c => c.Caption)));
            foreach (DataRow row in this.LogTable.Rows)
            {
                text.AppendLine(string.Join("\t", row.ItemArray));
            }
            Write(() =>
            {
                File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
                Log.OperationLog(string.Format("The unit log was saved: \"{0}\"", fileName));
            });
        }

        /// <summary>
        /// レポートボタン。ログ表をレポートにしてPDFファイルに出力する。
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            string fileName = SelectFile("FileDiv_PDF", ".pdf");
            if (fileName == null)
            {
                return;
            }
            Write(() =>
            {
                using (UserReport report = new UserReport())
                {
                    report.SetDataSource(this.LogTable);
                    report.ExportToDisk(ExportFormatType.PortableDocFormat, fileName);
                }
                Log.OperationLog(string.Format("The unit log report was exported: \"{0}\"", fileName));
            });
        }

        /// <summary>
        /// Writes a file; a failure is logged and told as File > Save the log tells it.
        /// </summary>
        private static void Write(Action write)
        {
            try
            {
                write();
            }
            catch (Exception e)
            {
                Log.ExceptionLog(e);
                MessageDialog.ShowWarning(TextTableManager.GetText(typeof(MainForm).FullName, "LogSaveErrorMessage"));
            }
        }

        /// <summary>
        /// 保存先のファイルを選ぶ。キャンセル時はnull。
        /// </summary>
        /// <param name="filterKey">ファイルの種類の共通キー</param>
        /// <param name="extension">拡張子</param>
        private string SelectFile(string filterKey, string extension)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = GetCommonText(filterKey) + "|*" + extension;
                dialog.FileName = "UnitLog_" + DateTime.Now.ToString("yyyyMMddHHmmss") + extension;
                dialog.RestoreDirectory = true;
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        #endregion

        #region Component Designer

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.lvwLog = new ListView();
            this.btnSave = new LogButton();
            this.btnReport = new LogButton();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(10, 10);
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // lvwLog
            // 
            this.lvwLog.FullRowSelect = true;
            this.lvwLog.Location = new Point(10, 35);
            this.lvwLog.Name = "lvwLog";
            this.lvwLog.Size = new Size(331, 225);
            this.lvwLog.View = View.Details;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(10, 270);
            this.btnSave.Name = "btnSave";
            this.btnSave.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnSave.Size = new Size(160, 30);
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnReport
            // 
            this.btnReport.Location = new Point(181, 270);
            this.btnReport.Name = "btnReport";
            this.btnReport.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnReport.Size = new Size(160, 30);
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new EventHandler(this.btnReport_Click);
            // 
            // UnitLogResultPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lvwLog);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnReport);
            this.Name = "UnitLogResultPanel";
            this.Size = new Size(351, 310);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
