using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.FirmwareWriting
{
    /// <summary>
    /// ファームウェア復元の準備画面: 途中で終わったファームウェア更新(TerminatedFirmupInfo)の
    /// ユニットだけをつないでもらい、ブートローダで動作しているユニットを探す。
    /// 見つかれば復元(WritePanel)へ進み、見つからなければもう一度探せる。
    /// </summary>
    public class PrepareRestorationPanel : WizardContentPanel
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private ProgressBar progressBar;
        private IContainer components = null;

        /// <summary>
        /// ブートローダを探すワーカー
        /// </summary>
        private Worker searchWorker;

        /// <summary>
        /// 見つかったユニット(見つからなければnull)
        /// </summary>
        private FirmwareBrokenUnit brokenUnit;

        /// <summary>
        /// 中断されたファームウェア情報
        /// </summary>
        public FirmwareWorkingSaveData TerminatedFirmupInfo { get; set; }

        public PrepareRestorationPanel()
        {
            InitializeComponent();
            LeftButtonVisible = false;
            SetRightButtonText(GetCommonText("NextStr"), GetCommonEnglishText("NextStr"));
        }

        private UnitSpec TargetSpec
        {
            get { return Unit.AllSpecs.FirstOrDefault(s => s.ModelNo == TerminatedFirmupInfo.ModelNo); }
        }

        private void DoLoad(object sender, EventArgs e)
        {
            ContentTitle = GetCommonText("Firmware restoration");
            lblMessage.Text = string.Format(ApplicationCommons.CombineText(
                GetCommonText("FirmwareUpdateTerminated"),
                GetCommonText("BeginFirmwareRestoration"),
                GetCommonText("Connect _ alone to PC"),
                GetLocalText("Msg1")),
                TerminatedFirmupInfo.ModelNo);
        }

        public override void RightButtonClickedHandler()
        {
            CenterButtonVisible = false;
            RightButtonVisible = false;
            progressBar.Visible = true;
            lblMessage.Text = GetLocalText("Msg2");

            searchWorker = new Worker(this, searchWorker_DoWork);
            searchWorker.Completed += searchWorker_Completed;
            searchWorker.Start();
        }

        /// <summary>
        /// 探している間は画面を移動しない
        /// </summary>
        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            return searchWorker == null || !searchWorker.IsWorking;
        }

        private void searchWorker_DoWork(object sender, WorkerEventArgs e)
        {
            brokenUnit = null;
            var spec = TargetSpec;
            if (spec != null && EtubeDataLinksPce.GetRunningBootloaderExistence())
            {
                var unit = new FirmwareBrokenUnit { SelectedSpec = spec };
                if (unit.LoadBootloaderInfo())
                {
                    brokenUnit = unit;
                }
            }
        }

        private void searchWorker_Completed(object sender, WorkerEventArgs e)
        {
            progressBar.Visible = false;
            if (brokenUnit == null)
            {
                lblMessage.Text = string.Format(GetLocalText("Msg3"), TerminatedFirmupInfo.ModelNo);
                CenterButtonVisible = true;
                RightButtonVisible = true;
                return;
            }

            var spec = brokenUnit.SelectedSpec;
            WizardControl.Next(new WritePanel
            {
                FirmwareBrokenUnit = brokenUnit,
                WriteWorkingData = new FirmwareWorkingData
                {
                    Unit = null,
                    UpdateFileSet = spec.Firmware.GetNewestUpdateFileSet(brokenUnit.IsPrototype),
                    Result = FirmwareUpdateResult.None,
                },
                BootPatchWorkingData = new BootPatchWorkingData(false, spec),
            });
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
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblMessage = new Label();
            this.progressBar = new ProgressBar();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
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
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.Visible = false;
            //
            // PrepareRestorationPanel
            //
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PrepareRestorationPanel";
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
