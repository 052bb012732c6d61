using System;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.FirmwareWriting
{
    /// <summary>
    /// 書き込み中のファームウェア情報。書き込みの間だけアプリケーション設定に保存し、
    /// 書き込みが途中で終わった(アプリケーションが終了した)ことを次の起動や接続で知らせる。
    /// </summary>
    [Serializable]
    public class FirmwareWorkingSaveData
    {
        /// <summary>
        /// 書き込み中のユニットの型式
        /// </summary>
        public string ModelNo { get; set; }

        /// <summary>
        /// 書き込みの開始を設定に保存する。書き込み中の自転車タイプも保存し、次の起動ではそれで始める。
        /// </summary>
        public static void SaveRunning(UnitSpec spec)
        {
            var operation = ApplicationSettingsDataOperation.GetInstance();
            operation.Data.IsRunningFirmwareUpdateDetected = true;
            operation.Data.FwUpdateComponentType = ApplicationCommons.CurrentBikeType.BikeType;
            operation.Data.SetTerminatedFirmwareUpdateInfo(new FirmwareWorkingSaveData { ModelNo = spec.ModelNo });
            operation.Save();
        }

        /// <summary>
        /// 書き込みを終えたことを設定に保存する。
        /// </summary>
        public static void ClearRunning()
        {
            var operation = ApplicationSettingsDataOperation.GetInstance();
            operation.Data.IsRunningFirmwareUpdateDetected = false;
            operation.Data.SetTerminatedFirmwareUpdateInfo(null);
            operation.Save();
        }
    }
}
