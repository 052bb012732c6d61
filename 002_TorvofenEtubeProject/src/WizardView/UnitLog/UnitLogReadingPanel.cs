using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.UnitLog
{
    /// <summary>
    /// ユニットログ読み込み中パネルクラス。接続ユニットのログを読み、ログ表示パネルへ進む。
    /// </summary>
    public class UnitLogReadingPanel : WizardContentPanel
    {
        #region field - Controls

        private ProgressBar progressBar1;
        private Label lblMessage;

        #endregion

        #region Field

        /// <summary>
        /// ログ読み込みスレッド
        /// </summary>
        private Worker readWorker = null;

        /// <summary>
        /// 応答しなかったユニット
        /// </summary>
        private Unit timeoutUnit = null;

        private IContainer components = null;

        #endregion

        #region Property

        /// <summary>
        /// 接続されていない必須ユニット(ログ表とレポートに未接続として載せる)
        /// </summary>
        public IEnumerable<UnitCategory> NotConnectedUnits { get; set; }

        #endregion

        #region Constructor

        public UnitLogReadingPanel()
        {
            InitializeComponent();
            // The read cannot be stopped halfway, so no button is offered and the panel is not
            // kept to come back to.
            this.LeftButtonVisible = false;
            this.CenterButtonVisible = false;
            this.RightButtonVisible = false;
            this.EnabledBackStack = false;
            this.NotConnectedUnits = Enumerable.Empty<UnitCategory>();
        }

        #endregion

        #region Method

        internal override void OnStart()
        {
            base.OnStart();
            readWorker = new Worker(this, readWorker_DoWork);
            readWorker.Completed += readWorker_Completed;
            readWorker.Start(this.TextTableLanguage);
        }

        /// <summary>
        /// 読み込み中は画面移動を保留し、読み込みの終了後に再開する。
        /// </summary>
        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            if (readWorker != null && readWorker.IsWorking)
            {
                readWorker.ShutDownAsync();
                return false;
            }
            return true;
        }

        /// <summary>
        /// ログ読み込みスレッド処理。結果はログ表(ユニット名、バージョン、項目、値)。
        /// </summary>
        private void readWorker_DoWork(object sender, WorkerEventArgs e)
        {
            string langName = (string)e.Argument;
            var units = UnitManager.ConnectedUnitList.Where(u => u.UnitSpec.UnitLogDefinitions != null).ToList();
            var duUnit = UnitManager.ConnectedUnitList.FirstOrDefault(u => u.UnitSpec.Category == UnitCategory.DU);

            // バッテリーはドライブユニットの先にあり、ドライブユニットのスロットで読む
            var du = duUnit as DuE6000Unit;
            if (du != null && !units.Any(u => u.UnitSpec.Category == UnitCategory.BT) && du.BatteryUnit != null)
            {
                du.BatteryUnit.SlotNo = du.SlotNo;
                units.Add(du.BatteryUnit);
            }

            var table = CreateLogTable();
            foreach (var unit in units)
            {
                IEnumerable<UnitLogDataItem> items;
                try
                {
                    items = UnitLogUtility.GetUnitLog(unit, langName, duUnit, true).Concat(UnitLogUtility.GetBackup(unit, langName)).ToList();
                }
                catch (UnitLogTimeoutException)
                {
                    Log.ExceptionLog("ULG", string.Format("No response from {0} while reading the unit log.", unit.UnitSpec.ModelNo));
                    timeoutUnit = unit;
                    return;
                }
                string version = unit.Version == null ? string.Empty : unit.Version.ToString();
                foreach (var item in items)
                {
                    table.Rows.Add(unit.UnitSpec.ModelNo, version,
                        TextTableManager.GetCommonTextUnitLog(item.Name, langName) ?? item.Name,
                        GetValueText(item, langName, unit.UnitSpec.ModelNo));
                }
            }
            foreach (var category in this.NotConnectedUnits)
            {
                table.Rows.Add(category.GetCategoryDescription(), string.Empty, string.Empty, GetLocalText("NotConnected"));
            }
            e.Result = table;
        }

        /// <summary>
        /// ログ読み込みスレッド処理完了時処理
        /// </summary>
        private void readWorker_Completed(object sender, WorkerEventArgs e)
        {
            var table = e.Result as DataTable;
            if (WizardControl.IsInterruptingTransition)
            {
                WizardControl.ResumeTransition();
            }
            else if (table != null)
            {
                WizardControl.Next(new UnitLogResultPanel() { LogTable = table });
            }
            else if (timeoutUnit != null)
            {
                // 応答しなかったユニットのログは読めない
                var panel = new MessagePanel();
                panel.IsErrorContent = true;
                panel.ContentTitle = this.ContentTitle;
                panel.Message = string.Format(GetLocalText("Msg1"), timeoutUnit.UnitSpec.ModelNo)
                    + Environment.NewLine + GetCommonText("Check condition of electric wires");
                panel.LeftButtonVisible = false;
                panel.RightButtonVisible = false;
                WizardControl.Next(panel);
            }
        }

        /// <summary>
        /// ログ表を作成する。列の見出しは文字テーブルから取る。
        /// </summary>
        private DataTable CreateLogTable()
        {
            var table = new DataTable("UnitLog");
            table.Columns.Add("UnitName").Caption = GetCommonText("UnitNameStr");
            table.Columns.Add("FirmwareVersion").Caption = GetCommonText("VersionStr");
            table.Columns.Add("Item").Caption = GetLocalText("Item");
            table.Columns.Add("Value").Caption = GetLocalText("Value");
            return table;
        }

        /// <summary>
        /// ログ値の表示文字列(単位付き)を取得する。
        /// </summary>
        private static string GetValueText(UnitLogDataItem item, string langName, string modelNo)
        {
            string text = item.GetToShowValueInReport != null ? item.GetToShowValueInReport(item.Value, langName, modelNo) : item.Value.ToString();
            if (!item.IsError && !string.IsNullOrEmpty(item.Unit))
            {
                text += TextTableManager.GetCommonTextUnitLog(item.Unit, langName);
            }
            return text;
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
            this.progressBar1 = new ProgressBar();
            this.lblMessage = new Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(10, 60);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(331, 20);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(10, 10);
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // UnitLogReadingPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progressBar1);
            this.Name = "UnitLogReadingPanel";
            this.Size = new Size(351, 310);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
