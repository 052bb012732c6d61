using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.ConnectionCheck;
using Torvofen.EtubeProject.WizardView.FirmwareProgressHelper;
using Torvofen.EtubeProject.WizardView.FirmwareUpdate;

namespace Torvofen.EtubeProject.WizardView.FirmwareWriting
{
    /// <summary>
    /// ファームウェア復元画面: ブートローダだけが動作しているユニット(FirmwareBrokenUnit)に
    /// ファームウェアを書き込む。表示するとすぐ、ブートローダが動作しているかを確かめてから
    /// 進捗と残り時間を表示しながら書き込み、要求があればブートパッチも続けて書き込む。
    /// 故障診断(DiagnosisPanel)から来たときは結果をパラメータにして戻り、それ以外は結果を表示する。
    /// </summary>
    public class WritePanel : WizardContentPanel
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
        private Worker writeWorker;

        /// <summary>
        /// 書き込みの進捗
        /// </summary>
        private UnitProgressData progress;

        /// <summary>
        /// 書き込み結果(DiagnosisPanel.Paramsの値)
        /// </summary>
        private string resultParam;

        /// <summary>
        /// 復元するユニット
        /// </summary>
        public FirmwareBrokenUnit FirmwareBrokenUnit { get; set; }

        /// <summary>
        /// Firmware書き込みの作業用データ
        /// </summary>
        public FirmwareWorkingData WriteWorkingData { get; set; }

        /// <summary>
        /// Boot書き込みの作業用データ
        /// </summary>
        public BootPatchWorkingData BootPatchWorkingData { get; set; }

        public WritePanel()
        {
            InitializeComponent();
            LeftButtonVisible = false;
            CenterButtonVisible = false;
            RightButtonVisible = false;
        }

        private void DoLoad(object sender, EventArgs e)
        {
            ContentTitle = GetCommonText("Firmware restoration");
            lblMessage.Text = string.Format(GetLocalText("Msg1"), FirmwareBrokenUnit.Name);

            progress = new UnitProgressData(WriteWorkingData, false);
            writeWorker = new Worker(this, writeWorker_DoWork);
            writeWorker.Completed += writeWorker_Completed;
            progressTimer.Start();
            writeWorker.Start();
        }

        /// <summary>
        /// 書き込み中は画面を移動しない
        /// </summary>
        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            return writeWorker == null || !writeWorker.IsWorking;
        }

        private void writeWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // A unit whose application answers is not broken and is left as it is.
            if (!EtubeDataLinksPce.GetRunningBootloaderExistence())
            {
                WriteWorkingData.Result = FirmwareUpdateResult.Error_TargetUnitRecognized;
                resultParam = DiagnosisPanel.Params.FirmwareNotBroken;
                return;
            }

            var unit = FirmwareBrokenUnit;
            var fileSet = WriteWorkingData.UpdateFileSet;
            var result = FirmwareUpdateResult.Error_NoFile;
            UpdatePanel.SaveRunningUpdate(unit.UnitSpec);
            EtubeDataLinksMain.Instance.UpdateProgress = progress.OnUpdateProgress;
            try
            {
                if (WriteWorkingData.DcasFileSet != null)
                {
                    progress.State = ProgressState.DCASWrite;
                    result = unit.UpdateFirmware(WriteWorkingData.DcasFileSet, null, FirmwareUpdatePattern.DCASWrite);
                }
                if (result == FirmwareUpdateResult.Success && BootPatchWorkingData != null && BootPatchWorkingData.IsBootPatchUpdate
                    && fileSet.ContainsFileType(FirmwareFileType.BootPatch))
                {
                    progress.State = ProgressState.BootPatchWrite;
                    BootPatchWorkingData.Status = UnitStatus.Processing;
                    result = unit.UpdateFirmware(fileSet[FirmwareFileType.BootPatch], null, FirmwareUpdatePattern.BootPatchAfterDCAS);
                    BootPatchWorkingData.Status = result == FirmwareUpdateResult.Success ? UnitStatus.CompletionUpdate : UnitStatus.Error;
                }
            }
            finally
            {
                EtubeDataLinksMain.Instance.UpdateProgress = null;
            }

            WriteWorkingData.Result = result;
            progress.State = result == FirmwareUpdateResult.Success ? ProgressState.Completed : ProgressState.Error;
            if (result == FirmwareUpdateResult.Success)
            {
                UpdatePanel.ClearRunningUpdate();
                resultParam = DiagnosisPanel.Params.FirmwareRestoreFinished;
            }
            else
            {
                resultParam = DiagnosisPanel.Params.FirmwareRestoreFailed;
            }
        }

        private void writeWorker_Completed(object sender, WorkerEventArgs e)
        {
            progressTimer.Stop();
            progressBar.Visible = false;
            lblRemainTime.Visible = false;

            if (WizardControl.Contains(typeof(DiagnosisPanel).FullName))
            {
                WizardControl.BackTo(typeof(DiagnosisPanel).FullName, resultParam);
                return;
            }

            if (resultParam == DiagnosisPanel.Params.FirmwareRestoreFinished)
            {
                lblMessage.Text = string.Format(GetLocalText("Msg2"), FirmwareBrokenUnit.Name);
            }
            else if (resultParam == DiagnosisPanel.Params.FirmwareNotBroken)
            {
                lblMessage.Text = GetLocalText("Msg3");
            }
            else
            {
                lblMessage.Text = string.Format(GetLocalText("Msg4"), FirmwareBrokenUnit.Name);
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
            //
            // lblRemainTime
            //
            this.lblRemainTime.AutoSize = true;
            this.lblRemainTime.Margin = new Padding(5);
            this.lblRemainTime.Name = "lblRemainTime";
            //
            // progressTimer
            //
            this.progressTimer.Interval = 500;
            this.progressTimer.Tick += new EventHandler(this.progressTimer_Tick);
            //
            // WritePanel
            //
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "WritePanel";
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
