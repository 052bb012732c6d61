using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// 設定を書き込む進捗画面の共通部分。書き込み中は画面を離れられず、書き込みが終わると結果のメッセージ画面へ進む。
    /// </summary>
    public abstract class SettingProgressPanel : WizardContentPanel
    {
        #region field - Controls

        private ProgressBar progressBar1;
        private Label lblCaption;
        private IContainer components = null;

        #endregion

        private Worker setWorker = null;

        protected SettingProgressPanel()
        {
            InitializeComponent();
            // 書き込み中は画面を離れられない
            this.LeftButtonVisible = false;
            this.CenterButtonVisible = false;
            this.RightButtonVisible = false;
            this.EnabledBackStack = false;
        }

        /// <summary>
        /// 書き込みが止められているか
        /// </summary>
        protected bool IsWorkCanceling
        {
            get { return this.setWorker.IsWorkCanceling; }
        }

        /// <summary>
        /// 書き込む前の処理(書き込むユニットを処理中にする)
        /// </summary>
        protected abstract void OnSetStarting();

        /// <summary>
        /// ワーカーで書き込む。すべて書けたらtrue。
        /// </summary>
        protected abstract bool SetSettings();

        /// <summary>
        /// 書き込めたときの処理。結果の画面に示すメッセージを返す。
        /// </summary>
        protected abstract string OnSetCompleted();

        /// <summary>
        /// 書き込めなかったときの処理
        /// </summary>
        protected virtual void OnSetFailed()
        {
        }

        private void DoLoad(object sender, EventArgs e)
        {
            OnSetStarting();
            this.setWorker = new Worker(this, (s, args) => args.Result = SetSettings());
            this.setWorker.Completed += new WorkerEventHandler(this.setWorker_Completed);
            this.setWorker.Start();
        }

        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            if (this.setWorker != null && this.setWorker.IsWorking)
            {
                this.setWorker.ShutDownAsync();
                return false;
            }
            return true;
        }

        private void setWorker_Completed(object sender, WorkerEventArgs e)
        {
            bool result = false;
            if (e.Result != null && e.Result.GetType() == typeof(bool))
            {
                result = (bool)e.Result;
            }

            var panel = new MessagePanel();
            panel.ContentTitle = GetLocalText(":Title");
            panel.LeftButtonVisible = false;
            panel.RightButtonVisible = false;
            if (result)
            {
                panel.Message = OnSetCompleted();
                panel.SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
            }
            else
            {
                if (this.WizardControl.IsInterruptingTransition)
                {
                    this.WizardControl.ResumeTransition();
                    return;
                }
                OnSetFailed();
                panel.IsErrorContent = true;
                panel.Message = GetCommonText("ErrorOccurdDuringSetting") + Environment.NewLine
                    + GetCommonText("Check condition of electric wires") + Environment.NewLine
                    + GetCommonText("If some wires are wanting, press 'Complete Setup' and retry connection check") + Environment.NewLine
                    + GetCommonText("Or else, check by diagnosis");
                panel.SetCenterButtonText(GetCommonText("StopStr"), GetCommonEnglishText("StopStr"));
                Log.ExceptionLog("CST", GetCommonText("ErrorOccurdDuringSetting"));
            }
            this.WizardControl.Next(panel);
        }

        #region Component Designer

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
            this.lblCaption = new Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.Location = new Point(10, 134);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(331, 23);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.BackColor = Color.FromArgb(240, 240, 240);
            this.lblCaption.Location = new Point(10, 10);
            this.lblCaption.MaximumSize = new Size(331, 0);
            this.lblCaption.Name = "lblCaption";
            // 
            // SettingProgressPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.progressBar1);
            this.Name = this.GetType().Name;
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
