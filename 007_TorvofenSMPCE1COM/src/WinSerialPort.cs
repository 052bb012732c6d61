using System;
using System.IO.Ports;

namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// Wraps System.IO.Ports.SerialPort behind IDataLinksPort. The parameterless constructor leaves
    /// the port null, so every member except the event throws until the string constructor is used.
    /// </summary>
    public class WinSerialPort : IDataLinksPort
    {
        /// <summary>
        /// シリアルポートを提供します
        /// </summary>
        SerialPort serialPort;
        /// <summary>
        /// シリアルポートからデータを受信
        /// </summary>
        public event EventHandler DataReceived;

        /// <summary>
        /// 無引数コンストラクタ アクセス用
        /// </summary>
        public WinSerialPort() { }
        /// <summary>
        /// 引数ありコンストラクタ
        /// </summary>
        /// <param name="portName"></param>
        public WinSerialPort(string portName)
        {
            // SerialPortを初期化
            serialPort = new SerialPort(portName);
        }

        /// <summary>
        /// シリアルポートのパラメータを初期化
        /// </summary>
        public void SetParam()
        {
            // ストップビットを1に設定する。
            serialPort.StopBits = StopBits.One;
            // パリティを無しに設定する
            serialPort.Parity = Parity.None;
            // データビットを８に設定する
            serialPort.DataBits = 8;
            //ボーレートを38400に設定する
            serialPort.BaudRate = 38400; // Depends on Communication module.
            //書き込みタイムアウトを500msに設定する
            serialPort.WriteTimeout = 500;  // ms
        }
        /// <summary>
        /// シリアルポートが開いているかを返す
        /// </summary>
        public bool IsOpen { get { return serialPort.IsOpen; } }
        /// <summary>
        /// シリアルポート名を返す
        /// </summary>
        public string PortName { get { return serialPort.PortName; } }
        /// <summary>
        /// 受信バッファ内のバイト数を返す
        /// </summary>
        public int BytesToRead { get { return serialPort.BytesToRead; } }
        /// <summary>
        /// シリアルポートを開く
        /// </summary>
        /// <param name="connectParam">使わない</param>
        public void Open(object connectParam)
        {
            // Open throws if the port is missing, busy or already open; the handler is attached
            // only after a successful open.
            serialPort.Open();
            // データ受信処理を追加
            serialPort.DataReceived += new SerialDataReceivedEventHandler(dataReceivedHandler);
        }
        /// <summary>
        /// シリアルポートを閉じる
        /// </summary>
        public void Close()
        {
            // The handler is detached after closing, so no new DataReceived is forwarded once
            // Close returns, but a callback already running on the port thread may still finish.
            serialPort.Close();
            // データ受信処理を削除
            serialPort.DataReceived -= new SerialDataReceivedEventHandler(dataReceivedHandler);
        }
        /// <summary>
        /// Dispose does not detach the receive handler; call Close first so subscribers stop
        /// getting events.
        /// </summary>
        public void Dispose()
        {
            serialPort.Dispose();
        }
        /// <summary>
        /// シリアルポートにデータを書き込む
        /// </summary>
        /// <param name="buf">書き込むBYTE列</param>
        /// <param name="offset">オフセット</param>
        /// <param name="count">書き込むバイト数</param>
        public void Write(byte[] buf, int offset, int count)
        {
            // シリアルポートにデータ(バイト配列)の書き込み
            serialPort.Write(buf, offset, count);
        }
        /// <summary>
        /// シリアルポートからデータを読み込む
        /// </summary>
        /// <param name="buf">読み込み先のBYTE列</param>
        /// <param name="offset">オフセット</param>
        /// <param name="count">読み込むバイト数</param>
        /// <returns>読み込んだバイト数</returns>
        public int Read(byte[] buf, int offset, int count)
        {
            // Blocks until at least one byte arrives, then may return fewer than count bytes;
            // callers must loop to gather a full frame. ReadTimeout is never set, so with no data
            // the wait is unbounded.
            return serialPort.Read(buf, offset, count);
        }
        /// <summary>
        /// データを受信したときのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            // イベントにつなげるデリゲートをイベント発生可能時、イベントを発生する
            if (DataReceived != null)
            {
                // イベント発生
                DataReceived(sender, e);
            }
        }
    }
}
