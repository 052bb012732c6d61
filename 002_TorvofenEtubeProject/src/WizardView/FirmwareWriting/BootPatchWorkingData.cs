/*
 * Carries one target's boot-patch write state: the server-update flag, the target's unit spec and
 * its current status.
 */
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.FirmwareWriting
{
    public class BootPatchWorkingData
    {
        /// <summary>
        /// サーバ更新要求か
        /// </summary>
        public bool IsBootPatchUpdate { set; get; }

        /// <summary>
        /// ターゲット情報(バージョン情報は古いため参考にしないこと)
        /// </summary>
        public UnitSpec TargetData { set; get; }

        /// <summary>
        /// ターゲットの現在の状態
        /// </summary>
        public UnitStatus Status { set; get; }

        public BootPatchWorkingData(bool isBootPatch, UnitSpec targetData)
        {
            IsBootPatchUpdate = isBootPatch;
            TargetData = targetData;
            // Each new instance starts in CompletionUpdate, whatever the flag.
            Status = UnitStatus.CompletionUpdate;
        }
    }
}
