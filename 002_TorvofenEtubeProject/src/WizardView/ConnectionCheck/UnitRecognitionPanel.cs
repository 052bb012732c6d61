using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.CommonSequences;
using Torvofen.EtubeProject.WizardView.FailureDiagnosis;
using Torvofen.EtubeProject.WizardView.FirmwareWriting;
using Torvofen.EtubeProject.WizardView.UnusualSequences;

namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    /// <summary>
    /// 結線チェック画面。接続中のユニットを認識し、自転車タイプの必須ユニット(カテゴリー選択をした場合は
    /// 選んだカテゴリーと台数)と照らし合わせる。
    /// </summary>
    public class UnitRecognitionPanel : WizardContentPanel
    {
        /// <summary>リトライできる回数</summary>
        private const int MaxRecognitionRetryCount = 3;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.ComponentModel.IContainer components = null;

        /// <summary>認識処理を行うワーカー</summary>
        private Worker recognitionWorker;

        /// <summary>認識できたか(右ボタンは診断へ、できなければ再認識かカテゴリー選択へ)</summary>
        private bool isRecognized;

        /// <summary>
        /// 1台ずつの診断(UnitSingleRetrySelectPanel)に渡すユニット。ブートローダだけが動作しているユニットが
        /// 見つかったか、再認識をし尽くしたときに設定し、右ボタンは1台ずつの診断へ進む。
        /// </summary>
        private BootloaderData singleRetryTarget;

        public UnitRecognitionPanel()
        {
            InitializeComponent();
            SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
        }

        /// <summary>
        /// カテゴリー選択画面で選んだ、認識するカテゴリーと台数。nullなら自転車タイプの必須ユニットと照らし合わせる。
        /// </summary>
        public List<CategoryRecognitionResult> RecognitionTargets { get; set; }

        internal override void OnStart()
        {
            base.OnStart();
            StartRecognition();
        }

        internal override void OnStop()
        {
            base.OnStop();
            MainFormManager.MainForm.ChangeBikeWindow(BikeWindowType.ConnectingUnits);
        }

        public override void RightButtonClickedHandler()
        {
            if (isRecognized)
            {
                // 認識したユニットの故障診断へ
                DiagnosisWorkingData.Initialize();
                WizardControl.Next(new DiagnosisUnitPanel());
            }
            else if (RecognitionTargets == null)
            {
                // 接続したユニットのカテゴリーと台数を選んでもらう
                WizardControl.Next(new UnitCategorySelectionPanel());
            }
            else if (singleRetryTarget != null)
            {
                // 認識できないユニットを1台ずつ、ファームウェアの復元と診断をする
                WizardControl.Next(new UnitSingleRetrySelectPanel { TargetData = singleRetryTarget });
            }
            else
            {
                WorkingData.RecognitionRetryCount++;
                StartRecognition();
            }
        }

        private void StartRecognition()
        {
            isRecognized = false;
            singleRetryTarget = null;
            LeftButtonVisible = false;
            CenterButtonVisible = false;
            RightButtonVisible = false;
            lblMessage.Text = GetLocalText("Msg1");
            progressBar.Visible = true;
            MainFormManager.MainForm.ChangeBikeWindow(BikeWindowType.ConnectingUnits);
            // 回線が閉じていれば(PC接続モードの復旧の後)、起動時と同じく接続する
            if (!EtubeDataLinksMain.Instance.IsOpen)
            {
                MainFormManager.MainForm.ConnectedConfirmationProcessing(null);
            }

            recognitionWorker = new Worker(this, new WorkerEventHandler(recognitionWorker_DoWork));
            recognitionWorker.Completed += new WorkerEventHandler(recognitionWorker_Completed);
            recognitionWorker.Start();
        }

        private void recognitionWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // 前回のPC接続モードを終えられなければ、その復旧へ(バッテリーが無ければ続ける)
            if (!UnitManager.ClearConnectedUnitList() && UnitManager.IsBatteryExists)
            {
                e.Result = null;
                return;
            }
            try
            {
                Unit master = EtubeDataLinksMain.Instance.CheckMasterUnit(false);
                UnitManager.ContinueUpdateConnectedUnitList(master, true);
            }
            catch (UnitRecognitionException ex)
            {
                e.Result = ex;
                return;
            }
            var categories = RecognitionTargets != null
                ? RecognitionTargets.Select(t => t.TargetUnitCategory).ToList()
                : ApplicationCommons.CurrentBikeType.BikeType.GetSupportedCategory();
            UnitManager.UnitCheckConnectingOver();
            UnitManager.UnitCheckUnknown(categories);
            UnitManager.UnitCheckNoCompatibility(false);
            UnitManager.UnitListNotDetected();
            // 選んだカテゴリーの台数。足りなければ、ファームウェアが壊れてブートローダだけが動作しているユニットを探す
            if (RecognitionTargets != null)
            {
                RecognitionTargets.ForEach(t => t.RecognizedCount = UnitManager.ConnectedUnitList.Count(u => u.UnitSpec.Category == t.TargetUnitCategory));
                if (RecognitionTargets.Any(t => t.RecognizedCount < t.TargetCount))
                {
                    singleRetryTarget = FindUnitInBootloader();
                }
            }
            e.Result = true;
        }

        /// <summary>
        /// ブートローダだけが動作しているユニットを探す(見つからなければnull、更新モードにしたPCインターフェースは運転モードの問い合わせで戻す)。
        /// </summary>
        private static BootloaderData FindUnitInBootloader()
        {
            var unit = new FirmwareBrokenUnit();
            if (EtubeDataLinksPce.GetRunningBootloaderExistence() && unit.LoadBootloaderInfo())
            {
                return new BootloaderData { brokenUnit = unit, unitSpec = unit.SelectedSpec };
            }
            EtubeDataLinksPce.GetSMPCE1RunMode();
            return null;
        }

        private void recognitionWorker_Completed(object sender, WorkerEventArgs e)
        {
            progressBar.Visible = false;
            if (IsDisposed || CurrentCondition != Condition.Running)
            {
                return;
            }
            if (e.Result == null)
            {
                WizardControl.Next(new PcConnectModeNoResponseSequencePanel());
                return;
            }
            var recognitionError = e.Result as UnitRecognitionException;
            if (recognitionError != null)
            {
                if (recognitionError.Reason == UnitRecognitionError.Di2AdapterError)
                {
                    Di2AdapterSequences.MoveToDi2AdapterErrorPanel(WizardControl, recognitionError.TargetUnit as Di2AdapterFunctionalUnit, true);
                    return;
                }
                ShowResult(GetLocalText("Err" + recognitionError.Reason));
                return;
            }

            var di2Adapter = UnitManager.Master as Di2AdapterFunctionalUnit;
            if (di2Adapter != null)
            {
                Di2AdapterSequences.CheckBoschSystemConditionAndSetStatus(di2Adapter, true, TextTableLanguage);
            }

            // 見つからない必須ユニットと、使えないユニット(認識の各チェックとアダプターのシステムのチェックが異常とした状態)
            var problems = new StringBuilder();
            foreach (var unit in UnitManager.AllConnectingUnitList.Where(u => u.Status.In(UnitStatus.NotDetected, UnitStatus.Unknown, UnitStatus.UnknownNoWrite,
                UnitStatus.UnitOver, UnitStatus.UnitOverNoWrite, UnitStatus.NoCompatibility, UnitStatus.NoCompatibilityDi2SEISsystem, UnitStatus.Error, UnitStatus.Caution)))
            {
                problems.AppendLine(string.Format("  {0}: {1}", unit.UnitSpec.ModelNo, GetLocalText(unit.Status == UnitStatus.NotDetected ? "NotDetected" : "NotAvailable")));
            }
            // 選んだカテゴリーの台数
            foreach (var target in (RecognitionTargets ?? Enumerable.Empty<CategoryRecognitionResult>()).Where(t => t.RecognizedCount != t.TargetCount))
            {
                problems.AppendLine(string.Format("  {0}: {1}/{2}", target.TargetUnitCategory.ToFullString(), target.RecognizedCount, target.TargetCount));
            }

            if (problems.Length == 0 && UnitManager.Master != null)
            {
                isRecognized = true;
                ShowResult(GetLocalText("MsgRecognized"));
            }
            else if (RecognitionTargets == null)
            {
                ShowResult(ApplicationCommons.CombineText(GetLocalText("MsgNotRecognized"), problems.ToString(), GetLocalText("MsgSelectUnits")));
            }
            else if (singleRetryTarget != null)
            {
                ShowResult(ApplicationCommons.CombineText(GetLocalText("MsgNotRecognized"), problems.ToString(), string.Format(GetLocalText("MsgInBootloader"), singleRetryTarget.brokenUnit.Name)));
            }
            else if (WorkingData.RecognitionRetryCount < MaxRecognitionRetryCount)
            {
                ShowResult(ApplicationCommons.CombineText(GetLocalText("MsgNotRecognized"), problems.ToString(), GetCommonText("Check condition of electric wires"), GetLocalText("MsgRetry")));
            }
            else
            {
                // ファームウェアが壊れていないかも含めて、1台ずつ確かめる
                singleRetryTarget = new BootloaderData { brokenUnit = new FirmwareBrokenUnit() };
                ShowResult(ApplicationCommons.CombineText(GetLocalText("MsgNotRecognized"), problems.ToString(), GetCommonText("Or else, check by diagnosis")));
            }
        }

        private void ShowResult(string message)
        {
            lblMessage.Text = message;
            LeftButtonVisible = RecognitionTargets != null;
            CenterButtonVisible = true;
            RightButtonVisible = true;
            if (RecognitionTargets != null && !isRecognized && singleRetryTarget == null)
            {
                SetRightButtonText(GetLocalText("Retry"), GetLocalEnglishText("Retry"));
            }
            else
            {
                SetRightButtonText(GetCommonText("NextStr"), GetCommonEnglishText("NextStr"));
            }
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
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 1;
            // 
            // UnitRecognitionPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.Name = "UnitRecognitionPanel";
            this.Size = new System.Drawing.Size(351, 310);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
