using System;

namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// Frames packets on the link to the PC interface device, in both directions:
    /// Start(0xAA), ControlInfo, Length, Data[Length], CheckSum, where CheckSum is the low byte of
    /// the sum of ControlInfo, Length and the data bytes. The device side uses the same code.
    /// </summary>
    public static class DataLinksFrame
    {
        /// <summary>フレーム先頭を示すバイト</summary>
        public const byte Start = 0xAA;

        /// <summary>データ部以外のバイト数(先頭、制御情報、データ長、チェックサム)</summary>
        public const int Overhead = 4;

        /// <summary>
        /// 制御情報とデータからフレームを作成する
        /// </summary>
        /// <param name="controlInfo">制御情報</param>
        /// <param name="data">データ(nullはデータなし)</param>
        /// <param name="length">データ長(255以下)</param>
        /// <returns>送信フレーム</returns>
        public static byte[] Encode(byte controlInfo, byte[] data, int length)
        {
            byte[] frame = new byte[length + Overhead];
            frame[0] = Start;
            frame[1] = controlInfo;
            frame[2] = (byte)length;
            if (0 < length)
            {
                Array.Copy(data, 0, frame, 3, length);
            }
            frame[frame.Length - 1] = CheckSum(frame, 1, length + 2);
            return frame;
        }

        /// <summary>
        /// 受信バッファの先頭から1フレームを取り出す。
        /// Insufficient: フレームの途中までしかない(consumedは0、続きを待つ)
        /// NotCommandData: 先頭がフレーム先頭でない(次のフレーム先頭までを捨てる)
        /// CheckSumError: チェックサム不一致(そのフレームを捨てる)
        /// </summary>
        /// <param name="buffer">受信バッファ</param>
        /// <param name="offset">先頭位置</param>
        /// <param name="count">バッファ内のバイト数</param>
        /// <param name="consumed">取り出したバイト数</param>
        /// <returns>解析結果と受信データ</returns>
        public static AbsSerialDataReceivedEventArgs Decode(byte[] buffer, int offset, int count, out int consumed)
        {
            consumed = 0;
            if (0 < count && buffer[offset] != Start)
            {
                // 次のフレーム先頭までをフレーム外のデータとして捨てる
                while (consumed < count && buffer[offset + consumed] != Start)
                {
                    consumed++;
                }
                byte[] skipped = new byte[consumed];
                Array.Copy(buffer, offset, skipped, 0, consumed);
                return new AbsSerialDataReceivedEventArgs(SerialDataReceivedResult.NotCommandData, 0, skipped);
            }
            if (count < Overhead || count < buffer[offset + 2] + Overhead)
            {
                return new AbsSerialDataReceivedEventArgs(SerialDataReceivedResult.Insufficient, 0, new byte[0]);
            }

            int length = buffer[offset + 2];
            byte[] data = new byte[length];
            Array.Copy(buffer, offset + 3, data, 0, length);
            consumed = length + Overhead;
            SerialDataReceivedResult result = CheckSum(buffer, offset + 1, length + 2) == buffer[offset + length + 3]
                ? SerialDataReceivedResult.Success : SerialDataReceivedResult.CheckSumError;
            return new AbsSerialDataReceivedEventArgs(result, buffer[offset + 1], data);
        }

        private static byte CheckSum(byte[] buffer, int offset, int count)
        {
            byte sum = 0;
            for (int i = offset; i < offset + count; i++)
            {
                sum += buffer[i];
            }
            return sum;
        }
    }
}
