using System;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.FirmwareWriting;

namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    /// <summary>
    /// 1台ずつの診断(DiagnosisPanel)の機材認識。修復したユニットを認識し、そのユニットで良いかを確認する画面へ進む。
    /// 認識できなければ、診断の異常としてDiagnosisPanelに戻る。
    /// </summary>
    public class DiagnosisUnitRecognitionPanel : MessagePanel
    {
        private Worker recognitionWorker;

        public DiagnosisUnitRecognitionPanel()
        {
            EnabledBackStack = false;
            LeftButtonVisible = false;
            CenterButtonVisible = false;
            RightButtonVisible = false;
        }

        /// <summary>認識するユニット(ファームウェアを修復したユニット)</summary>
        public FirmwareBrokenUnit TargetUnit { get; set; }

        internal override void OnStart()
        {
            base.OnStart();
            Message = GetLocalText("Msg1");
            recognitionWorker = new Worker(this, new WorkerEventHandler(recognitionWorker_DoWork));
            recognitionWorker.Completed += new WorkerEventHandler(recognitionWorker_Completed);
            recognitionWorker.Start();
        }

        private void recognitionWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // 修復で更新モードにしたPCインターフェースを、運転モードの問い合わせで戻してから認識する
            EtubeDataLinksPce.GetSMPCE1RunMode();
            UnitManager.UpdateConnectedUnitList(true);
            e.Result = UnitManager.ConnectedUnitList.FirstOrDefault(u => u.UnitSpec.Category == TargetUnit.SelectedCategory);
        }

        private void recognitionWorker_Completed(object sender, WorkerEventArgs e)
        {
            if (IsDisposed || CurrentCondition != Condition.Running)
            {
                return;
            }
            var unit = e.Result as Unit;
            if (unit == null)
            {
                WizardControl.BackTo(typeof(DiagnosisPanel).FullName, DiagnosisPanel.Params.DiagnosisError);
                return;
            }
            WizardControl.Next(new DiagnosisRecognizedUnitInquiryPanel { RecognizedUnit = unit });
        }
    }
}
