using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Customize;
using Torvofen.EtubeProject.WizardView.Preset;
using Constants = Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeProject.WizardView.SwitchCustomize
{
    /// <summary>
    /// スイッチの現在の設定を読み込み、設定画面(SettingCustomizePanel)へ進む。
    /// SwitchPositionがあればサスペンションスイッチのポジション設定、なければシフター/スイッチのボタン機能。
    /// </summary>
    public class SwitchSettingLoadPanel : WizardContentPanel
    {
        #region field - Controls

        private Label lblMessage;
        private ProgressBar progressBar1;
        private IContainer components = null;

        #endregion

        /// <summary>
        /// サスペンションスイッチの場合、設定後にLEDを点灯させる向き
        /// </summary>
        public SwitchPosition? SwitchPosition { get; set; }

        private Worker loadWorker = null;

        /// <summary>読み込むユニット</summary>
        private List<Unit> targetUnits;

        public SwitchSettingLoadPanel()
        {
            InitializeComponent();
            this.RightButtonVisible = false;
            this.EnabledBackStack = false;
        }

        private void DoLoad(object sender, EventArgs e)
        {
            if (this.SwitchPosition.HasValue)
            {
                this.targetUnits = UnitManager.GetAll(UnitCategory.SUSSW).OfType<SwRl70Unit>().Cast<Unit>().ToList();
            }
            else
            {
                this.targetUnits = UnitManager.ConnectedUnitList
                    .Where(u => u.UnitSpec.Category.In(UnitCategory.ST, UnitCategory.SW)
                                && !Constants.Units.SwitchGroups.SettingUnAvailableSwitches.Contains(u.UnitSpec.ModelNo))
                    .OfType<SwitchFunctionalUnit>().Cast<Unit>().ToList();
            }
            this.targetUnits.ForEach(u => u.Status = UnitStatus.SettingRetrieving);

            this.loadWorker = new Worker(this, this.loadWorker_DoWork);
            this.loadWorker.Completed += this.loadWorker_Completed;
            this.loadWorker.Start();
        }

        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            if (this.loadWorker != null && this.loadWorker.IsWorking)
            {
                this.loadWorker.ShutDownAsync();
                return false;
            }
            return true;
        }

        private void loadWorker_DoWork(object sender, WorkerEventArgs e)
        {
            foreach (var unit in this.targetUnits)
            {
                var loaded = unit is SwRl70Unit ? ((SwRl70Unit)unit).LoadSetting() : ((SwitchFunctionalUnit)unit).LoadSwitchCondition();
                if (!loaded || this.loadWorker.IsWorkCanceling)
                {
                    e.Result = false;
                    return;
                }
            }
            e.Result = this.targetUnits.Any();
        }

        private void loadWorker_Completed(object sender, WorkerEventArgs e)
        {
            bool isSuccess = false;
            if (e.Result != null && e.Result.GetType() == typeof(bool))
            {
                isSuccess = (bool)e.Result;
            }
            if (!isSuccess)
            {
                if (this.WizardControl.IsInterruptingTransition)
                {
                    this.WizardControl.ResumeTransition();
                    return;
                }
                this.targetUnits.ForEach(u => u.Status = UnitStatus.SettingRetrieveError);
                var mp = new MessagePanel();
                mp.IsErrorContent = true;
                mp.ContentTitle = GetLocalText(":Title");
                mp.Message = GetCommonText("Failure_SettingRetrieve") + Environment.NewLine
                    + GetCommonText("Check condition of electric wires") + Environment.NewLine
                    + GetCommonText("If some wires are wanting, press 'Complete Setup' and retry connection check") + Environment.NewLine
                    + GetCommonText("Or else, check by diagnosis");
                mp.LeftButtonVisible = false;
                mp.RightButtonVisible = false;
                this.WizardControl.Next(mp);
                return;
            }

            // 読み込んだ値を設定項目の値にする
            var workingDataSet = new List<UnitWorkingData>();
            foreach (var unit in this.targetUnits)
            {
                unit.Status = UnitStatus.Select;
                var uwd = new UnitWorkingData { SelectedUnitSpec = unit.UnitSpec, TargetUnitSpec = unit.UnitSpec, TargetUnit = unit };
                var swRl70 = unit as SwRl70Unit;
                foreach (var item in uwd.Settings)
                {
                    if (swRl70 != null)
                    {
                        // "Position1_Front" などの名前から、ポジションと前後・CTDを決める
                        var position = swRl70.Setting.Positions[item.Name[8] - '1'];
                        item.SettingValue = (item.Name.EndsWith("Front") ? position.FrontCondition
                                             : item.Name.EndsWith("Rear") ? position.RearCondition
                                             : position.CtdCondition).ToString();
                    }
                    else
                    {
                        var button = ((SwitchFunctionalUnit)unit).Buttons.FirstOrDefault(b => b.ButtonType.GetKeyName() == item.Name);
                        if (button != null)
                        {
                            item.SettingValue = button.ConditionValue.ToString();
                        }
                    }
                }
                workingDataSet.Add(uwd);
            }
            this.WizardControl.Next(new SettingCustomizePanel { WorkingDataSet = workingDataSet, SwitchPosition = this.SwitchPosition });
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
            this.lblMessage = new Label();
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = Color.FromArgb(240, 240, 240);
            this.lblMessage.Location = new Point(10, 10);
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.Location = new Point(10, 134);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(331, 23);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            // 
            // SwitchSettingLoadPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblMessage);
            this.Name = "SwitchSettingLoadPanel";
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
