using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// 設定画面(SettingCustomizePanel)で変えた設定を、ユニットごとのヘルパーで書き込む進捗画面
    /// </summary>
    public class RdSetProgressPanel : WizardContentPanel
    {
        #region field - Controls

        private ProgressBar progressBar1;
        private Label lblCaption;
        private IContainer components = null;

        #endregion

        /// <summary>
        /// 書き込むユニットごとの作業データ(TargetUnitが書き込み先)
        /// </summary>
        public IEnumerable<UnitWorkingData> WorkingDataSet { get; set; }

        private Worker setWorker = null;

        public RdSetProgressPanel()
        {
            InitializeComponent();
            // 書き込み中は画面を離れられない
            this.LeftButtonVisible = false;
            this.CenterButtonVisible = false;
            this.RightButtonVisible = false;
            this.EnabledBackStack = false;
        }

        private void DoLoad(object sender, EventArgs e)
        {
            this.WorkingDataSet.ForEach(d => d.TargetUnit.Status = UnitStatus.Processing);
            this.setWorker = new Worker(this, new WorkerEventHandler(this.setWorker_DoWork));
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

        /// <summary>
        /// ユニットごとにヘルパーで書き込む。失敗したユニットがあっても残りは書き、全部成功したときだけユニットデータを取得する。
        /// </summary>
        private void setWorker_DoWork(object sender, WorkerEventArgs e)
        {
            bool success = true;
            var units = new List<Unit>();
            foreach (var uwd in this.WorkingDataSet)
            {
                if (this.setWorker.IsWorkCanceling)
                {
                    e.Result = false;
                    return;
                }
                bool result = uwd.Helper == null || uwd.Helper.SetSettings(uwd);
                // スイッチタイプの変更でユニットが置き換わることがあるので、書き込み後のユニットを使う
                uwd.TargetUnit.Status = result ? UnitStatus.SettingEnd : UnitStatus.SettingNG;
                units.Add(uwd.TargetUnit);
                success &= result;
            }
            e.Result = success;
            if (success)
            {
                UnitDataManager.OnCustomizeCompleted().AcquireUnitData(units);
            }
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
                var msg = new StringBuilder();
                msg.AppendLine(GetCommonText("SettingsFinishNormally"));
                foreach (var uwd in this.WorkingDataSet)
                {
                    msg.AppendLine();
                    msg.AppendLine(uwd.TargetUnit.UnitSpec.ModelNo);
                    foreach (var item in uwd.Settings.Where(s => s.Visible))
                    {
                        msg.AppendLine("    " + item.DisplayName + ":  " + item.DisplayValueText);
                    }
                }
                panel.Message = msg.ToString();
                panel.SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
            }
            else
            {
                if (this.WizardControl.IsInterruptingTransition)
                {
                    this.WizardControl.ResumeTransition();
                    return;
                }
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
            // RdSetProgressPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.progressBar1);
            this.Name = "RdSetProgressPanel";
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
