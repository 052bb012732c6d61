using System;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.CommonSequences;
using Torvofen.EtubeProject.WizardView.ConnectionCheck;

namespace Torvofen.EtubeProject.WizardView.FailureDiagnosis
{
    /// <summary>
    /// 診断進捗画面。DiagnosisWorkingData.UnitListのユニットを診断の順に診断し、完了画面へ進む
    /// (1台ずつの診断(DiagnosisPanel)から来たときは、その結果を持って戻る)。
    /// </summary>
    public class DiagnosisUnitPanel : WizardContentPanel
    {
        /// <summary>ドライブユニットの診断テストの番号(1〜16)</summary>
        private const byte DriveUnitTestCount = 16;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.ComponentModel.IContainer components = null;

        /// <summary>診断を行うワーカー</summary>
        private Worker diagnosisWorker;

        public DiagnosisUnitPanel()
        {
            InitializeComponent();
            // 進捗画面には戻らない
            EnabledBackStack = false;
            CenterButtonVisible = false;
            RightButtonVisible = false;
        }

        internal override void OnStart()
        {
            base.OnStart();
            var units = DiagnosisWorkingData.UnitList.Where(u => u.UnitSpec.Diagnosis != null).OrderBy(u => u.UnitSpec.Diagnosis.Order).ToList();
            progressBar.Maximum = Math.Max(units.Count, 1);
            diagnosisWorker = new Worker(this, new WorkerEventHandler(diagnosisWorker_DoWork));
            diagnosisWorker.ProgressChanged += new WorkerProgressEventHandler(diagnosisWorker_ProgressChanged);
            diagnosisWorker.Completed += new WorkerEventHandler(diagnosisWorker_Completed);
            diagnosisWorker.Start(units);
        }

        private void diagnosisWorker_DoWork(object sender, WorkerEventArgs e)
        {
            foreach (Unit unit in (System.Collections.Generic.List<Unit>)e.Argument)
            {
                diagnosisWorker.ReportProgress(unit);
                Diagnose(unit);
            }
            diagnosisWorker.ReportProgress(null);
        }

        private void diagnosisWorker_ProgressChanged(object sender, WorkerProgressEventArgs e)
        {
            var unit = e.State as Unit;
            if (unit != null)
            {
                lblMessage.Text = string.Format(GetLocalText("Msg1"), unit.UnitSpec.ModelNo);
            }
            progressBar.Value = Math.Min(progressBar.Maximum, DiagnosisWorkingData.UnitList.Count(u => u.Status.In(UnitStatus.Normal, UnitStatus.Failed)));
            MainFormManager.MainForm.BikeWindow.UpdateUnitList(DiagnosisWorkingData.UnitList.Concat(UnitManager.NotDetectedUnitList));
        }

        private void diagnosisWorker_Completed(object sender, WorkerEventArgs e)
        {
            if (IsDisposed || CurrentCondition != Condition.Running)
            {
                return;
            }
            bool isNormal = !DiagnosisWorkingData.UnitList.Any(u => u.Status == UnitStatus.Failed);
            if (WizardControl.Contains(typeof(DiagnosisPanel).FullName))
            {
                WizardControl.BackTo(typeof(DiagnosisPanel).FullName, isNormal ? DiagnosisPanel.Params.DiagnosisNormal : DiagnosisPanel.Params.DiagnosisError);
            }
            else if (isNormal && DiagnosisWorkingData.UnitList.Any(u => u is Fd9070Unit))
            {
                // FD-9070は、操作しての動きを利用者に確かめてもらう
                WizardControl.Next(new FD9070_InquiryPanel());
            }
            else if (isNormal)
            {
                WizardControl.Next(new DiagnosisNormalCompletePanel());
            }
            else
            {
                WizardControl.Next(new DiagnosisErrCompletePanel());
            }
        }

        /// <summary>
        /// ユニット1台を診断し、StatusをNormalかFailed(理由はErrorMessage)にする。
        /// ドライブユニットは診断テストを行い、その後バッテリーを止める(クランクを止める)。
        /// DU経由のバッテリーはバッテリー診断を、そのほかのユニットは応答を確かめる。
        /// </summary>
        internal static void Diagnose(Unit unit)
        {
            unit.ErrorMessage = null;
            bool isNormal = true;
            if (unit is DuE6000Unit)
            {
                for (byte test = 1; test <= DriveUnitTestCount && isNormal; test++)
                {
                    if (!DUUnitDataLink.DiagnosisDriveUnit(unit.SlotNo, test))
                    {
                        isNormal = false;
                        unit.ErrorMessage = string.Format(GetDiagnosisText("MsgTestFailed"), test);
                    }
                }
                if (UnitManager.IsBatteryExists)
                {
                    StopBatteryProcess.StopBatteryAndUpdateConnectedUnitList(false, true, unit.SlotNo);
                }
            }
            else if (unit.UnitSpec.Category == UnitCategory.BT && UnitManager.Master is DuE6000Unit)
            {
                byte[] result;
                isNormal = DUUnitDataLink.DiagnosisBattery(unit.SlotNo, out result) && result.All(b => b == 0);
            }
            else
            {
                Unit answered = EtubeDataLinksDccCommand.GetUnit(unit.SlotNo);
                isNormal = answered != null && answered.UnitSpec == unit.UnitSpec;
                if (!isNormal)
                {
                    unit.ErrorMessage = GetDiagnosisText("MsgNoAnswer");
                }
            }
            unit.Status = isNormal ? UnitStatus.Normal : UnitStatus.Failed;
            Log.ExceptionLog("DGN", string.Format("{0}: {1}", unit.UnitSpec.ModelNo, isNormal ? "Normal" : unit.ErrorMessage ?? "Failed"));
        }

        private static string GetDiagnosisText(string key)
        {
            return TextTableManager.GetText(typeof(DiagnosisUnitPanel).FullName, key);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(341, 300);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.lblMessage.Location = new System.Drawing.Point(5, 5);
            this.lblMessage.Margin = new System.Windows.Forms.Padding(5);
            this.lblMessage.MaximumSize = new System.Drawing.Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(331, 12);
            this.lblMessage.TabIndex = 0;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(5, 27);
            this.progressBar.Margin = new System.Windows.Forms.Padding(5);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(331, 23);
            this.progressBar.TabIndex = 1;
            // 
            // DiagnosisUnitPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.Name = "DiagnosisUnitPanel";
            this.Size = new System.Drawing.Size(351, 310);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
