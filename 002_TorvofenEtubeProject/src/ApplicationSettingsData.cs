using System;
using Torvofen.EtubeDataLinks;
using static Torvofen.EtubeData.Constants;
using Torvofen.EtubeProject.WizardView.FirmwareWriting;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// アプリケーション設定。ApplicationSettingsDataOperationがファイルに保存し、起動時に読み込む。
    /// </summary>
    [Serializable]
    public class ApplicationSettingsData
    {
        public ApplicationSettingsData()
        {
            Language = Languages.English;
            ProxySettings = new ProxyServerData();
            ExitConfirmationFlg = true;
        }

        /// <summary>
        /// 表示言語。TextKeyId(65534)とMaximumWidth(65535)は言語ではなく、開発用のテキストテーブルを選ぶ。
        /// </summary>
        public Languages Language { get; set; }

        /// <summary>
        /// プロキシサーバー設定
        /// </summary>
        public ProxyServerData ProxySettings { get; set; }

        /// <summary>
        /// 終了時に確認するかどうか
        /// </summary>
        public bool ExitConfirmationFlg { get; set; }

        /// <summary>
        /// エラーログをサーバーに送信するかどうか
        /// </summary>
        public bool SendingData { get; set; }

        /// <summary>
        /// ユニットの時刻を自動で設定するかどうか
        /// </summary>
        public bool IsAutoSetTimer { get; set; }

        /// <summary>
        /// ファームウェア更新中に終了したかどうか(更新の開始で立て、終了で降ろす)
        /// </summary>
        public bool IsRunningFirmwareUpdateDetected { get; set; }

        /// <summary>
        /// 更新中だったファームウェアの自転車の種別(次の起動でその自転車タイプで始める)
        /// </summary>
        public BikeType FwUpdateComponentType { get; set; }

        /// <summary>
        /// 更新中だったファームウェアの情報(更新の開始で保存し、終了で消す)
        /// </summary>
        public FirmwareWorkingSaveData FwUpdateInfo { get; set; }

        /// <summary>
        /// ファームウェア更新中に終了していれば、更新中だったファームウェアの情報。なければnull。
        /// </summary>
        public FirmwareWorkingSaveData GetTerminatedFirmwareUpdateInfo()
        {
            return IsRunningFirmwareUpdateDetected ? FwUpdateInfo : null;
        }

        /// <summary>
        /// 接続台数の自動通知をしないかどうか
        /// </summary>
        public bool ConnectionCheckAutoNotificationDisableFlag { get; set; }
    }
}
