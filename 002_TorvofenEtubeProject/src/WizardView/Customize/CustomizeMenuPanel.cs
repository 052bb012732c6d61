using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// カスタマイズのメニュー: スイッチ、シフトモード、サスペンション、ワイヤレスユニット、ユニットの設定
    /// </summary>
    public class CustomizeMenuPanel : WizardContentPanel
    {
        #region field - Controls

        private TableLayoutPanel tableLayoutPanel1;
        private LogButton btnSwitch;
        private LogButton btnSynchro;
        private LogButton btnSuspension;
        private LogButton btnWireless;
        private LogButton btnUnitSetting;
        private IContainer components = null;

        #endregion

        public CustomizeMenuPanel()
        {
            InitializeComponent();
            this.RightButtonVisible = false;
        }

        /// <summary>
        /// 接続中のユニットから使えるカスタマイズを決める。
        /// </summary>
        internal override void OnStart()
        {
            base.OnStart();
            var units = UnitManager.ConnectedUnitList.ToList();
            btnSwitch.Enabled = units.Any(u => u.UnitSpec.Category.In(UnitCategory.ST, UnitCategory.SW, UnitCategory.SUSSW));
            btnSynchro.Enabled = units.Any(u => u.UnitSpec.Category == UnitCategory.FD) && units.Any(u => u.UnitSpec.Category == UnitCategory.RD);
            btnSuspension.Enabled = units.Any(u => u is SmMu71Unit || u is SmMu76Unit);
            btnWireless.Enabled = units.Any(u => u.UnitSpec.Category == UnitCategory.EWW);
            btnUnitSetting.Enabled = CreateUnitWorkingDataSet().Any();
        }

        /// <summary>
        /// スイッチ以外の接続中のユニットで、設定項目を持つものの作業データ
        /// </summary>
        private UnitWorkingData[] CreateUnitWorkingDataSet()
        {
            return UnitManager.ConnectedUnitList
                .Where(u => !u.UnitSpec.Category.In(UnitCategory.ST, UnitCategory.SW, UnitCategory.SUSSW))
                .Select(u => new UnitWorkingData { SelectedUnitSpec = u.UnitSpec, TargetUnitSpec = u.UnitSpec, TargetUnit = u })
                .Where(d => d.Settings.Any())
                .ToArray();
        }

        private void btnSwitch_Click(object sender, EventArgs e)
        {
            this.WizardControl.Next(new SwitchMenuPanel());
        }

        /// <summary>
        /// シフトモードは、ブートローダー世代の古いマスターユニットでは使えない。
        /// </summary>
        private void btnSynchro_Click(object sender, EventArgs e)
        {
            var master = UnitManager.Master;
            if (master != null && master.UnitSpec.Category.In(UnitCategory.BMR, UnitCategory.BTR2) && master.UnitSpec.MinimumBootloaderGenerationNo < 3)
            {
                MessageDialog.ShowWarning(string.Format(GetLocalText("Msg10"), Unit.GetJoinedModelNo(
                    from u in BikeTypeExtension.GetSupportedAllUnits(BikeType.Road)
                    where u.Item1.Category.In(UnitCategory.BMR, UnitCategory.BTR2) && u.Item1.MinimumBootloaderGenerationNo < 3
                    select u.Item1.ModelNo)));
                return;
            }
            this.WizardControl.Next(new SwitchUnitSelectionPanel());
        }

        private void btnSuspension_Click(object sender, EventArgs e)
        {
            this.WizardControl.Next(new SusClassCustomizePanel
            {
                TargetUnit_SmMu71 = UnitManager.ConnectedUnitList.OfType<SmMu71Unit>().FirstOrDefault(),
                TargetUnit_SmMu76 = UnitManager.ConnectedUnitList.OfType<SmMu76Unit>().FirstOrDefault(),
            });
        }

        private void btnWireless_Click(object sender, EventArgs e)
        {
            this.WizardControl.Next(new BLELoadPanel { TargetUnit = UnitManager.Get(UnitCategory.EWW) });
        }

        private void btnUnitSetting_Click(object sender, EventArgs e)
        {
            this.WizardControl.Next(new SettingCustomizePanel { WorkingDataSet = CreateUnitWorkingDataSet(), LoadsUnitSettings = true });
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
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.btnSwitch = new LogButton();
            this.btnSynchro = new LogButton();
            this.btnSuspension = new LogButton();
            this.btnWireless = new LogButton();
            this.btnUnitSetting = new LogButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            var buttons = new[] { this.btnSwitch, this.btnSynchro, this.btnSuspension, this.btnWireless, this.btnUnitSetting };
            var names = new[] { "btnSwitch", "btnSynchro", "btnSuspension", "btnWireless", "btnUnitSetting" };
            var handlers = new EventHandler[] { this.btnSwitch_Click, this.btnSynchro_Click, this.btnSuspension_Click, this.btnWireless_Click, this.btnUnitSetting_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Dock = DockStyle.Top;
                buttons[i].Margin = new Padding(10, 5, 10, 5);
                buttons[i].MinimumSize = new Size(331, 30);
                buttons[i].Name = names[i];
                buttons[i].OnClickLogTextFormat = "Button '{0}' is clicked.";
                buttons[i].UseVisualStyleBackColor = true;
                buttons[i].Click += handlers[i];
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
                this.tableLayoutPanel1.Controls.Add(buttons[i], 0, i);
            }
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // CustomizeMenuPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CustomizeMenuPanel";
            this.Size = new Size(351, 310);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
