using System;

namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// 受信した1フレーム分のデータ(制御情報、データ部、解析結果)
    /// </summary>
    public class AbsSerialDataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="result">解析結果</param>
        /// <param name="controlInfo">制御情報</param>
        /// <param name="receiveData">データ部</param>
        public AbsSerialDataReceivedEventArgs(SerialDataReceivedResult result, byte controlInfo, byte[] receiveData)
        {
            this.Result = result;
            this.ControlInfo = controlInfo;
            this.ReceiveData = receiveData;
        }

        /// <summary>制御情報</summary>
        public byte ControlInfo { get; private set; }

        /// <summary>データ部(制御情報、データ長、チェックサムを除く)。nullにはならない</summary>
        public byte[] ReceiveData { get; private set; }

        /// <summary>解析結果</summary>
        public SerialDataReceivedResult Result { get; private set; }
    }
}
