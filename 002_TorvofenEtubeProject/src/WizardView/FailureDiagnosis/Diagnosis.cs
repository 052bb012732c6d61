/*
 * Two wizard panels that end a failure diagnosis by listing diagnosed units from
 * DiagnosisWorkingData.UnitList in a read-only grid, showing model number, version and a localized
 * result, sorted by Diagnosis.Order. Both panels rewrite the shared unit statuses while filling
 * the grid, so pages shown later see the changed values. The normal panel leaves only the center
 * button, which returns home. The error panel first decides whether units from an earlier
 * connection are still attached. If so, it shows the right button, which moves on to single
 * diagnosis of the failed units, and on the next idle it detaches the bike window from the unit
 * manager; OnStop reattaches it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.FailureDiagnosis
{
    /// <summary>
    /// 故障診断完了パネル（正常）です。
    /// </summary>
    public class DiagnosisNormalCompletePanel : WizardContentPanel
    {
        private Label lblView_01;
        private DataGridView dgvUnitList;
        private TableLayoutPanel tableLayoutPanel1;
        private DataGridViewTextBoxColumn dgvcModelNo;
        private DataGridViewTextBoxColumn dgvcVersion;
        private DataGridViewTextBoxColumn dgvcResult;

        private IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DiagnosisNormalCompletePanel()
        {
            InitializeComponent();
            // These are set after InitializeComponent so the common texts replace any header that
            // ApplyResources put on the columns.
            dgvcModelNo.HeaderText = GetCommonText("UnitNameStr");
            dgvcVersion.HeaderText = GetCommonText("VersionStr");
            dgvcResult.HeaderText = GetCommonText("DiagnosisResult");
        }

        /// <summary>
        /// Load Event
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void DiagnosisNormalCompletePanel_Load(object sender, EventArgs e)
        {
            LeftButtonVisible = false;
            RightButtonVisible = false;

            // Only units that have a Diagnosis spec and one of these five statuses get a row.
            // ToList fixes the rows before the loop below rewrites statuses.
            var diagnosedUnits = DiagnosisWorkingData.UnitList
                .Where(u => u.UnitSpec.Diagnosis != null)
                .Where(u =>
                    u.Status == UnitStatus.Normal ||
                    u.Status == UnitStatus.Skip ||
                    u.Status == UnitStatus.Failed ||
                    u.Status == UnitStatus.WarningButContinuable ||
                    u.Status == UnitStatus.SkippedBecauseOfWarning)
                .OrderBy(u => u.UnitSpec.Diagnosis.Order)
                .ToList();

            // Otherwise the label keeps the text it got from the resource file.
            if (diagnosedUnits.Any(u => u.Status == UnitStatus.WarningButContinuable))
            {
                lblView_01.Text = GetLocalText("Msg1");
            }

            foreach (Unit unit in diagnosedUnits)
            {
                int row = dgvUnitList.Rows.Add();
                // 品番
                dgvUnitList.Rows[row].Cells[dgvcModelNo.Index].Value = unit.UnitSpec.ModelNo;

                // バージョン
                dgvUnitList.Rows[row].Cells[dgvcVersion.Index].Value = unit.Version;

                // 結果
                switch (unit.Status)
                {
                    // 診断正常完了
                    case UnitStatus.Normal:
                        dgvUnitList.Rows[row].Cells[dgvcResult.Index].Value = GetCommonText("Normal");
                        break;
                    // スキップが選択された箇所
                    case UnitStatus.Skip:
                        dgvUnitList.Rows[row].Cells[dgvcResult.Index].Value = GetCommonText("SkipStr");
                        break;
                    // This covers Failed, WarningButContinuable and SkippedBecauseOfWarning. Each
                    // is shown with the stop text and is stored back as Skip in the shared working
                    // data. For example, a WarningButContinuable unit displays the stop text and
                    // afterwards reads as Skip.
                    default:
                        dgvUnitList.Rows[row].Cells[dgvcResult.Index].Value = GetCommonText("StopStr");
                        unit.Status = UnitStatus.Skip;
                        break;
                }
            }

            // 1行目を選択状態にする。
            if (dgvUnitList.Rows.Count > 1)
            {
                dgvUnitList.Rows[0].Selected = true;
            }

            // The result column's index is passed along with the grid.
            EtubeCommon.AutoResizeGridColumns(dgvUnitList, dgvcResult.Index);
        }

        /// <summary>
        /// 中央ボタンが押下された時の処理を定義します。
        /// </summary>
        public override void CenterButtonClickedHandler()
        {
            WizardControl.BackHome();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label sits in table row 0 and the grid in row 1. The grid is read-only, allows one
        /// full-row selection at a time, and does not let the user add, delete or resize rows.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DiagnosisNormalCompletePanel));
            DataGridViewCellStyle modelNoCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle versionCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle resultCellStyle = new DataGridViewCellStyle();
            this.lblView_01 = new Label();
            this.dgvUnitList = new DataGridView();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.dgvcModelNo = new DataGridViewTextBoxColumn();
            this.dgvcVersion = new DataGridViewTextBoxColumn();
            this.dgvcResult = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.dgvUnitList).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblView_01
            // 
            resources.ApplyResources(this.lblView_01, "lblView_01");
            this.lblView_01.BackColor = Color.FromArgb(240, 240, 240);
            this.lblView_01.MaximumSize = new Size(331, 0);
            this.lblView_01.Name = "lblView_01";
            // 
            // dgvUnitList
            // 
            this.dgvUnitList.AllowUserToAddRows = false;
            this.dgvUnitList.AllowUserToDeleteRows = false;
            this.dgvUnitList.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvUnitList, "dgvUnitList");
            this.dgvUnitList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgvUnitList.BackgroundColor = Color.FromArgb(240, 240, 240);
            this.dgvUnitList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvUnitList.Columns.AddRange(new DataGridViewColumn[] {
                this.dgvcModelNo,
                this.dgvcVersion,
                this.dgvcResult});
            this.dgvUnitList.MultiSelect = false;
            this.dgvUnitList.Name = "dgvUnitList";
            this.dgvUnitList.ReadOnly = true;
            this.dgvUnitList.RowHeadersVisible = false;
            this.dgvUnitList.RowTemplate.DefaultCellStyle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgvUnitList.RowTemplate.Height = 21;
            this.dgvUnitList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvUnitList.StandardTab = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblView_01, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dgvUnitList, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // dgvcModelNo
            // 
            modelNoCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.dgvcModelNo.DefaultCellStyle = modelNoCellStyle;
            this.dgvcModelNo.FillWeight = 135F;
            this.dgvcModelNo.Frozen = true;
            resources.ApplyResources(this.dgvcModelNo, "dgvcModelNo");
            this.dgvcModelNo.Name = "dgvcModelNo";
            this.dgvcModelNo.ReadOnly = true;
            this.dgvcModelNo.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcVersion
            // 
            versionCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.dgvcVersion.DefaultCellStyle = versionCellStyle;
            resources.ApplyResources(this.dgvcVersion, "dgvcVersion");
            this.dgvcVersion.Name = "dgvcVersion";
            this.dgvcVersion.ReadOnly = true;
            this.dgvcVersion.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcResult
            // 
            resultCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.dgvcResult.DefaultCellStyle = resultCellStyle;
            resources.ApplyResources(this.dgvcResult, "dgvcResult");
            this.dgvcResult.Name = "dgvcResult";
            this.dgvcResult.ReadOnly = true;
            this.dgvcResult.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DiagnosisNormalCompletePanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "DiagnosisNormalCompletePanel";
            this.Load += new EventHandler(this.DiagnosisNormalCompletePanel_Load);
            ((ISupportInitialize)this.dgvUnitList).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// 故障診断完了パネルです。
    /// </summary>
    public class DiagnosisErrCompletePanel : WizardContentPanel
    {
        private Label lblView_01;
        private DataGridView dgvUnitList;
        private TableLayoutPanel tableLayoutPanel1;
        private DataGridViewTextBoxColumn dgvcModelNo;
        private DataGridViewTextBoxColumn dgvcVersion;
        private DataGridViewTextBoxColumn dgvcResult;

        /// <summary>診断結果を一覧に表示したユニットのリスト</summary>
        private IEnumerable<Unit> evaledUnits = null;

        /// <summary>
        /// 破損したドライブユニットの代わりにまだ診断できていないバッテリーユニットが診断されます
        /// </summary>
        private Unit batteryForBrokenDriveUnit = null;

        private IContainer components = null;

        public DiagnosisErrCompletePanel()
        {
            InitializeComponent();
            dgvcModelNo.HeaderText = GetCommonText("UnitNameStr");
            dgvcVersion.HeaderText = GetCommonText("VersionStr");
            dgvcResult.HeaderText = GetCommonText("DiagnosisResult");
        }

        /// <summary>
        /// Load Event
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void DiagnosisErrCompletePanel_Load(object sender, EventArgs e)
        {
            // 起動スイッチを入れる前に接続されていたユニットが検出されているか
            bool hasConnectedBeforeStart = UnitManager.ConnectedUnitList.Count() > 1;

            // On systems that pass IsSupportedSystem, any battery unit in the working list also
            // sets the flag.
            if (ApplicationCommons.CurrentBikeType.BikeType.IsSupportedSystem())
            {
                bool hasBattery = DiagnosisWorkingData.UnitList.Any(u => u.UnitSpec.Category == UnitCategory.BT);
                if (hasBattery)
                {
                    hasConnectedBeforeStart = true;
                }
            }

            LeftButtonVisible = false;
            // When the flag is true, only the right button is shown; when it is false, only the
            // center button is shown.
            CenterButtonVisible = (hasConnectedBeforeStart) ? false : true;
            RightButtonVisible = (hasConnectedBeforeStart) ? true : false;

            // メッセージの設定
            if (hasConnectedBeforeStart)
            {
                // 前回接続品が残っているため、ユニットの取り外しが必要です。
                lblView_01.Text += Environment.NewLine;
                lblView_01.Text += GetLocalText("Msg2");

                // 終了ボタンの表示名を「診断終了」に設定
                SetCenterButtonText(GetCommonText("StopStr"),
                                    GetCommonEnglishText("StopStr"));
            }
            else
            {
                // {0}に故障が起こっている可能性があります。
                lblView_01.Text = string.Format(
                    GetCommonText("PossibilityOfFailureOn"),
                    DiagnosisWorkingData.UnitList.First().UnitSpec.ModelNo);
            }
            // The final message is logged under "DGN" in both branches.
            Log.ExceptionLog("DGN", lblView_01.Text);

            // Battery for broken drive unit
            if (ApplicationCommons.CurrentBikeType.BikeType.IsSupportedSystemOne())
            {
                var errorUnitList = DiagnosisWorkingData.UnitList.Where(u => u.Status == UnitStatus.Failed);

                var anyBrokenDriveUnit = errorUnitList.Any(u => u.UnitSpec.Category == UnitCategory.DU);
                var anyBatteryUnit = errorUnitList.Any(u => u.UnitSpec.Category == UnitCategory.BT);

                // The XOR is true only when exactly one of the two categories is among the failed
                // units. If a drive unit failed and no battery did, the first battery in the whole
                // list is set to Normal and remembered. If only a battery failed, the first drive
                // unit is marked Failed. If both or neither failed, nothing changes. Each First
                // call throws if the list has no unit of that category.
                if (anyBrokenDriveUnit ^ anyBatteryUnit)
                {
                    // ドライブユニットは破損したが単体診断でエラーは起こらないバッテリーユニットが１つだけ検知されている場合
                    // このバッテリーユニットだけ単体診断を行う
                    if (anyBrokenDriveUnit)
                    {
                        Unit BatteryUnit = DiagnosisWorkingData.UnitList.First(u => u.UnitSpec.Category == UnitCategory.BT);
                        BatteryUnit.Status = UnitStatus.Normal;
                        batteryForBrokenDriveUnit = BatteryUnit;
                    }
                    // バッテリーユニットだけが異常の場合
                    // ドライブユニットも異常として扱う
                    else
                    {
                        Unit BatteryUnit = DiagnosisWorkingData.UnitList.First(u => u.UnitSpec.Category == UnitCategory.DU);
                        BatteryUnit.Status = UnitStatus.Failed;
                    }
                }
            }

            // This uses the same filter as the normal panel. The status changes made just above
            // are already applied, so they affect which rows appear and what they show.
            evaledUnits = DiagnosisWorkingData.UnitList
                .Where(u => u.UnitSpec.Diagnosis != null)
                .Where(u =>
                    u.Status == UnitStatus.Normal ||
                    u.Status == UnitStatus.Failed ||
                    u.Status == UnitStatus.Skip ||
                    u.Status == UnitStatus.WarningButContinuable ||
                    u.Status == UnitStatus.SkippedBecauseOfWarning)
                .OrderBy(u => u.UnitSpec.Diagnosis.Order)
                .ToList();

            foreach (Unit unit in evaledUnits)
            {
                int row = dgvUnitList.Rows.Add();
                // 品番
                dgvUnitList.Rows[row].Cells[dgvcModelNo.Index].Value = unit.UnitSpec.ModelNo;

                // バージョン
                dgvUnitList.Rows[row].Cells[dgvcVersion.Index].Value = unit.Version;

                // 結果
                switch (unit.Status)
                {
                    // 診断正常完了
                    case UnitStatus.Normal:
                        dgvUnitList.Rows[row].Cells[dgvcResult.Index].Value = GetCommonText("Normal");
                        break;
                    // 診断異常
                    case UnitStatus.Failed:
                        // A failed unit shows its own error message if it has one, and the generic
                        // problem text otherwise.
                        if (!string.IsNullOrEmpty(unit.ErrorMessage))
                            dgvUnitList.Rows[row].Cells[dgvcResult.Index].Value = unit.ErrorMessage;
                        else
                            dgvUnitList.Rows[row].Cells[dgvcResult.Index].Value = GetCommonText("ProblemStr");
                        break;
                    // スキップ           
                    case UnitStatus.Skip:
                        dgvUnitList.Rows[row].Cells[dgvcResult.Index].Value = GetCommonText("SkipStr");
                        break;
                    // These statuses are shown with the stop text and stored back as Skip. This
                    // keeps them out of the failed set that the right button passes on.
                    default:
                        dgvUnitList.Rows[row].Cells[dgvcResult.Index].Value = GetCommonText("StopStr");
                        unit.Status = UnitStatus.Skip;
                        break;
                }
            }

            // 1行目を選択状態にする。
            if (dgvUnitList.Rows.Count > 1)
            {
                dgvUnitList.Rows[0].Selected = true;
            }

            EtubeCommon.AutoResizeGridColumns(dgvUnitList, dgvcResult.Index);

            // The disconnect is deferred to the first idle after loading, and only when earlier
            // units are still attached.
            if (hasConnectedBeforeStart)
            {
                Application.Idle += new EventHandler(Application_Idle);
            }
        }

        /// <summary>
        /// アイドル時にユニット管理との接続を解除し、接続済みユニットのリストをクリアします。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Idle(object sender, EventArgs e)
        {
            // The handler unsubscribes first so it runs only once. A new delegate for the same
            // method and instance removes the one added in Load. Nothing else happens if the panel
            // was already disposed.
            Application.Idle -= new EventHandler(Application_Idle);
            if (IsDisposed) return;

            MainFormManager.MainForm.BikeWindow.DisconnectFromUnitManager();
            UnitManager.ClearConnectedUnitList();
        }

        /// <summary>
        /// 途中終了処理を行います。
        /// </summary>
        internal override void OnStop()
        {
            // This reconnects the bike window that Application_Idle may have disconnected.
            base.OnStop();
            MainFormManager.MainForm.BikeWindow.ConnectToUnitManager();
        }

        /// <summary>
        /// 右ボタンが押下された時の処理を定義します。
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            // The failed units are taken from the rows shown in the grid. The Where is lazy, so it
            // is evaluated when the next panel enumerates it.
            var failedUnit = evaledUnits.Where(u => u.Status == UnitStatus.Failed);
            SingleDiagnosisPanel nextPanel = new SingleDiagnosisPanel();
            nextPanel.SetTargetUnits(failedUnit);
            nextPanel.BatteryForBrokenDriveUnit = batteryForBrokenDriveUnit;
            WizardControl.Next(nextPanel);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout matches the normal panel except for a Control-colored grid line, no auto-size
        /// mode for the columns, and no fill weight on the model column.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DiagnosisErrCompletePanel));
            DataGridViewCellStyle resultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle versionCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle modelNoCellStyle = new DataGridViewCellStyle();
            this.lblView_01 = new Label();
            this.dgvUnitList = new DataGridView();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.dgvcResult = new DataGridViewTextBoxColumn();
            this.dgvcVersion = new DataGridViewTextBoxColumn();
            this.dgvcModelNo = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.dgvUnitList).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblView_01
            // 
            resources.ApplyResources(this.lblView_01, "lblView_01");
            this.lblView_01.BackColor = Color.FromArgb(240, 240, 240);
            this.lblView_01.MaximumSize = new Size(331, 0);
            this.lblView_01.Name = "lblView_01";
            // 
            // dgvUnitList
            // 
            this.dgvUnitList.AllowUserToAddRows = false;
            this.dgvUnitList.AllowUserToDeleteRows = false;
            this.dgvUnitList.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvUnitList, "dgvUnitList");
            this.dgvUnitList.BackgroundColor = Color.FromArgb(240, 240, 240);
            this.dgvUnitList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvUnitList.Columns.AddRange(new DataGridViewColumn[] {
                this.dgvcModelNo,
                this.dgvcVersion,
                this.dgvcResult});
            this.dgvUnitList.GridColor = SystemColors.Control;
            this.dgvUnitList.MultiSelect = false;
            this.dgvUnitList.Name = "dgvUnitList";
            this.dgvUnitList.ReadOnly = true;
            this.dgvUnitList.RowHeadersVisible = false;
            this.dgvUnitList.RowTemplate.DefaultCellStyle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgvUnitList.RowTemplate.Height = 21;
            this.dgvUnitList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvUnitList.StandardTab = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblView_01, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dgvUnitList, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // dgvcResult
            // 
            resultCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.dgvcResult.DefaultCellStyle = resultCellStyle;
            resources.ApplyResources(this.dgvcResult, "dgvcResult");
            this.dgvcResult.Name = "dgvcResult";
            this.dgvcResult.ReadOnly = true;
            this.dgvcResult.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcVersion
            // 
            versionCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.dgvcVersion.DefaultCellStyle = versionCellStyle;
            resources.ApplyResources(this.dgvcVersion, "dgvcVersion");
            this.dgvcVersion.Name = "dgvcVersion";
            this.dgvcVersion.ReadOnly = true;
            this.dgvcVersion.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcModelNo
            // 
            modelNoCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.dgvcModelNo.DefaultCellStyle = modelNoCellStyle;
            this.dgvcModelNo.Frozen = true;
            resources.ApplyResources(this.dgvcModelNo, "dgvcModelNo");
            this.dgvcModelNo.Name = "dgvcModelNo";
            this.dgvcModelNo.ReadOnly = true;
            this.dgvcModelNo.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DiagnosisErrCompletePanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "DiagnosisErrCompletePanel";
            this.Load += new EventHandler(this.DiagnosisErrCompletePanel_Load);
            ((ISupportInitialize)this.dgvUnitList).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
