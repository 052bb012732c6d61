/*
 * Shows a wizard step that reads two sets of BLE contents from the target unit's slot on a
 * background worker and then moves the wizard on. Loading the panel calls DoLoad, which marks the
 * unit as retrieving and starts the worker. The worker fills nowBLE_1 and nowBLE_2, and the
 * Completed handler reads them. On success, fixed-size copies go to a new BLECustomizePanel. On
 * failure, an error MessagePanel is shown instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    public class BLELoadPanel : WizardContentPanel
    {
        /// <summary>
        /// Written by loadWorker_DoWork and read in loadWorker_Completed, so they are only valid
        /// after the worker reports success.
        /// </summary>
        byte[] nowBLE_1 = null;
        byte[] nowBLE_2 = null;
        Unit dgp;

        private Label lblMessage;
        private ProgressBar progressBar1;
        private System.ComponentModel.IContainer components = null;

        public Unit TargetUnit
        {
            get { return dgp; }
            set { dgp = value; }
        }

        Worker loadWorker = null;

        public BLELoadPanel()
        {
            this.InitializeComponent();

            this.RightButtonVisible = false;

            this.EnabledBackStack = false;

        }

        private void DoLoad(object sender, EventArgs e)
        {

            this.ContentTitle = this.GetText(@"Torvofen.EtubeProject.WizardView.Customize.BLELoadPanel", @":Title");

            // Stays SettingRetrieving on success; the failure path changes it to
            // SettingRetrieveError.
            this.TargetUnit.Status = UnitStatus.SettingRetrieving;
            this.loadWorker = new Worker(this, this.loadWorker_DoWork);
            this.loadWorker.Completed += new WorkerEventHandler(this.loadWorker_Completed);
            this.loadWorker.Start();

        }

        /// <summary>
        /// While the worker is busy, asks it to shut down and returns false to refuse the move;
        /// otherwise allows it.
        /// </summary>
        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            if (this.loadWorker != null && this.loadWorker.IsWorking)
            {
                this.loadWorker.ShutDownAsync();
                return false;
            }
            else
            {
                return true;
            }
        }

        private void loadWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // The final flag picks which contents are read: true fills nowBLE_1, false fills
            // nowBLE_2. The second read runs only if the first succeeds, and either failure sets
            // Result to false.
            if (!EWWUnitDataLink.GetBLEContents(TargetUnit.SlotNo, out nowBLE_1, true))
            {
                e.Result = false;
                return;
            }
            if (!EWWUnitDataLink.GetBLEContents(TargetUnit.SlotNo, out nowBLE_2, false))
            {
                e.Result = false;
                return;
            }
            e.Result = true;
        }

        private void loadWorker_Completed(object sender, WorkerEventArgs e)
        {
            bool isSuccess = false;
            // A null or non-bool Result counts as failure.
            if (e.Result != null && e.Result.GetType() == typeof(bool))
            {
                isSuccess = (bool)e.Result;
            }
            if (!isSuccess)
            {
                // When the wizard is interrupting a transition, a failure resumes it and no error
                // is shown.
                if (this.WizardControl.IsInterruptingTransition)
                {
                    this.WizardControl.ResumeTransition();
                }
                else
                {
                    this.TargetUnit.Status = UnitStatus.SettingRetrieveError;
                    MessagePanel mp = new MessagePanel();
                    mp.IsErrorContent = true;
                    mp.ContentTitle = this.GetText(@"Torvofen.EtubeProject.WizardView.Customize.BLECustomizePanel", @":Title");
                    mp.Message = this.GetCommonText(@"Failure_SettingRetrieve") + Environment.NewLine
                        + this.GetCommonText("Check condition of electric wires") + Environment.NewLine
                        + this.GetCommonText("If some wires are wanting, press 'Complete Setup' and retry connection check") + Environment.NewLine
                        + this.GetCommonText("Or else, check by diagnosis");
                    mp.LeftButtonVisible = false;
                    this.WizardControl.Next(mp);
                }
            }
            else
            {
                //① まずは初期取得完了
                BLECustomizePanel bleCustomizePanel = new BLECustomizePanel();
                bleCustomizePanel.TargetUnit = this.TargetUnit;
                // Array.Copy throws if nowBLE_1 is shorter than 6 bytes or nowBLE_2 is shorter
                // than 2.
                byte[] ble1 = new byte[6];
                byte[] ble2 = new byte[6];
                System.Array.Copy(nowBLE_1, 0, ble1, 0, 6);
                // Only two bytes are copied, so ble2[2] to ble2[5] stay zero.
                System.Array.Copy(nowBLE_2, 0, ble2, 0, 2);
                bleCustomizePanel.BLE1 = ble1;
                bleCustomizePanel.BLE2 = ble2;
                this.WizardControl.Next(bleCustomizePanel);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a text label and a marquee progress bar, and hooks the Load event to DoLoad so
        /// the read starts when the panel loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = Color.FromArgb(240, 240, 240);
            this.lblMessage.ImeMode = ImeMode.NoControl;
            this.lblMessage.Location = new Point(10, 10);
            this.lblMessage.Margin = new Padding(5);
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(47, 12);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "取得中...";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.ImeMode = ImeMode.NoControl;
            this.progressBar1.Location = new Point(10, 134);
            this.progressBar1.Margin = new Padding(5);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(331, 23);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 3;
            // 
            // BLELoadPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblMessage);
            this.Font = new Font("MS UI Gothic", 9F);
            this.Name = "BLELoadPanel";
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
