using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.InitialSetting;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// ユニットごとの設定項目(UnitWorkingData.Settings)を一覧で変更する画面。
    /// 接続中のユニットに結び付いた設定は書き込み、そうでない設定(プリセットの作成・変更)はプリセットデータに渡す。
    /// </summary>
    public class SettingCustomizePanel : SettingLoadPanel
    {
        #region field - Controls

        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private DataGridView grdSetting;
        private DataGridViewTextBoxColumn colUnit;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colValue;
        private IContainer components = null;

        #endregion

        #region Property

        /// <summary>
        /// 設定するユニットごとの作業データ
        /// </summary>
        public IEnumerable<UnitWorkingData> WorkingDataSet { get; set; }

        /// <summary>
        /// サスペンションスイッチの場合、設定後にLEDを点灯させる向き(それ以外はnull)
        /// </summary>
        public SwitchPosition? SwitchPosition { get; set; }

        /// <summary>
        /// シフトモードの変速禁止領域(FDのシフトモードに渡す)
        /// </summary>
        public List<ProhibitionItemInfo> ProhibitionTerritory { get; set; }

        /// <summary>
        /// 保存済みのプリセットファイルを書き込むところか(ユニットが接続されていれば、変えた設定をそのまま書き込む)
        /// </summary>
        public bool IsSavedPresetFile { get; set; }

        /// <summary>
        /// 接続中のユニットから今の設定値を読み込んでから示すか
        /// </summary>
        public bool LoadsUnitSettings { get; set; }

        #endregion

        /// <summary>
        /// ユニットから読み込んだ設定値
        /// </summary>
        private PresetData loadedSettings;

        public SettingCustomizePanel()
        {
            InitializeComponent();
        }

        #region Method

        internal override void OnStart()
        {
            base.OnStart();
            this.colUnit.HeaderText = GetCommonText("UnitNameStr");
            this.colName.HeaderText = GetLocalText("colName");
            this.colValue.HeaderText = GetCommonText("SettingValue");
            if (this.LoadsUnitSettings)
            {
                this.RightButtonEnable = false;
                StartLoading();
                return;
            }
            // ユニットに結び付いていない設定は、プリセットデータ(読み込んだ、開いた、または作った)の設定値から始める
            ShowSettings(this.WorkingDataSet.Any(d => d.TargetUnit == null) ? WorkingData.PresetData : null);
        }

        /// <summary>
        /// ユニットの今の設定値を、プリセットと同じくユニットごとの設定値として読み込む。
        /// </summary>
        protected override bool LoadSettings()
        {
            this.loadedSettings = new PresetData();
            var rd = UnitManager.Get(UnitCategory.RD);
            foreach (var uwd in this.WorkingDataSet)
            {
                try
                {
                    this.loadedSettings.UnitSettings[uwd.TargetUnitSpec] = new PresetSettingHelper(uwd.TargetUnitSpec).ReadSettingValues(uwd.TargetUnit, false);
                }
                catch (ReadErrorException e)
                {
                    Log.ExceptionLog(e);
                    return false;
                }
                // シフトモードは、シフトモードの画面と同じくFD/RDから読む
                if (uwd.Settings.Select(s => s.SettingValue).OfType<SynchromapSettingData>().Any(d => rd == null || !SynchroCommons.LoadSynchromap(uwd.TargetUnit, rd, d))
                    || this.IsWorkCanceling)
                {
                    return false;
                }
            }
            return true;
        }

        protected override void OnLoaded()
        {
            this.RightButtonEnable = true;
            ShowSettings(this.loadedSettings);
        }

        /// <summary>
        /// 設定項目を一覧に示す。設定値があれば、それを設定項目に移してから示す。
        /// </summary>
        private void ShowSettings(PresetData presetData)
        {
            foreach (var uwd in this.WorkingDataSet)
            {
                if (presetData != null && uwd.Helper != null)
                {
                    uwd.Helper.ConvertPresetIntoInitialSetting(presetData, uwd);
                }
                if (this.ProhibitionTerritory != null)
                {
                    foreach (var synchromap in uwd.Settings.Select(s => s.SettingValue).OfType<SynchromapSettingData>())
                    {
                        synchromap.ProhibitionTerritory = this.ProhibitionTerritory;
                    }
                }
            }

            this.grdSetting.Rows.Clear();
            foreach (var uwd in this.WorkingDataSet)
            {
                foreach (var item in uwd.Settings)
                {
                    DataGridViewCell valueCell;
                    if (item is SelectableSettingItem)
                    {
                        var combo = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
                        combo.Items.AddRange(((SelectableSettingItem)item).Selections.Select(s => s.Text).ToArray());
                        valueCell = combo;
                    }
                    else if (item is ButtonSettingItem)
                    {
                        valueCell = new DataGridViewButtonCell();
                    }
                    else
                    {
                        valueCell = new DataGridViewTextBoxCell();
                    }
                    var row = new DataGridViewRow { Tag = item };
                    row.Cells.Add(new DataGridViewTextBoxCell { Value = uwd.TargetUnitSpec.ModelNo });
                    row.Cells.Add(new DataGridViewTextBoxCell { Value = item.DisplayName });
                    row.Cells.Add(valueCell);
                    this.grdSetting.Rows.Add(row);
                    ShowItem(row);
                }
            }
        }

        /// <summary>
        /// 設定項目の値と状態を行に表示する。
        /// </summary>
        private void ShowItem(DataGridViewRow row)
        {
            var item = (SettingItem)row.Tag;
            row.Cells[this.colValue.Index].Value = item.DisplayValueText;
            row.Cells[this.colValue.Index].ReadOnly = !item.Enabled;
            row.Visible = item.Visible;
        }

        /// <summary>
        /// 項目の変更に連動する項目を更新する。
        /// </summary>
        private void OnItemChanged(SettingItem item)
        {
            var uwd = this.WorkingDataSet.First(d => d.Settings.Contains(item));
            var updated = uwd.Helper.UpdateSettings(this.WorkingDataSet, item).ToList();
            foreach (DataGridViewRow row in this.grdSetting.Rows)
            {
                if (updated.Contains(row.Tag))
                {
                    ShowItem(row);
                }
            }
        }

        private void grdSetting_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // 選択肢は選んだ時点で確定させる
            if (this.grdSetting.CurrentCell is DataGridViewComboBoxCell)
            {
                this.grdSetting.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void grdSetting_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != this.colValue.Index)
            {
                return;
            }
            var row = this.grdSetting.Rows[e.RowIndex];
            var item = (SettingItem)row.Tag;
            if (item.Enabled && !item.ValidateInput(Convert.ToString(e.FormattedValue)))
            {
                row.ErrorText = GetLocalText("Msg1");
                e.Cancel = true;
                return;
            }
            row.ErrorText = string.Empty;
        }

        private void grdSetting_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != this.colValue.Index)
            {
                return;
            }
            var item = (SettingItem)this.grdSetting.Rows[e.RowIndex].Tag;
            var text = Convert.ToString(this.grdSetting.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            var selectable = item as SelectableSettingItem;
            if (selectable != null)
            {
                var selection = selectable.Selections.FirstOrDefault(s => s.Text == text);
                if (selection == null || selectable.SelectedItem != null && selection.Value == selectable.SelectedItem.Value)
                {
                    return;
                }
                selectable.SelectedItem = selection;
            }
            else if (item is TextSettingItem)
            {
                item.SettingValue = text;
            }
            else
            {
                return;
            }
            OnItemChanged(item);
        }

        private void grdSetting_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != this.colValue.Index)
            {
                return;
            }
            var row = this.grdSetting.Rows[e.RowIndex];
            var item = row.Tag as ButtonSettingItem;
            if (item != null && item.Enabled && item.ClickHandler != null)
            {
                item.ClickHandler(item);
                ShowItem(row);
                OnItemChanged(item);
            }
        }

        /// <summary>
        /// 次へ: 入力を確かめ、接続中のユニットの設定なら書き込みへ、プリセットの作成ならプリセットデータへ渡す。
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            if (!this.grdSetting.EndEdit())
            {
                return;
            }
            foreach (DataGridViewRow row in this.grdSetting.Rows)
            {
                var item = (SettingItem)row.Tag;
                if (item.Visible && item.Enabled && !item.ValidateInput(item.DisplayValueText))
                {
                    MessageDialog.ShowWarning(GetLocalText("Msg1") + Environment.NewLine + item.DisplayName);
                    return;
                }
            }

            if (this.WorkingDataSet.Any(d => d.TargetUnit == null))
            {
                if (!this.IsSavedPresetFile || !UnitManager.ConnectedUnitList.Any())
                {
                    // プリセットの作成・変更: 設定値をプリセットデータに移し、読み込み完了の画面で保存・書き込みする
                    var presetData = WorkingData.PresetData ?? new PresetData();
                    foreach (var uwd in this.WorkingDataSet)
                    {
                        if (!presetData.UnitSettings.ContainsKey(uwd.TargetUnitSpec))
                        {
                            presetData.UnitSettings[uwd.TargetUnitSpec] = new List<SettingValue>();
                        }
                        if (uwd.Helper != null)
                        {
                            uwd.Helper.ConvertInitialSettingIntoPreset(uwd, presetData);
                        }
                    }
                    WorkingData.PresetData = presetData;
                    if (this.WizardControl.Contains(typeof(UnitReadCompletePanel).FullName))
                    {
                        this.WizardControl.BackTo(typeof(UnitReadCompletePanel).FullName);
                    }
                    else
                    {
                        WorkingData.OriginalPresetData = presetData;
                        this.WizardControl.Next(new UnitReadCompletePanel());
                    }
                    return;
                }
                try
                {
                    InitialSettingUtil.SetTargetUnits(this.WorkingDataSet);
                }
                catch (UnitNotFoundException ex)
                {
                    MessageDialog.ShowWarning(GetLocalText("Msg2") + Environment.NewLine + string.Join(Environment.NewLine, ex.NotFoundUnitSpecs.Select(s => "  " + s.ModelNo)));
                    return;
                }
                catch (Exception ex) when (ex is UnsupportedUnitConnectedException || ex is TooManySwitchConnectedException || ex is SwitchSelectionFailedException)
                {
                    MessageDialog.ShowWarning(GetLocalText("Msg3"));
                    return;
                }
            }

            // サスペンションスイッチはポジションごとの設定をまとめて書く
            var susSwitch = this.WorkingDataSet.FirstOrDefault(d => d.TargetUnitSpec.Category == UnitCategory.SUSSW);
            if (susSwitch != null && this.SwitchPosition.HasValue)
            {
                var setting = new SwitchSettingData();
                var keys = new[]
                {
                    new[] { SusSwitchSettingHelper.ParamKeys.Position1Front, SusSwitchSettingHelper.ParamKeys.Position1Rear, SusSwitchSettingHelper.ParamKeys.Position1CTD },
                    new[] { SusSwitchSettingHelper.ParamKeys.Position2Front, SusSwitchSettingHelper.ParamKeys.Position2Rear, SusSwitchSettingHelper.ParamKeys.Position2CTD },
                    new[] { SusSwitchSettingHelper.ParamKeys.Position3Front, SusSwitchSettingHelper.ParamKeys.Position3Rear, SusSwitchSettingHelper.ParamKeys.Position3CTD },
                };
                Func<string, byte> value = name => byte.Parse(susSwitch.Settings.First(s => s.Name == name).SettingValue.ToString());
                for (int i = 0; i < keys.Length; i++)
                {
                    setting.Positions[i].FrontCondition = value(keys[i][0]);
                    setting.Positions[i].RearCondition = value(keys[i][1]);
                    setting.Positions[i].CtdCondition = value(keys[i][2]);
                }
                this.WizardControl.Next(new SwitchCustomize.SwitchSetProgressPanel { Setting = setting, SwitchPosition = this.SwitchPosition.Value });
                return;
            }

            this.WizardControl.Next(new RdSetProgressPanel { WorkingDataSet = this.WorkingDataSet });
        }

        #endregion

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
            this.lblMessage = new Label();
            this.grdSetting = new DataGridView();
            this.colUnit = new DataGridViewTextBoxColumn();
            this.colName = new DataGridViewTextBoxColumn();
            this.colValue = new DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.grdSetting).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grdSetting, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Margin = new Padding(5);
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // grdSetting
            // 
            this.grdSetting.AllowUserToAddRows = false;
            this.grdSetting.AllowUserToDeleteRows = false;
            this.grdSetting.AllowUserToResizeRows = false;
            this.grdSetting.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grdSetting.BackgroundColor = Color.White;
            this.grdSetting.Columns.AddRange(new DataGridViewColumn[] { this.colUnit, this.colName, this.colValue });
            this.grdSetting.Dock = DockStyle.Fill;
            this.grdSetting.EditMode = DataGridViewEditMode.EditOnEnter;
            this.grdSetting.MultiSelect = false;
            this.grdSetting.Name = "grdSetting";
            this.grdSetting.RowHeadersVisible = false;
            this.grdSetting.CurrentCellDirtyStateChanged += new EventHandler(this.grdSetting_CurrentCellDirtyStateChanged);
            this.grdSetting.CellValidating += new DataGridViewCellValidatingEventHandler(this.grdSetting_CellValidating);
            this.grdSetting.CellValueChanged += new DataGridViewCellEventHandler(this.grdSetting_CellValueChanged);
            this.grdSetting.CellContentClick += new DataGridViewCellEventHandler(this.grdSetting_CellContentClick);
            // 
            // colUnit, colName, colValue
            // 
            this.colUnit.Name = "colUnit";
            this.colUnit.ReadOnly = true;
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colValue.Name = "colValue";
            // 
            // SettingCustomizePanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SettingCustomizePanel";
            this.Size = new Size(351, 310);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.grdSetting).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
