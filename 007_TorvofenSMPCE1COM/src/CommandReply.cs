namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// コマンド送受信の結果を表現するクラス
    /// </summary>
    public class CommandReply
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="result">通信結果</param>
        /// <param name="receiveData">受信データ部(応答なしの場合はnull)</param>
        public CommandReply(CommunicationResult result, byte[] receiveData)
        {
            this.Result = result;
            this.ReceiveData = receiveData;
        }

        /// <summary>取得 or 設定する、通信結果</summary>
        public CommunicationResult Result { get; set; }

        /// <summary>取得する、受信データ部</summary>
        public byte[] ReceiveData { get; private set; }
    }
}
