using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// スイッチとサスペンションの設定: スイッチのボタン機能と、サイクルコンピューターが持つ
    /// CLIMB/TRAIL/DESCENDごとのフロント・リアのサスペンションの状態を読み込んで変え、書き込み画面へ進む。
    /// </summary>
    public class SwitchSusSettingLoadPanel : SettingLoadPanel
    {
        /// <summary>サイクルコンピューターのサスペンション状態のモード(CLIMB, TRAIL, DESCEND)</summary>
        private static readonly byte[] SusModes = { 2, 1, 0 };

        #region field - Controls

        private Label lblMessage;
        private DataGridView grdSetting;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewComboBoxColumn colValue;
        private ProgressBar progressBar1;
        private IContainer components = null;

        #endregion

        #region Property

        public Unit TargetSCUnit { get; set; }

        public SmMu71Unit TargetUnit_SmMu71 { get; set; }

        public SmMu76Unit TargetUnit_SmMu76 { get; set; }

        #endregion

        #region Field

        /// <summary>設定するスイッチ</summary>
        private List<SwitchFunctionalUnit> switchUnits;

        /// <summary>モードごとのフロント・リアの状態(SusModesの順)</summary>
        private readonly byte[] frontStates = new byte[3], rearStates = new byte[3];

        /// <summary>TRAILを使う(サスペンションクラスがCDでない)か</summary>
        private bool trailSetting;

        #endregion

        public SwitchSusSettingLoadPanel()
        {
            InitializeComponent();
        }

        private void DoLoad(object sender, EventArgs e)
        {
            this.ContentTitle = GetLocalText(":Title");
            this.RightButtonEnable = false;
            this.grdSetting.Visible = false;
            this.switchUnits = UnitManager.ConnectedUnitList.OfType<SwitchFunctionalUnit>()
                .Where(u => u.UnitSpec.ModelNo.In("SW-M8050-L for Shift", "SW-M9050-L for Shift")).ToList();
            StartLoading();
        }

        protected override bool LoadSettings()
        {
            if (!this.switchUnits.All(u => u.LoadSwitchCondition()))
            {
                return false;
            }
            for (int i = 0; i < SusModes.Length; i++)
            {
                if (!SCUnitDataLink.GetSusStat(this.TargetSCUnit.SlotNo, out this.frontStates[i], out this.rearStates[i], SusModes[i]))
                {
                    return false;
                }
            }
            this.trailSetting = false;
            foreach (var mu in new Unit[] { this.TargetUnit_SmMu71, this.TargetUnit_SmMu76 }.Where(u => u != null))
            {
                byte suspensionClass;
                if (!MuBaseUnit.GetSuspensionClass(mu.SlotNo, out suspensionClass))
                {
                    return false;
                }
                this.trailSetting |= suspensionClass != 1;
            }
            return true;
        }

        protected override void OnLoaded()
        {
            // サスペンションの状態(TRAILを使わないときはTRAILの行を出さない)
            var marks = new[]
            {
                EtubeTuple.Create((byte)0xFE, GetCommonText("LOCKED")),
                EtubeTuple.Create((byte)0x80, GetCommonText("FIRM")),
                EtubeTuple.Create((byte)0x00, GetCommonText("UNLOCKED")),
            };
            var modeNames = new[] { "CLIMB", "TRAIL", "DESCEND" };
            for (int i = 0; i < SusModes.Length; i++)
            {
                if (SusModes[i] == 1 && !this.trailSetting)
                {
                    continue;
                }
                int index = i;
                AddRow(modeNames[i] + " Front", marks, this.frontStates[i], v => this.frontStates[index] = v);
                AddRow(modeNames[i] + " Rear", marks, this.rearStates[i], v => this.rearStates[index] = v);
            }
            // スイッチのボタン機能
            foreach (var unit in this.switchUnits)
            {
                var conditions = ((SwitchCustomizeSpec)unit.UnitSpec.Customize).SupportConditions
                    .Select(c => EtubeTuple.Create(c.Item1, GetCommonText(c.Item2) ?? c.Item2)).ToArray();
                foreach (var button in unit.Buttons.Where(b => b.IsCustomizeEnabled))
                {
                    var target = button;
                    AddRow(unit.UnitSpec.ModelNo + " " + button.ButtonType.GetName(), conditions, button.ConditionValue, v => target.ConditionValue = v);
                }
            }
            this.progressBar1.Visible = false;
            this.grdSetting.Visible = true;
            this.RightButtonEnable = true;
        }

        /// <summary>
        /// 選択肢から値を選ぶ行を足す。選んだ値はsetterで戻す。
        /// </summary>
        private void AddRow(string name, EtubeTuple<byte, string>[] selections, byte value, Action<byte> setter)
        {
            var cell = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
            cell.Items.AddRange(selections.Select(s => s.Item2).ToArray());
            var row = new DataGridViewRow { Tag = EtubeTuple.Create(selections, setter) };
            row.Cells.Add(new DataGridViewTextBoxCell { Value = name });
            row.Cells.Add(cell);
            var selected = selections.FirstOrDefault(s => s.Item1 == value) ?? selections.First();
            cell.Value = selected.Item2;
            setter(selected.Item1);
            this.grdSetting.Rows.Add(row);
        }

        private void grdSetting_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            this.grdSetting.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void grdSetting_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != this.colValue.Index)
            {
                return;
            }
            var row = this.grdSetting.Rows[e.RowIndex];
            var tag = (EtubeTuple<EtubeTuple<byte, string>[], Action<byte>>)row.Tag;
            var text = Convert.ToString(row.Cells[e.ColumnIndex].Value);
            tag.Item2(tag.Item1.First(s => s.Item2 == text).Item1);
        }

        /// <summary>
        /// 選んだ値で書き込み画面へ進む。
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            this.WizardControl.Next(new SwitchSusSetProgressPanel
            {
                SettingInfos = this.switchUnits.Select(u => new SwitchSusSetProgressPanel.SettingInfo
                {
                    Unit = u,
                    ButtonValues = u.Buttons.Where(b => b.IsCustomizeEnabled).ToDictionary(b => b.ButtonType, b => b.ConditionValue),
                }).ToList(),
                TargetSWUnit = this.switchUnits.FirstOrDefault(),
                TargetSCUnit = this.TargetSCUnit,
                regSCFsusCLIMBMARK = this.frontStates[0],
                regSCRsusCLIMBMARK = this.rearStates[0],
                regSCFsusTRAILMARK = this.frontStates[1],
                regSCRsusTRAILMARK = this.rearStates[1],
                regSCFsusDESCENDMARK = this.frontStates[2],
                regSCRsusDESCENDMARK = this.rearStates[2],
                regTrailSetting = this.trailSetting,
            });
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
            this.grdSetting = new DataGridView();
            this.colName = new DataGridViewTextBoxColumn();
            this.colValue = new DataGridViewComboBoxColumn();
            this.progressBar1 = new ProgressBar();
            ((ISupportInitialize)this.grdSetting).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Dock = DockStyle.Top;
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new Padding(5);
            // 
            // grdSetting
            // 
            this.grdSetting.AllowUserToAddRows = false;
            this.grdSetting.AllowUserToDeleteRows = false;
            this.grdSetting.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grdSetting.BackgroundColor = Color.White;
            this.grdSetting.ColumnHeadersVisible = false;
            this.grdSetting.Columns.AddRange(new DataGridViewColumn[] { this.colName, this.colValue });
            this.grdSetting.Dock = DockStyle.Fill;
            this.grdSetting.EditMode = DataGridViewEditMode.EditOnEnter;
            this.grdSetting.Name = "grdSetting";
            this.grdSetting.RowHeadersVisible = false;
            this.grdSetting.CurrentCellDirtyStateChanged += new EventHandler(this.grdSetting_CurrentCellDirtyStateChanged);
            this.grdSetting.CellValueChanged += new DataGridViewCellEventHandler(this.grdSetting_CellValueChanged);
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colValue.Name = "colValue";
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = DockStyle.Bottom;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            // 
            // SwitchSusSettingLoadPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.grdSetting);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progressBar1);
            this.Name = "SwitchSusSettingLoadPanel";
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            ((ISupportInitialize)this.grdSetting).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
