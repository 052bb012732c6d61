/*
 * Holds the parameters for one command exchange: the control byte and payload to send, the control
 * byte expected back, whether to wait for a reply, the timeout, the retry count and optional
 * delegates that format or check packet data. The constructor fills in defaults: wait for a reply,
 * 3000 ms, 2 retries, no window message. Each Set method changes one value and returns the same
 * instance, so calls chain, as in new CommandSetting(0x06,
 * data).SetTimeout(t).SetMaxRetryCount(0). Assigning ControlInfo recomputes ResponseControlInfo,
 * so any override of the expected reply byte must come after the last ControlInfo assignment. The
 * object does no I/O itself; DataLinksPce hands it to SendReceive.
 */
using System;

namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// コマンド送信の設定を表現するクラス
    /// </summary>
    public class CommandSetting
    {
        /// <summary>
        /// Backing field for ControlInfo, which needs a custom setter so the expected reply byte is
        /// derived each time this changes.
        /// </summary>
        private byte controlInfo = 0;
        private byte[] sendData = null;

        /// <summary>
        /// コンストラクタ(初期化)
        /// </summary>
        public CommandSetting() : this(0, null) { }

        /// <summary>
        /// コンストラクタ(初期化)
        /// </summary>
        /// <param name="controlInfo">制御情報</param>
        /// <param name="sendData">送信データ配列</param>
        public CommandSetting(byte controlInfo, byte[] sendData)
        {
            // Goes through the property rather than the field, so ResponseControlInfo starts as
            // controlInfo OR 0x20 without a separate call.
            this.ControlInfo = controlInfo;
            this.SendData = sendData;

            // 既定の値の設定
            this.NeedReplyWaiting = true;
            // The timeout is in milliseconds, and the retry count is a number of resends after the
            // first attempt.
            this.TimeoutMillis = 3000;
            this.MaxRetryCount = 2;
            this.IsPostWindowMessageOnDeviceCommunicationError = false;
        }

        /// <summary>取得 or 設定する、制御情報情報</summary>
        public byte ControlInfo
        {
            get { return controlInfo; }
            set
            {
                // 受信用制御情報の生成
                controlInfo = value;
                // Sets bit 0x20 to get the reply byte, e.g. 0x1A gives 0x3A and 0x03 gives 0x23; a
                // value that already has that bit is unchanged.
                this.ResponseControlInfo = (byte)(controlInfo | 0x20);
            }
        }

        /// <summary>
        /// 取得 or 設定する、送信データ
        /// </summary>
        public byte[] SendData
        {
            get { return sendData; }
            // The array reference is stored as given, not copied, so later changes to the caller's
            // array show through SendData; null means no payload.
            set { sendData = value; }
        }
        
        /// <summary>送信に応答が必要なコマンドか否かを取得する</summary>
        public bool NeedReplyWaiting { get; private set; }

        /// <summary>取得 or 設定する、受信に必要とされる制御情報情報(0x20以外は必須)</summary>
        public byte ResponseControlInfo { get; private set; }

        /// <summary>送信コマンド送信後のタイムアウト時間(ミリ秒)を取得する</summary>
        public int TimeoutMillis { get; private set; }

        /// <summary>最大リトライ送信回数を取得する</summary>
        public int MaxRetryCount { get; private set; }

        /// <summary>コマンド名を取得する</summary>
        public string CommandName { get; private set; }

        /// <summary>送信パケットのデータを、利用者が見てわかりやすい文字列にして返す Func を取得する</summary>
        public Func<byte[], string[]> SendDataParamReader { get; private set; }

        /// <summary>正常受信パケットのデータを、利用者が見てわかりやすい文字列にして返す Func を取得する</summary>
        public Func<byte[], string[]> NormalResponseParamReader { get; private set; }

        /// <summary>受信パケットの正常性を検査する Func を取得する</summary>
        public Func<byte, byte[], bool> ReplyDataChecker { get; private set; }

        /// <summary>通信不良発生時にWindowsメッセージを発行するかどうかを取得する</summary>
        public bool IsPostWindowMessageOnDeviceCommunicationError { get; private set; }

        /// <summary>
        /// Like the other Set methods, assigns one value and returns this instance so settings can
        /// be chained onto the constructor.
        /// </summary>
        public CommandSetting SetCommandName(string commandName)
        {
            this.CommandName = commandName; return this;
        }

        /// <summary>
        /// 受信に必要とされる制御情報情報(0x20以外は必須)を設定する。
        /// </summary>
        /// <param name="controlInfo">制御情報</param>
        /// <returns>自分自身</returns>
        public CommandSetting SetResponseControlInfo(byte controlInfo)
        {
            // Replaces the derived reply byte; assigning ControlInfo afterwards overwrites this
            // value with ControlInfo OR 0x20 again.
            this.ResponseControlInfo = controlInfo; return this;
        }

        /// <summary>
        /// 受信に必要とされる制御情報情報に"任意"を設定する。
        /// </summary>
        /// <returns>自分自身</returns>
        public CommandSetting AllowAnyResponseControlInfo()
        {
            // Stores 0, which the summary defines as "any"; a later ControlInfo assignment
            // restores the derived byte.
            this.ResponseControlInfo = 0; return this;
        }

        /// <summary>
        /// 送信に応答が必要なコマンドかどうかを設定する
        /// </summary>
        /// <param name="needReplyWaiting">応答が必要かどうか</param>
        /// <returns>自分自身</returns>
        public CommandSetting SetNeedReplyWaiting(bool needReplyWaiting)
        {
            this.NeedReplyWaiting = needReplyWaiting; return this;
        }

        /// <summary>
        /// コマンド送信後のタイムアウト時間(ミリ秒)を設定する
        /// </summary>
        /// <param name="timeoutMillis">コマンド送信後のタイムアウト時間(ミリ秒)</param>
        /// <returns>自分自身</returns>
        public CommandSetting SetTimeout(int timeoutMillis)
        {
            this.TimeoutMillis = timeoutMillis; return this;
        }

        /// <summary>
        /// リトライ回数を設定する
        /// </summary>
        /// <param name="maxRetryCount">リトライ回数</param>
        /// <returns>自分自身</returns>
        public CommandSetting SetMaxRetryCount(int maxRetryCount)
        {
            this.MaxRetryCount = maxRetryCount; return this;
        }

        /// <summary>
        /// 送信パケットのデータを、利用者が見てわかりやすい文字列にして返す Func を設定する
        /// </summary>
        /// <param name="paramReader">送信パケットのデータを、利用者が見てわかりやすい文字列にして返す Func</param>
        /// <returns>自分自身</returns>
        public CommandSetting SetSendDataParamReader(Func<byte[], string[]> paramReader)
        {
            this.SendDataParamReader = paramReader; return this;
        }

        /// <summary>
        /// 正常受信パケットのデータを、利用者が見てわかりやすい文字列にして返す Func を設定する
        /// </summary>
        /// <param name="paramReader">正常受信パケットのデータを、利用者が見てわかりやすい文字列にして返す Func</param>
        /// <returns>自分自身</returns>
        public CommandSetting SetNormalResponseParamReader(Func<byte[], string[]> paramReader)
        {
            this.NormalResponseParamReader = paramReader; return this;
        }

        /// <summary>
        /// 受信パケットの正常性を検査する Func を設定する
        /// </summary>
        /// <param name="checker">受信パケットの正常性を検査する Func</param>
        /// <returns>自分自身</returns>
        public CommandSetting SetReplyDataChecker(Func<byte, byte[], bool> checker)
        {
            this.ReplyDataChecker = checker; return this;
        }

        /// <summary>
        /// 通信不良発生時にWindowsメッセージを発行するかどうかを設定する
        /// </summary>
        /// <returns>自分自身</returns>
        public CommandSetting SetIsSendWindowMessageOnDeviceCommunicationError(bool isPost)
        {
            // The method name says Send while the property it sets says Post; both refer to the
            // same flag.
            this.IsPostWindowMessageOnDeviceCommunicationError = isPost; return this;
        }

    }
}
