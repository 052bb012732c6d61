using System;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.ConnectionCheck;
using Torvofen.EtubeProject.WizardView.FirmwareProgressHelper;
using Torvofen.EtubeProject.WizardView.FirmwareUpdate;

namespace Torvofen.EtubeProject.WizardView.FirmwareWriting
{
    /// <summary>
    /// ファームウェア復元画面: ブートローダだけが動作しているユニット(FirmwareBrokenUnit)に
    /// ファームウェアを書き込む。表示するとすぐ、ブートローダが動作しているかを確かめてから
    /// 進捗と残り時間を表示しながら書き込み、要求があればブートパッチも続けて書き込む。
    /// 故障診断(DiagnosisPanel)から来たときは結果をパラメータにして戻り、それ以外は結果を表示する。
    /// </summary>
    public class WritePanel : FirmwareProgressPanel
    {
        /// <summary>
        /// 書き込み結果(DiagnosisPanel.Paramsの値)
        /// </summary>
        private string resultParam;

        /// <summary>
        /// 復元するユニット
        /// </summary>
        public FirmwareBrokenUnit FirmwareBrokenUnit { get; set; }

        /// <summary>
        /// Firmware書き込みの作業用データ
        /// </summary>
        public FirmwareWorkingData WriteWorkingData { get; set; }

        /// <summary>
        /// Boot書き込みの作業用データ
        /// </summary>
        public BootPatchWorkingData BootPatchWorkingData { get; set; }

        public WritePanel()
        {
            LeftButtonVisible = false;
            CenterButtonVisible = false;
            RightButtonVisible = false;
            Load += new EventHandler(DoLoad);
        }

        private void DoLoad(object sender, EventArgs e)
        {
            ContentTitle = GetCommonText("Firmware restoration");
            lblMessage.Text = string.Format(GetLocalText("Msg1"), FirmwareBrokenUnit.Name);

            progress = new UnitProgressData(WriteWorkingData, false);
            worker = new Worker(this, writeWorker_DoWork);
            worker.Completed += writeWorker_Completed;
            StartWriting();
        }

        private void writeWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // A unit whose application answers is not broken and is left as it is.
            if (!EtubeDataLinksPce.GetRunningBootloaderExistence())
            {
                WriteWorkingData.Result = FirmwareUpdateResult.Error_TargetUnitRecognized;
                resultParam = DiagnosisPanel.Params.FirmwareNotBroken;
                return;
            }

            var unit = FirmwareBrokenUnit;
            var fileSet = WriteWorkingData.UpdateFileSet;
            var result = FirmwareUpdateResult.Error_NoFile;
            UpdatePanel.SaveRunningUpdate(unit.UnitSpec);
            EtubeDataLinksMain.Instance.UpdateProgress = progress.OnUpdateProgress;
            try
            {
                if (WriteWorkingData.DcasFileSet != null)
                {
                    progress.State = ProgressState.DCASWrite;
                    result = unit.UpdateFirmware(WriteWorkingData.DcasFileSet, null, FirmwareUpdatePattern.DCASWrite);
                }
                if (result == FirmwareUpdateResult.Success && BootPatchWorkingData != null && BootPatchWorkingData.IsBootPatchUpdate
                    && fileSet.ContainsFileType(FirmwareFileType.BootPatch))
                {
                    progress.State = ProgressState.BootPatchWrite;
                    BootPatchWorkingData.Status = UnitStatus.Processing;
                    result = unit.UpdateFirmware(fileSet[FirmwareFileType.BootPatch], null, FirmwareUpdatePattern.BootPatchAfterDCAS);
                    BootPatchWorkingData.Status = result == FirmwareUpdateResult.Success ? UnitStatus.CompletionUpdate : UnitStatus.Error;
                }
            }
            finally
            {
                EtubeDataLinksMain.Instance.UpdateProgress = null;
                // 更新モードにしたPCインターフェースを、運転モードの問い合わせで戻す
                EtubeDataLinksPce.GetSMPCE1RunMode();
            }

            WriteWorkingData.Result = result;
            progress.State = result == FirmwareUpdateResult.Success ? ProgressState.Completed : ProgressState.Error;
            if (result == FirmwareUpdateResult.Success)
            {
                UpdatePanel.ClearRunningUpdate();
                resultParam = DiagnosisPanel.Params.FirmwareRestoreFinished;
            }
            else
            {
                resultParam = DiagnosisPanel.Params.FirmwareRestoreFailed;
            }
        }

        private void writeWorker_Completed(object sender, WorkerEventArgs e)
        {
            StopProgress();

            if (WizardControl.Contains(typeof(DiagnosisPanel).FullName))
            {
                WizardControl.BackTo(typeof(DiagnosisPanel).FullName, resultParam);
                return;
            }

            if (resultParam == DiagnosisPanel.Params.FirmwareRestoreFinished)
            {
                ShowResult(string.Format(GetLocalText("Msg2"), FirmwareBrokenUnit.Name), false);
            }
            else if (resultParam == DiagnosisPanel.Params.FirmwareNotBroken)
            {
                ShowResult(GetLocalText("Msg3"), false);
            }
            else
            {
                ShowResult(string.Format(GetLocalText("Msg4"), FirmwareBrokenUnit.Name), true);
            }
        }
    }
}
