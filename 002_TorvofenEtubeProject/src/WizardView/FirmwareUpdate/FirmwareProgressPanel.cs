using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.WizardView.FirmwareProgressHelper;

namespace Torvofen.EtubeProject.WizardView.FirmwareUpdate
{
    /// <summary>
    /// ファームウェアを書き込む画面(更新・復元)の共通部分: メッセージの下に書き込みの進捗バーと
    /// 残り時間を表示する。書き込み中は画面を移動しない。
    /// </summary>
    public class FirmwareProgressPanel : WizardContentPanel
    {
        protected TableLayoutPanel tableLayoutPanel1;
        protected Label lblMessage;
        protected ProgressBar progressBar;
        protected Label lblRemainTime;
        private System.Windows.Forms.Timer progressTimer;
        private IContainer components = null;

        /// <summary>
        /// 書き込みを行うワーカー
        /// </summary>
        protected Worker worker;

        /// <summary>
        /// 表示する書き込みの進捗(ワーカーが設定し、タイマーが表示する)
        /// </summary>
        protected volatile UnitProgressData progress;

        public FirmwareProgressPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 書き込み中は画面を移動しない(書き込みを終えてから移動する)
        /// </summary>
        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            return worker == null || !worker.IsWorking;
        }

        /// <summary>
        /// 進捗と残り時間を表示して、ワーカーを始める。
        /// </summary>
        protected void StartWriting()
        {
            progressBar.Visible = true;
            lblRemainTime.Visible = true;
            progressTimer.Start();
            worker.Start();
        }

        /// <summary>
        /// 進捗と残り時間の表示を終える。
        /// </summary>
        protected void StopProgress()
        {
            progressTimer.Stop();
            progressBar.Visible = false;
            lblRemainTime.Visible = false;
        }

        /// <summary>
        /// 結果のメッセージ(失敗は赤字)と「終了」ボタンを表示する。
        /// </summary>
        protected void ShowResult(string message, bool isError)
        {
            lblMessage.Text = message;
            if (isError)
            {
                lblMessage.ForeColor = Color.Red;
            }
            SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
            CenterButtonVisible = true;
        }

        /// <summary>
        /// 書き込みの進捗と残り時間を表示する。
        /// </summary>
        private void progressTimer_Tick(object sender, EventArgs e)
        {
            if (progress == null)
            {
                return;
            }
            progressBar.Maximum = Math.Max(1, progress.ProgressSize);
            progressBar.Value = Math.Min(progress.ProgressValue, progressBar.Maximum);
            // A negative estimate means none is known yet.
            long sec = progress.RemainSec;
            lblRemainTime.Text = sec < 0 ? string.Empty : string.Format(TextTableManager.GetCommonText("RemainTime"), sec / 60, sec % 60);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblMessage = new Label();
            this.progressBar = new ProgressBar();
            this.lblRemainTime = new Label();
            this.progressTimer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblRemainTime, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            //
            // lblMessage
            //
            this.lblMessage.AutoSize = true;
            this.lblMessage.Margin = new Padding(5);
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            //
            // progressBar
            //
            this.progressBar.Dock = DockStyle.Fill;
            this.progressBar.Margin = new Padding(5);
            this.progressBar.Name = "progressBar";
            this.progressBar.Visible = false;
            //
            // lblRemainTime
            //
            this.lblRemainTime.AutoSize = true;
            this.lblRemainTime.Margin = new Padding(5);
            this.lblRemainTime.Name = "lblRemainTime";
            this.lblRemainTime.Visible = false;
            //
            // progressTimer
            //
            this.progressTimer.Interval = 500;
            this.progressTimer.Tick += new EventHandler(this.progressTimer_Tick);
            //
            // FirmwareProgressPanel
            //
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FirmwareProgressPanel";
            this.Size = new Size(351, 310);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
