/*
 * Runs a Yes/No inquiry for the unit in the FD category during failure diagnosis. On load it
 * detaches the bike window from the unit manager, marks the unit present and shows Yes, No and
 * Stop buttons. Each button runs whichever step is stored in a local delegate, and each answer can
 * replace those delegates, so the answers walk a small decision tree. Once the application is idle
 * it sends a reset and clears the connected-unit list. OnStop reattaches the bike window.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Torvofen.EtubeCommons;
using DL = Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.FailureDiagnosis
{
    public class FD9070_InquiryPanel : InquiryPanel
    {
        /// <summary>
        /// Set from the unit manager in DoLoad and marked Present there; set to Failure only when
        /// the user answers Yes twice.
        /// </summary>
        DL.Unit fd9070;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// All buttons start hidden and blank; DoLoad supplies the real captions when the panel
        /// loads.
        /// </summary>
        public FD9070_InquiryPanel()
        {
            InitializeComponent();

            LeftButtonVisible = false;
            CenterButtonVisible = false;
            RightButtonVisible = false;
            SetLeftButtonText(String.Empty, String.Empty);
            SetRightButtonText(String.Empty, String.Empty);
        }

        internal override void OnStop()
        {
            base.OnStop();
            // Restores the connection that DoLoad removed.
            MainFormManager.MainForm.BikeWindow.ConnectToUnitManager();
        }

        private void DoLoad(object sender, EventArgs e)
        {
            // コネクションの切り離し
            MainFormManager.MainForm.BikeWindow.DisconnectFromUnitManager();

            fd9070 = DL.UnitManager.Get(DL.UnitCategory.FD);
            fd9070.Status = DL.UnitStatus.Present;

            Message = ApplicationCommons.CombineText(
                String.Format(GetLocalText("Msg1"), fd9070.UnitSpec.ModelNo),
                GetLocalText("Msg2"));

            MnemonicControl.ClearControls();

            TopLeftButton.Text = GetCommonText("YesStr");
            MnemonicControl.AddEnglishItem(TopLeftButton, GetCommonEnglishText("YesStr"));
            MnemonicControl.SetControlMnemonic(TopLeftButton);

            TopRightButton.Text = GetCommonText("NoStr");
            MnemonicControl.AddEnglishItem(TopRightButton, GetCommonEnglishText("NoStr"));
            MnemonicControl.SetControlMnemonic(TopRightButton);

            SetCenterButtonText(GetCommonText("StopStr"), GetCommonEnglishText("StopStr"));

            SetFocusForDummyButton();

            // The click handlers call through these variables, so reassigning them changes what
            // the next click does. Answer paths: Yes then Yes leads to Failure, Yes then No shows
            // Msg5, and No shows Msg3.
            Action leftAction = null;
            Action rightAction = null;

            TopLeftButton.Click += (a, _) => leftAction();
            TopRightButton.Click += (a, _) => rightAction();


            //故障診断(故障あり)
            leftAction = () =>
            {
                Message = GetLocalText("Msg4");
                SetFocusForDummyButton();

                leftAction = () =>
                {
                    Message = String.Format(GetCommonText("PossibilityOfFailureOn"), fd9070.UnitSpec.ModelNo);

                    fd9070.Status = DL.UnitStatus.Failure;

                    // Each final answer removes Yes/No and leaves only the Stop button.
                    TopLeftButton.Visible = false;
                    TopRightButton.Visible = false;
                    CenterButtonVisible = true;
                };

                rightAction = () =>
                {
                    Message = GetLocalText("Msg5");

                    TopLeftButton.Visible = false;
                    TopRightButton.Visible = false;
                    CenterButtonVisible = true;
                };
            };

            rightAction = () =>
            {
                Message = GetLocalText("Msg3");

                TopLeftButton.Visible = false;
                TopRightButton.Visible = false;
                CenterButtonVisible = true;
            };


            // Defers the reset until pending load messages have been processed.
            System.Windows.Forms.Application.Idle += new EventHandler(Application_Idle);
        }


        void Application_Idle(object sender, EventArgs e)
        {
            // Unsubscribing first makes this run once; a panel closed before idle skips the reset.
            System.Windows.Forms.Application.Idle -= Application_Idle;
            if (IsDisposed)
                return;

            DL.EtubeDataLinksPce.SendResetAndPowerLimitUnlock();

            DL.UnitManager.ClearConnectedUnitList(false);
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
            this.SuspendLayout();
            //
            // FD9070_InquiryPanel
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "FD9070_InquiryPanel";
            this.Size = new System.Drawing.Size(351, 310);
            this.Load += new System.EventHandler(this.DoLoad);
            this.ResumeLayout(false);
        }
    }
}
