using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.FirmwareProgressHelper;

namespace Torvofen.EtubeProject.WizardView.FirmwareUpdate
{
    /// <summary>
    /// SM-PCE1 自身のファームウェア更新画面: 接続中のSM-PCE1のファームウェアをファームウェア
    /// ファイルの最新版と比べ、新しければ確認の上、進捗と残り時間を表示しながら書き込む。
    /// </summary>
    public class SmPce1UpdateLandingPanel : WizardContentPanel
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private ProgressBar progressBar;
        private Label lblRemainTime;
        private System.Windows.Forms.Timer progressTimer;
        private IContainer components = null;

        /// <summary>
        /// 書き込みを行うワーカー
        /// </summary>
        private Worker updateWorker;

        /// <summary>
        /// 書き込み作業データ
        /// </summary>
        private FirmwareWorkingData workingData;

        /// <summary>
        /// 書き込みの進捗
        /// </summary>
        private UnitProgressData progress;

        public SmPce1UpdateLandingPanel()
        {
            InitializeComponent();
            LeftButtonVisible = false;
        }

        private void DoLoad(object sender, EventArgs e)
        {
            var unit = UnitManager.PcInterfaceInfo.Unit;
            workingData = new FirmwareWorkingData
            {
                Unit = unit,
                UpdateFileSet = SmPce1Unit.Spec.Firmware.GetNewestUpdateFileSet(unit.IsPrototype),
            };
            var newVersion = workingData.UpdateFileSet != null ? workingData.UpdateFileSet.Version : null;
            if (newVersion != null && workingData.DcasFileSet != null && (unit.Version == null || unit.Version.ToInteger() < newVersion.ToInteger()))
            {
                lblMessage.Text = string.Format(GetLocalText("Msg1"), unit.Version, newVersion);
                SetRightButtonText(GetCommonText("Update"), GetCommonEnglishText("Update"));
            }
            else
            {
                lblMessage.Text = GetLocalText("Msg2");
                RightButtonVisible = false;
                SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
            }
        }

        public override void RightButtonClickedHandler()
        {
            CenterButtonVisible = false;
            RightButtonVisible = false;
            lblMessage.Text = GetLocalText("Msg3");
            progressBar.Visible = true;
            lblRemainTime.Visible = true;

            progress = new UnitProgressData(workingData, false);
            updateWorker = new Worker(this, updateWorker_DoWork);
            updateWorker.Completed += updateWorker_Completed;
            progressTimer.Start();
            updateWorker.Start();
        }

        /// <summary>
        /// 書き込み中は画面を移動しない
        /// </summary>
        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            return updateWorker == null || !updateWorker.IsWorking;
        }

        private void updateWorker_DoWork(object sender, WorkerEventArgs e)
        {
            UnitManager.IsUpdating = true;
            EtubeDataLinksMain.Instance.UpdateProgress = progress.OnUpdateProgress;
            try
            {
                progress.State = ProgressState.DCASWrite;
                workingData.Result = workingData.Unit.UpdateFirmware(workingData.DcasFileSet, null);
            }
            finally
            {
                EtubeDataLinksMain.Instance.UpdateProgress = null;
                UnitManager.IsUpdating = false;
            }
            progress.State = workingData.Result == FirmwareUpdateResult.Success ? ProgressState.Completed : ProgressState.Error;
        }

        private void updateWorker_Completed(object sender, WorkerEventArgs e)
        {
            progressTimer.Stop();
            progressBar.Visible = false;
            lblRemainTime.Visible = false;
            if (workingData.Result == FirmwareUpdateResult.Success)
            {
                lblMessage.Text = GetLocalText("Msg4");
            }
            else
            {
                lblMessage.Text = GetLocalText("Msg5");
                lblMessage.ForeColor = Color.Red;
            }
            SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
            CenterButtonVisible = true;
        }

        private void progressTimer_Tick(object sender, EventArgs e)
        {
            UpdatePanel.ShowProgress(progress, progressBar, lblRemainTime);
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
            // SmPce1UpdateLandingPanel
            //
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SmPce1UpdateLandingPanel";
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
