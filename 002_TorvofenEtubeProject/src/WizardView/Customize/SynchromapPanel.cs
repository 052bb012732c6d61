using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// シフトモード(シンクロ変速)の設定画面。FD/RDから現在の設定を読み、歯数パターン、シフトポイント、
    /// シフトリミット、ギヤポジション制御を変えて書き込み画面へ進む。
    /// </summary>
    public class SynchromapPanel : SettingLoadPanel
    {
        #region field - Controls

        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private Label lblFcTeeth;
        private Label lblCsTeeth;
        private Label lblSynchroMode1;
        private Label lblSynchroMode2;
        private Label lblShiftLimit;
        private ComboBox cmbFcTeeth;
        private ComboBox cmbCsTeeth;
        private ComboBox cmbSynchroMode1;
        private ComboBox cmbSynchroMode2;
        private ComboBox cmbShiftLimit;
        private CheckBox chkGearPositionControl;
        private DataGridView grdSynchro;
        private DataGridViewTextBoxColumn colPoint;
        private DataGridViewTextBoxColumn colRdPosition;
        private DataGridViewTextBoxColumn colTargetPosition;
        private ProgressBar progressBar1;
        private IContainer components = null;

        #endregion

        #region Property

        /// <summary>FD</summary>
        public Unit TargetFDUnit { get; set; }

        /// <summary>RD</summary>
        public Unit TargetRDUnit { get; set; }

        #endregion

        #region Field

        /// <summary>読み込んだ設定(変更前)</summary>
        private SynchromapSettingData before;

        /// <summary>画面で変えるシフトポイント</summary>
        private List<SynchroItemInfo> item1, item2;

        #endregion

        public SynchromapPanel()
        {
            InitializeComponent();
            this.EnabledBackStack = true;
        }

        private void DoLoad(object sender, EventArgs e)
        {
            SynchroSetCommon.SetComboBox(new[] { cmbFcTeeth, cmbCsTeeth, cmbSynchroMode1, cmbSynchroMode2, cmbShiftLimit });
            List<EtubeTuple<int, string>> fcItems, csItems;
            SynchroSetCommon.CreateGearteethsData(out fcItems, out csItems);
            cmbFcTeeth.DataSource = SynchroSetCommon.RemoveGearteethsDataFc(this.TargetFDUnit.UnitSpec, fcItems);
            cmbCsTeeth.DataSource = SynchroSetCommon.RemoveGearteethsDataCs(this.TargetRDUnit.UnitSpec, csItems);

            this.tableLayoutPanel1.Enabled = false;
            this.RightButtonEnable = false;
            this.TargetFDUnit.Status = UnitStatus.SettingRetrieving;
            this.TargetRDUnit.Status = UnitStatus.SettingRetrieving;
            StartLoading();
        }

        /// <summary>
        /// FD/RDから現在の設定を読む。歯数パターンを持たない(古いファームウェアの)ユニットは既定値を使う。
        /// </summary>
        protected override bool LoadSettings()
        {
            this.before = new SynchromapSettingData(this.TargetFDUnit.UnitSpec);
            return SynchroCommons.LoadSynchromap(this.TargetFDUnit, this.TargetRDUnit, this.before);
        }

        protected override void OnLoadFailed()
        {
            this.TargetFDUnit.Status = UnitStatus.SettingRetrieveError;
            this.TargetRDUnit.Status = UnitStatus.SettingRetrieveError;
        }

        protected override void OnLoaded()
        {
            this.TargetFDUnit.Status = UnitStatus.Select;
            this.TargetRDUnit.Status = UnitStatus.Select;
            cmbFcTeeth.SelectedValue = this.before.FcTeethPtn;
            cmbCsTeeth.SelectedValue = this.before.CsTeethPtn;
            cmbSynchroMode1.SelectedValue = this.before.SynchroItemRoad.SynchroMode1;
            cmbSynchroMode2.SelectedValue = this.before.SynchroItemRoad.SynchroMode2;
            cmbShiftLimit.SelectedValue = this.before.SynchroItemRoad.SynchroShiftLimit;
            chkGearPositionControl.Checked = this.before.SynchroItemRoad.GearPositionControl;
            // 選べない値(このFD/RDにない歯数パターン)を読んだときは先頭を選ぶ
            foreach (var combo in new[] { cmbFcTeeth, cmbCsTeeth, cmbSynchroMode1, cmbSynchroMode2, cmbShiftLimit })
            {
                if (combo.SelectedIndex < 0 && combo.Items.Count > 0)
                {
                    combo.SelectedIndex = 0;
                }
            }

            // 変更前を残して、画面で変える複製を作る
            Func<List<SynchroItemInfo>, List<SynchroItemInfo>> copy = list => list.Select(i => new SynchroItemInfo
            {
                FdPosition = i.FdPosition,
                RdPosition = i.RdPosition,
                TargetPosition = i.TargetPosition,
                Direction = i.Direction,
            }).ToList();
            this.item1 = copy(this.before.SynchroItem1);
            this.item2 = copy(this.before.SynchroItem2);
            this.grdSynchro.Rows.Clear();
            foreach (var item in this.item1.Concat(this.item2))
            {
                int index = this.grdSynchro.Rows.Add(
                    string.Format("{0} FD{1} {2}", this.item1.Contains(item) ? "S1" : "S2", item.FdPosition, item.Direction == SynchroCommons.DirectionUp ? "Up" : "Down"),
                    item.RdPosition, item.TargetPosition);
                this.grdSynchro.Rows[index].Tag = item;
            }

            this.progressBar1.Visible = false;
            this.tableLayoutPanel1.Enabled = true;
            this.RightButtonEnable = true;
        }

        /// <summary>
        /// シフトポイントはリアの段(1からカセットの段数まで)
        /// </summary>
        private void grdSynchro_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == this.colPoint.Index)
            {
                return;
            }
            int value;
            int max = Constants.CsTeethPtn.Detail[(int)cmbCsTeeth.SelectedValue].Split('-').Length;
            if (!int.TryParse(Convert.ToString(e.FormattedValue), out value) || value < 1 || max < value)
            {
                MessageDialog.ShowWarning(string.Format(GetLocalText("Msg3"), max));
                e.Cancel = true;
                return;
            }
            var item = (SynchroItemInfo)this.grdSynchro.Rows[e.RowIndex].Tag;
            if (e.ColumnIndex == this.colRdPosition.Index)
            {
                item.RdPosition = value;
            }
            else
            {
                item.TargetPosition = value;
            }
        }

        /// <summary>
        /// 変えた設定を書き込み画面に渡す。
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            if (!this.grdSynchro.EndEdit())
            {
                return;
            }
            this.WizardControl.Next(new SynchromapSetProgressPanel
            {
                TargetFDUnit = this.TargetFDUnit,
                TargetRDUnit = this.TargetRDUnit,
                SynchroItem1 = this.item1,
                SynchroItem2 = this.item2,
                BeforSynchroItem1 = this.before.SynchroItem1,
                BeforSynchroItem2 = this.before.SynchroItem2,
                BeforSynchroItemRoad = this.before.SynchroItemRoad,
                SynchroItemRoad = new SynchroItemRoadInfo
                {
                    SynchroMode1 = (byte)cmbSynchroMode1.SelectedValue,
                    SynchroMode2 = (byte)cmbSynchroMode2.SelectedValue,
                    SynchroShiftLimit = (byte)cmbShiftLimit.SelectedValue,
                    GearPositionControl = chkGearPositionControl.Checked,
                },
                fcTeethPtn = (int)cmbFcTeeth.SelectedValue,
                csTeethPtn = (int)cmbCsTeeth.SelectedValue,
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
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblMessage = new Label();
            this.lblFcTeeth = new Label();
            this.lblCsTeeth = new Label();
            this.lblSynchroMode1 = new Label();
            this.lblSynchroMode2 = new Label();
            this.lblShiftLimit = new Label();
            this.cmbFcTeeth = new ComboBox();
            this.cmbCsTeeth = new ComboBox();
            this.cmbSynchroMode1 = new ComboBox();
            this.cmbSynchroMode2 = new ComboBox();
            this.cmbShiftLimit = new ComboBox();
            this.chkGearPositionControl = new CheckBox();
            this.grdSynchro = new DataGridView();
            this.colPoint = new DataGridViewTextBoxColumn();
            this.colRdPosition = new DataGridViewTextBoxColumn();
            this.colTargetPosition = new DataGridViewTextBoxColumn();
            this.progressBar1 = new ProgressBar();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.grdSynchro).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.SetColumnSpan(this.lblMessage, 2);
            var labels = new[] { this.lblFcTeeth, this.lblCsTeeth, this.lblSynchroMode1, this.lblSynchroMode2, this.lblShiftLimit };
            var combos = new[] { this.cmbFcTeeth, this.cmbCsTeeth, this.cmbSynchroMode1, this.cmbSynchroMode2, this.cmbShiftLimit };
            var labelNames = new[] { "lblFcTeeth", "lblCsTeeth", "lblSynchroMode1", "lblSynchroMode2", "lblShiftLimit" };
            var comboNames = new[] { "cmbFcTeeth", "cmbCsTeeth", "cmbSynchroMode1", "cmbSynchroMode2", "cmbShiftLimit" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Anchor = AnchorStyles.Left;
                labels[i].AutoSize = true;
                labels[i].Name = labelNames[i];
                combos[i].DropDownStyle = ComboBoxStyle.DropDownList;
                combos[i].Name = comboNames[i];
                combos[i].Size = new Size(150, 20);
                this.tableLayoutPanel1.Controls.Add(labels[i], 0, i + 1);
                this.tableLayoutPanel1.Controls.Add(combos[i], 1, i + 1);
            }
            this.tableLayoutPanel1.Controls.Add(this.chkGearPositionControl, 0, 6);
            this.tableLayoutPanel1.SetColumnSpan(this.chkGearPositionControl, 2);
            this.tableLayoutPanel1.Controls.Add(this.grdSynchro, 0, 7);
            this.tableLayoutPanel1.SetColumnSpan(this.grdSynchro, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            for (int i = 0; i < 7; i++)
            {
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            }
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Margin = new Padding(5);
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // chkGearPositionControl
            // 
            this.chkGearPositionControl.AutoSize = true;
            this.chkGearPositionControl.Name = "chkGearPositionControl";
            // 
            // grdSynchro
            // 
            this.grdSynchro.AllowUserToAddRows = false;
            this.grdSynchro.AllowUserToDeleteRows = false;
            this.grdSynchro.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grdSynchro.BackgroundColor = Color.White;
            this.grdSynchro.Columns.AddRange(new DataGridViewColumn[] { this.colPoint, this.colRdPosition, this.colTargetPosition });
            this.grdSynchro.Dock = DockStyle.Fill;
            this.grdSynchro.Name = "grdSynchro";
            this.grdSynchro.RowHeadersVisible = false;
            this.grdSynchro.CellValidating += new DataGridViewCellValidatingEventHandler(this.grdSynchro_CellValidating);
            this.colPoint.HeaderText = "FD";
            this.colPoint.Name = "colPoint";
            this.colPoint.ReadOnly = true;
            this.colRdPosition.HeaderText = "RD";
            this.colRdPosition.Name = "colRdPosition";
            this.colTargetPosition.HeaderText = "RD >";
            this.colTargetPosition.Name = "colTargetPosition";
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = DockStyle.Bottom;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            // 
            // SynchromapPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.progressBar1);
            this.Name = "SynchromapPanel";
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.grdSynchro).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
