using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Commons;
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
    public class SwitchSettingLoadPanel : SettingLoadPanel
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

            StartLoading();
        }

        protected override bool LoadSettings()
        {
            foreach (var unit in this.targetUnits)
            {
                var loaded = unit is SwRl70Unit ? ((SwRl70Unit)unit).LoadSetting() : ((SwitchFunctionalUnit)unit).LoadSwitchCondition();
                if (!loaded || this.IsWorkCanceling)
                {
                    return false;
                }
            }
            return this.targetUnits.Any();
        }

        protected override void OnLoadFailed()
        {
            this.targetUnits.ForEach(u => u.Status = UnitStatus.SettingRetrieveError);
        }

        protected override void OnLoaded()
        {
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
