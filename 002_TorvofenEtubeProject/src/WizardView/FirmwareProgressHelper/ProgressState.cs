using Torvofen.EtubeProject.ServiceSupport;

namespace Torvofen.EtubeProject.WizardView.FirmwareProgressHelper
{
    /// <summary>
    /// States of a firmware send. Values are implicit: NotStarted is 0 and the default, Error is 4
    /// and Completed is 5. Every special-sequence state from BootPatchWrite onward is numbered
    /// above Completed. Inserting or reordering members therefore renumbers the later states. Any
    /// code that stores these values or compares them by number, rather than by name, would then
    /// read them differently.
    /// </summary>
    public enum ProgressState
    {
        /// <summary>
        /// 開始前
        /// </summary>
        NotStarted,
        /// <summary>
        /// 送信ファームウェア種類通知
        /// </summary>
        UpdateStart,
        /// <summary>
        /// ファームウェア送信中
        /// </summary>
        SendData,
        /// <summary>
        /// 特殊シーケンスファームウェア送信中
        /// </summary>
        SendDataRetry,
        /// <summary>
        /// エラー停止中
        /// </summary>
        Error,
        /// <summary>
        /// 送信完了
        /// </summary>
        Completed,
        /// <summary>
        /// 特殊シーケンス BootPatch書き込み中
        /// </summary>
        BootPatchWrite,
        /// <summary>
        /// 特殊シーケンス Nrf書き込み中
        /// </summary>
        NrfWrite,
        /// <summary>
        /// 特殊シーケンス Renesas事前処理書き込み中
        /// </summary>
        RenesasBeforeWrite,
        /// <summary>
        /// 特殊シーケンス Renesas書き込み中
        /// </summary>
        RenesasWrite,
        /// <summary>
        /// 特殊シーケンス Renesas事後処理書き込み中
        /// </summary>
        RenesasAfterWrite,
        /// <summary>
        /// 特殊シーケンス DCAS書き込み中
        /// </summary>
        DCASWrite,
        /// <summary>
        /// 特殊シーケンス DCAS再書き込み中
        /// </summary>
        DCASWrite2,
        /// <summary>
        /// 特殊シーケンス PnPリトライ中
        /// </summary>
        PnPRetry,
        /// <summary>
        /// 特殊シーケンス PnPリトライ送信中
        /// </summary>
        PnPRetrySend,
        /// <summary>
        /// 特殊シーケンス PnPリトライスロット番号取得中
        /// </summary>
        PnPRetryGetSlotNo,
        /// <summary>
        /// 特殊シーケンス PnPリトライ品番取得中
        /// </summary>
        PnPRetryGetModelNo,
        /// <summary>
        /// 特殊シーケンス SleepAfterUpdate中
        /// </summary>
        SleepAfterUpdate
    }
}
