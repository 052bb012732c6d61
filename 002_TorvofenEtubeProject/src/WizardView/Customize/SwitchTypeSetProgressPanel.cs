using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// スイッチのタイプ(シフト用/アシスト用)を反対のタイプに書き換える進捗画面
    /// </summary>
    public class SwitchTypeSetProgressPanel : WizardContentPanel
    {
        #region field - Controls

        private ProgressBar progressBar1;
        private Label lblCaption;
        private IContainer components = null;

        #endregion

        /// <summary>
        /// タイプを変えるスイッチ
        /// </summary>
        public Unit TargetUnit { get; set; }

        /// <summary>書き換え後のユニット</summary>
        private Unit changedUnit;

        private Worker setWorker = null;

        public SwitchTypeSetProgressPanel()
        {
            InitializeComponent();
            this.LeftButtonVisible = false;
            this.CenterButtonVisible = false;
            this.RightButtonVisible = false;
            this.EnabledBackStack = false;
        }

        private void DoLoad(object sender, EventArgs e)
        {
            this.TargetUnit.Status = UnitStatus.Processing;
            this.setWorker = new Worker(this, this.setWorker_DoWork);
            this.setWorker.Completed += this.setWorker_Completed;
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
        /// 反対のタイプを書き込み、返されたユニットで接続中のユニット一覧を置き換える。
        /// </summary>
        private void setWorker_DoWork(object sender, WorkerEventArgs e)
        {
            var variable = (ISwitchTypeVariable)this.TargetUnit;
            var switchType = variable.GetOppositionSwitchValue();
            this.changedUnit = switchType.HasValue ? variable.SetSwitchType(switchType.Value) : null;
            if (this.changedUnit == null)
            {
                e.Result = false;
                return;
            }
            var units = UnitManager.AllConnectingUnitList.Where(u => u != this.TargetUnit).Concat(new[] { this.changedUnit }).ToArray();
            UnitManager.UpdateConnectedUnitList(units, false);
            UnitDataManager.OnCustomizeCompleted().AcquireUnitData(this.changedUnit);
            e.Result = true;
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
                this.changedUnit.Status = UnitStatus.SettingEnd;
                panel.Message = GetCommonText("SettingsFinishNormally") + Environment.NewLine + Environment.NewLine
                    + this.changedUnit.UnitSpec.ModelNo;
                // 書き換えたタイプが今の車種で使えない組み合わせなら知らせる
                if (!SwitchUnitCommon.CheckUnChangedCondition(this.changedUnit))
                {
                    panel.Message += Environment.NewLine + Environment.NewLine + GetLocalText("Msg1");
                }
                panel.SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
            }
            else
            {
                if (this.WizardControl.IsInterruptingTransition)
                {
                    this.WizardControl.ResumeTransition();
                    return;
                }
                this.TargetUnit.Status = UnitStatus.SettingNG;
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
            // SwitchTypeSetProgressPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.progressBar1);
            this.Name = "SwitchTypeSetProgressPanel";
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
