using System;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.FirmwareProgressHelper;

namespace Torvofen.EtubeProject.WizardView.FirmwareUpdate
{
    /// <summary>
    /// SM-PCE1 自身のファームウェア更新画面: 接続中のSM-PCE1のファームウェアをファームウェア
    /// ファイルの最新版と比べ、新しければ確認の上、進捗と残り時間を表示しながら書き込む。
    /// </summary>
    public class SmPce1UpdateLandingPanel : FirmwareProgressPanel
    {
        /// <summary>
        /// 書き込み作業データ
        /// </summary>
        private FirmwareWorkingData workingData;

        public SmPce1UpdateLandingPanel()
        {
            LeftButtonVisible = false;
            Load += new EventHandler(DoLoad);
        }

        /// <summary>
        /// 接続中のSM-PCE1より新しいファームウェアがファームウェアファイルにあるか
        /// (ファームウェア更新を始めるとき、先にこの画面を開く)
        /// </summary>
        public static bool IsNewerFirmwareExists
        {
            get { return UnitManager.PcInterfaceInfo.IsSmPce1 && IsNewer(UnitManager.PcInterfaceInfo.Unit, NewestFileSet()); }
        }

        private static UpdateFirmwareFileSet NewestFileSet()
        {
            return SmPce1Unit.Spec.Firmware.GetNewestUpdateFileSet(UnitManager.PcInterfaceInfo.Unit.IsPrototype);
        }

        private static bool IsNewer(Unit unit, UpdateFirmwareFileSet fileSet)
        {
            var newVersion = fileSet != null ? fileSet.Version : null;
            return newVersion != null && fileSet.Get(FirmwareFileType.DCAS) != null && (unit.Version == null || unit.Version.ToInteger() < newVersion.ToInteger());
        }

        private void DoLoad(object sender, EventArgs e)
        {
            var unit = UnitManager.PcInterfaceInfo.Unit;
            workingData = new FirmwareWorkingData
            {
                Unit = unit,
                UpdateFileSet = NewestFileSet(),
            };
            if (IsNewer(unit, workingData.UpdateFileSet))
            {
                lblMessage.Text = string.Format(GetLocalText("Msg1"), unit.Version, workingData.UpdateFileSet.Version);
                SetRightButtonText(GetCommonText("Update"), GetCommonEnglishText("Update"));
            }
            else
            {
                lblMessage.Text = GetLocalText("Msg2");
                RightButtonVisible = false;
                SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
            }
        }

        public override void RightButtonClickedHandler()
        {
            CenterButtonVisible = false;
            RightButtonVisible = false;
            lblMessage.Text = GetLocalText("Msg3");

            progress = new UnitProgressData(workingData, false);
            worker = new Worker(this, updateWorker_DoWork);
            worker.Completed += updateWorker_Completed;
            StartWriting();
        }

        private void updateWorker_DoWork(object sender, WorkerEventArgs e)
        {
            UnitManager.IsUpdating = true;
            EtubeDataLinksMain.Instance.UpdateProgress = progress.OnUpdateProgress;
            try
            {
                progress.State = ProgressState.DCASWrite;
                workingData.Result = workingData.Unit.UpdateFirmware(workingData.DcasFileSet, null);
            }
            finally
            {
                EtubeDataLinksMain.Instance.UpdateProgress = null;
                UnitManager.IsUpdating = false;
            }
            progress.State = workingData.Result == FirmwareUpdateResult.Success ? ProgressState.Completed : ProgressState.Error;
        }

        private void updateWorker_Completed(object sender, WorkerEventArgs e)
        {
            StopProgress();
            bool succeeded = workingData.Result == FirmwareUpdateResult.Success;
            ShowResult(GetLocalText(succeeded ? "Msg4" : "Msg5"), !succeeded);
        }
    }
}
