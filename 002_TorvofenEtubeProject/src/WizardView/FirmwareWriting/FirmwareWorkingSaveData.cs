using System;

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
    }
}
