namespace Torvofen.SMPCE1COM {
    /// <summary>
    /// Abstracts the port so the transport can be replaced. The expected order is SetParam, then
    /// Open, then Read or Write, then Close, then Dispose.
    /// </summary>
    public interface IDataLinksPort {
		/// <summary>
		/// Must be called before Open so that framing and baud rate take effect.
		/// </summary>
		void SetParam();
		/// <summary>
		/// 通信ポートを開く動作
		/// </summary>
		/// <param name="connectParam">パラメータオブジェクト</param>
		void Open(object connectParam);
		/// <summary>
		/// DataReceived is raised on the port's own thread, not the UI thread; Windows Forms
		/// handlers must marshal before touching controls.
		/// </summary>
		void Close();
		void Write(byte[] buffer, int offset, int count);
		/// <summary>
		/// データを読み込む
		/// </summary>
		/// <param name="buf">バッファ</param>
		/// <param name="count">要求するデータ数</param>
		/// <returns>読み込んだバイト数</returns>
		int Read(byte[] buf, int offset, int count);
		/// <summary>
		/// インスタンス破棄
		/// </summary>
		void Dispose();
		/// <summary>
		/// ホストからデータが送信された
		/// </summary>
		event System.EventHandler DataReceived;
		/// <summary>
		/// 通信ポートが開いているか
		/// </summary>
		bool IsOpen { get; }
		/// <summary>
		/// 読み込んでいないバイト数
		/// </summary>
		int BytesToRead { get; }
		/// <summary>
		/// ポート名
		/// </summary>
		string PortName { get; }
	}
}
