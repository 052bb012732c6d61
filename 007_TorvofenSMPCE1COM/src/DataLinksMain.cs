using System;
using System.Collections.Generic;
using System.Threading;
using Commons;
using Torvofen.EtubeData;

namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// PCインタフェースデバイスとの通信の中心となるクラス。
    /// ポートを1つ持ち、パケットをフレームにして送信し、受信したフレームを解析して要求と照合する。
    /// </summary>
    public class DataLinksMain
    {
        /// <summary>
        /// ExpectedReceiveCtrlInfo に一致する応答(または壊れたフレーム)を受信したときにセットされる
        /// </summary>
        public static readonly ManualResetEvent ReceiveCompletedEvent = new ManualResetEvent(false);

        /// <summary>
        /// LED応答(0x38/0x39)を受信したときにセットされる
        /// </summary>
        public static readonly ManualResetEvent LedReceiveCompletedEvent = new ManualResetEvent(false);

        /// <summary>
        /// フレームを受信した(ポートのスレッドで発生する)
        /// </summary>
        public event EventHandler<AbsSerialDataReceivedEventArgs> ReceivedData;

        private IDataLinksPort port;
        private readonly List<byte> receiveBuffer = new List<byte>();
        private readonly object writeLock = new object();
        private readonly object exchangeLock = new object();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataLinksMain()
        {
            this.PortFactory = portName => new WinSerialPort(portName);
            this.ReceiveWaitTime = -1;
            this.InstancePce = new DataLinksPce(this);
            this.InstanceFirmware = new DataLinksFirmware(this);
        }

        #region Property
        /// <summary>ポート名から通信ポートを生成する Func(既定は WinSerialPort)</summary>
        public Func<string, IDataLinksPort> PortFactory { get; set; }

        /// <summary>PCE制御</summary>
        public DataLinksPce InstancePce { get; private set; }

        /// <summary>ブートローダ制御</summary>
        public DataLinksFirmware InstanceFirmware { get; private set; }

        /// <summary>PCインタフェースデバイスと通信可能な状態か</summary>
        public bool IsConnected { get; set; }

        /// <summary>PCアプリのスロット番号</summary>
        public byte PCAppliSlotNo { get; set; }

        /// <summary>プロトコルモード</summary>
        public byte ProtocolMode { get; set; }

        /// <summary>マスター/スレーブ区分</summary>
        public byte MasterSlaveDiv { get; set; }

        /// <summary>ReceiveCompletedEvent で待つ応答の制御情報(0は任意)</summary>
        public byte ExpectedReceiveCtrlInfo { get; set; }

        /// <summary>書き込むファームウェア全体のチェックサム</summary>
        public byte AllCheckSum { get; set; }

        /// <summary>応答待ち時間(ミリ秒)。0以下は各コマンドの既定値</summary>
        public int ReceiveWaitTime { get; set; }

        /// <summary>ReceiveCompletedEvent をセットした受信データ</summary>
        public AbsSerialDataReceivedEventArgs Args { get; private set; }

        /// <summary>LedReceiveCompletedEvent をセットした受信データ</summary>
        public AbsSerialDataReceivedEventArgs LedRepryCommandData { get; private set; }

        /// <summary>送信フレームのログ(フレーム, 呼び出し元のスタックインデックス)</summary>
        public Action<byte[], int> SendDataLog { get; set; }

        /// <summary>受信フレームのログ(フレーム, 呼び出し元のスタックインデックス)</summary>
        public Action<byte[], int> ReceivedDataLog { get; set; }

        /// <summary>リトライのログ(リトライ回数, 最大リトライ回数)</summary>
        public Action<int, int> RetryLog { get; set; }

        /// <summary>アプリケーションログ</summary>
        public Action<string> ApplicationLog { get; set; }

        /// <summary>ファームウェア更新の進捗通知</summary>
        public Action<int, int, int> UpdateProgress { get; set; }
        #endregion

        #region Port
        /// <summary>
        /// 通信ポートを開く
        /// </summary>
        /// <param name="portName">ポート名</param>
        public void Open(string portName)
        {
            openPort(this.PortFactory(portName));
        }

        /// <summary>
        /// 前回開いたポートを開き直す
        /// </summary>
        public void ReOpen()
        {
            openPort(this.port);
        }

        /// <summary>
        /// 通信ポートを閉じる
        /// </summary>
        public void Close()
        {
            this.IsConnected = false;
            if (this.port != null)
            {
                this.port.DataReceived -= this.port_DataReceived;
                if (this.port.IsOpen)
                {
                    this.port.Close();
                }
            }
        }

        /// <summary>
        /// 通信ポートが開いているか
        /// </summary>
        public bool GetPortState()
        {
            return this.port != null && this.port.IsOpen;
        }

        /// <summary>
        /// ポートを開く唯一の場所
        /// </summary>
        private void openPort(IDataLinksPort newPort)
        {
            Close();
            lock (this.receiveBuffer)
            {
                this.receiveBuffer.Clear();
            }
            this.port = newPort;
            this.port.SetParam();
            this.port.Open(null);
            this.port.DataReceived += this.port_DataReceived;
        }
        #endregion

        #region Send
        /// <summary>
        /// コマンドを送信し、応答を待つ(設定によりリトライする)
        /// </summary>
        /// <param name="setting">コマンド送信の設定</param>
        /// <returns>通信結果と受信データ</returns>
        public CommandReply SendReceive(CommandSetting setting)
        {
            byte[] data = setting.SendData;
            int length = data == null ? 0 : data.Length;
            if (!GetPortState())
            {
                return new CommandReply(CommunicationResult.Disconnected, null);
            }
            if (!setting.NeedReplyWaiting)
            {
                return new CommandReply(WriteData(setting.ControlInfo, data, length, 2) ? CommunicationResult.Success : CommunicationResult.SendError, null);
            }

            CommunicationResult result = CommunicationResult.ReceiveTimeout;
            lock (this.exchangeLock)
            {
                for (int retryCount = 0; retryCount == 0 || retryCount <= setting.MaxRetryCount; retryCount++)
                {
                    if (0 < retryCount && this.RetryLog != null)
                    {
                        this.RetryLog(retryCount, setting.MaxRetryCount);
                    }
                    this.ExpectedReceiveCtrlInfo = setting.ResponseControlInfo;
                    ReceiveCompletedEvent.Reset();
                    if (!WriteData(setting.ControlInfo, data, length, 2))
                    {
                        return new CommandReply(CommunicationResult.SendError, null);
                    }
                    if (!ReceiveCompletedEvent.WaitOne(setting.TimeoutMillis, false))
                    {
                        result = CommunicationResult.ReceiveTimeout;
                        continue;
                    }
                    AbsSerialDataReceivedEventArgs args = this.Args;
                    if (args.Result != SerialDataReceivedResult.Success
                        || (setting.ReplyDataChecker != null && !setting.ReplyDataChecker(args.ControlInfo, args.ReceiveData)))
                    {
                        result = CommunicationResult.InvalidDataReceived;
                        continue;
                    }
                    return new CommandReply(CommunicationResult.Success, args.ReceiveData);
                }
            }

            // 応答がない場合、デバイスとの接続を確認して切断ならウィンドウメッセージで通知する
            if (result == CommunicationResult.ReceiveTimeout && setting.IsPostWindowMessageOnDeviceCommunicationError
                && !this.InstancePce.CheckPcInterfaceDeviceLink())
            {
                WindowsUtils.PostWindowMessage(Constants.WindowMessages.WM_PCINTERFACEDEVICE_COMMUNICATION_ERROR, IntPtr.Zero, IntPtr.Zero);
                result = CommunicationResult.Disconnected;
            }
            return new CommandReply(result, null);
        }

        /// <summary>
        /// フレームを送信する(応答は待たない)
        /// </summary>
        /// <param name="controlInfo">制御情報</param>
        /// <param name="data">データ</param>
        /// <param name="stackIndex">送信ログに出す呼び出し元のスタックインデックス</param>
        /// <returns>送信できたか</returns>
        public bool WriteData(byte controlInfo, byte[] data, int stackIndex)
        {
            return WriteData(controlInfo, data, data == null ? 0 : data.Length, stackIndex + 1);
        }

        /// <summary>
        /// フレームを送信する(応答は待たない)
        /// </summary>
        /// <param name="controlInfo">制御情報</param>
        /// <param name="data">データ</param>
        /// <param name="length">データ長</param>
        /// <param name="stackIndex">送信ログに出す呼び出し元のスタックインデックス</param>
        /// <returns>送信できたか</returns>
        public bool WriteData(byte controlInfo, byte[] data, int length, int stackIndex)
        {
            byte[] frame = DataLinksFrame.Encode(controlInfo, data, length);
            lock (this.writeLock)
            {
                if (!GetPortState())
                {
                    return false;
                }
                if (this.SendDataLog != null)
                {
                    this.SendDataLog(frame, stackIndex + 2);
                }
                try
                {
                    this.port.Write(frame, 0, frame.Length);
                }
                catch (Exception ex) when (ex is TimeoutException || ex is InvalidOperationException || ex is System.IO.IOException)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// DCAS RAWパケット(ユニットコマンド)を指定スロットへ送信する
        /// </summary>
        /// <param name="packet">パケット(群ID、コマンドID、パラメータ)</param>
        /// <param name="slotNo">スロット番号</param>
        public void SendDCASRawPacketCommand(byte[] packet, byte slotNo)
        {
            byte[] data = new byte[packet.Length + 1];
            data[0] = slotNo;
            packet.CopyTo(data, 1);
            WriteData(0x48, data, data.Length, 1);
        }
        #endregion

        #region Receive
        private void port_DataReceived(object sender, EventArgs e)
        {
            IDataLinksPort p = this.port;
            List<AbsSerialDataReceivedEventArgs> frames = new List<AbsSerialDataReceivedEventArgs>();
            lock (this.receiveBuffer)
            {
                if (p == null || !p.IsOpen)
                {
                    return;
                }
                int count = p.BytesToRead;
                if (0 < count)
                {
                    byte[] buf = new byte[count];
                    int read = p.Read(buf, 0, count);
                    for (int i = 0; i < read; i++)
                    {
                        this.receiveBuffer.Add(buf[i]);
                    }
                }

                byte[] bytes = this.receiveBuffer.ToArray();
                int offset = 0;
                int consumed;
                while (offset < bytes.Length)
                {
                    AbsSerialDataReceivedEventArgs args = DataLinksFrame.Decode(bytes, offset, bytes.Length - offset, out consumed);
                    if (consumed == 0)
                    {
                        break;
                    }
                    if (this.ReceivedDataLog != null)
                    {
                        byte[] frame = new byte[consumed];
                        Array.Copy(bytes, offset, frame, 0, consumed);
                        this.ReceivedDataLog(frame, 2);
                    }
                    offset += consumed;
                    frames.Add(args);
                }
                this.receiveBuffer.RemoveRange(0, offset);
            }

            foreach (AbsSerialDataReceivedEventArgs args in frames)
            {
                dispatch(args);
            }
        }

        /// <summary>
        /// 受信したフレームを待っている側へ渡し、ReceivedData を発生させる
        /// </summary>
        private void dispatch(AbsSerialDataReceivedEventArgs args)
        {
            if (args.Result == SerialDataReceivedResult.Success && (args.ControlInfo == 0x38 || args.ControlInfo == 0x39))
            {
                this.LedRepryCommandData = args;
                LedReceiveCompletedEvent.Set();
            }
            else if (args.Result == SerialDataReceivedResult.CheckSumError
                || (args.Result == SerialDataReceivedResult.Success
                    && (this.ExpectedReceiveCtrlInfo == 0 || args.ControlInfo == this.ExpectedReceiveCtrlInfo)))
            {
                // 壊れたフレームも待っている側へ渡し、リトライさせる
                this.Args = args;
                ReceiveCompletedEvent.Set();
            }

            EventHandler<AbsSerialDataReceivedEventArgs> handler = this.ReceivedData;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        #endregion

        /// <summary>
        /// ファームウェアにユーザー情報(InformationSector)を付加する
        /// </summary>
        /// <param name="userInfo">ユーザー情報</param>
        /// <param name="firmware">ファームウェア</param>
        /// <returns>ユーザー情報を付加したファームウェア。ファームウェアが空の場合はnull</returns>
        public byte[] SetUserInfo(byte[] userInfo, byte[] firmware)
        {
            if (firmware == null || firmware.Length == 0)
            {
                return null;
            }
            byte[] result = new byte[firmware.Length + userInfo.Length];
            firmware.CopyTo(result, 0);
            userInfo.CopyTo(result, firmware.Length);
            return result;
        }
    }
}
