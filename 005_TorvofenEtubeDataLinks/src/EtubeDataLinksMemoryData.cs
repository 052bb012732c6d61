/*
 * Reads values from a connected unit over unit commands, all sent under group 50: memory data,
 * use-history records and failure-history records. Memory reads usually take two steps.
 * GetMemoryDataLocation asks the unit for a log number's 3-byte address and 2-byte length.
 * GetMemoryDataValue then fetches 3 bytes at a time from that address. The integer and byte-array
 * helpers reshape those bytes. Another path sends command 188 without waiting for a reply and
 * gathers the command 190 frames that follow from the command cache. History reads send the record
 * index and check that the reply echoes it before taking the data bytes that follow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Commons;
using Torvofen.SMPCE1COM;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// メモリデータ・利用履歴データ・障害履歴データの読み込み用関数集
    /// </summary>
    public static class EtubeDataLinksMemoryData
    {
        // ===================
        // メモリデータ取得
        // ===================
        /// <summary>
        /// メモリデータ(3バイト)を取得する(符号付き4バイト)
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="logNumber">ログ番号(※デバイス毎のメモリ読み込みコマンドで使用するデータ)</param>
        /// <returns>受信データのパラメータ</returns>
        public static int GetMemoryData(byte slotNo, byte logNumber)
        {
            // Two round trips: the first finds where the value for logNumber lives, the second
            // reads it. A failure at either step gives -1.
            var memoryDataLocation = GetMemoryDataLocation(slotNo, logNumber);
            return GetMemoryData(slotNo, memoryDataLocation);
        }

        /// <summary>
        /// メモリデータ(3バイト)を取得する(符号付き4バイト)
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="logNumber">ログ番号(※デバイス毎のメモリ読み込みコマンドで使用するデータ)</param>
        /// <returns>受信データのパラメータ</returns>
        public static int? GetNullableMemoryData(byte slotNo, byte logNumber)
        {
            var memoryDataLocation = GetMemoryDataLocation(slotNo, logNumber);
            // Only a failed location request gives null here. If the later value read fails, the
            // result is still -1 rather than null.
            if (memoryDataLocation.Item1.Result != CommunicationResult.Complete) { return null; }
            return GetMemoryData(slotNo, memoryDataLocation);
        }

        /// <summary>
        /// メモリデータ(3バイト)を取得する(符号付き4バイト)
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="replyAndAddressAndData">受信データのパラメータ, アドレス(3バイト), データ長(2バイト)</param>
        /// <returns>受信データのパラメータ</returns>
        private static int GetMemoryData(byte slotNo, EtubeTuple<UnitCommandReply, byte[], byte[]> replyAndAddressAndData)
        {
            // The location tuple is used only after its reply completed, because on failure its
            // address and length arrays are left all zero.
            if (replyAndAddressAndData.Item1.Result == CommunicationResult.Complete)
            {
                // メモリデータ値の取得
                var memoryAddress = replyAndAddressAndData.Item2;
                var memoryLength = replyAndAddressAndData.Item3;
                var memoryDataValue = GetMemoryDataValue(slotNo, memoryAddress, memoryLength);

                // Worked example: a reply of {0x10, 0x27, 0x00} with a stored length of 3 is
                // copied into {0x10, 0x27, 0x00, 0x00}, which gives 0x002710 = 10000. The fourth
                // byte is never written, so a successful result is always between 0 and 16777215.
                // That keeps it apart from the -1 failure value.
                if(memoryDataValue != null && memoryDataValue.Length == 3)
                {
                    // 桁数調査後データ
                    var  dataLength = BitConverter.ToUInt16(memoryLength,0);
                    // 符号付き4バイトへ整形
                    byte[] data = new byte[4];

                    // At most 3 bytes are copied, even when the unit reports a longer length. A
                    // reported length of 0 copies nothing and yields 0.
                    Array.Copy(memoryDataValue, data, dataLength <= memoryDataValue.Length ? dataLength : memoryDataValue.Length);

                    int rtnValue = BitConverter.ToInt32(data, 0);

                    return rtnValue;
                }
            }
            // -1 covers a failed location reply, a failed value read, and a value that is not
            // exactly 3 bytes long.
            return -1;
        }

        /// <summary>
        /// メモリデータ(3バイト以上可)を取得する(LSB → 0x3 →  0x2 → 0x1 → 0x0)
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="logNumber">ログ番号(※デバイス毎のメモリ読み込みコマンドで使用するデータ)</param>
        /// <returns>受信データのパラメータの文字列</returns>
        public static byte[] GetMemoryDataBytes(byte slotNo, byte logNumber)
        {
            var memoryDataLocation = GetMemoryDataLocation(slotNo, logNumber);
            UnitCommandReply receive = memoryDataLocation.Item1;

            // 受信データに不都合がある場合はエラーにして抜ける
            if(receive.Result != CommunicationResult.Complete)
            {
                // 該当しない場合はnullを返す
                return null;
            }

            // The address is kept as a number so it can advance by the chunk size between reads.
            // It becomes 3 bytes again for each request.
            var results = new List<byte>();
            
            var memoryAddress = MemoryAddressToUInt32(memoryDataLocation.Item2);
            var memoryLength = BitConverter.ToUInt16(memoryDataLocation.Item3, 0);

            // メモリ読み込みは3バイトづつなので3バイトごとに送受信
            var length = Math.Min(memoryLength, (ushort)3);
            // Example for a length of 5: the first pass reads 3 bytes at the address, the second
            // reads 2 bytes at address+3, and then the remaining length reaches 0.
            while(memoryLength > 0)
            {
                var memoryData = GetMemoryDataValue(slotNo, MemoryAddressFromUInt32(memoryAddress), BitConverter.GetBytes(length));
                // A failed chunk stops the loop. The bytes gathered so far are still returned, so
                // the array can be shorter than the reported length.
                if(memoryData == null || memoryData.Length != 3)
                {
                    break;
                }
                // メモリは LSB → 3 → 2 → 1 → 0 
                for(int i = 0; i < length; i++)
                {
                    // Each chunk is appended in reverse order. For length 3 the order is
                    // memoryData[2], [1], [0]. For a final chunk of length 2 it is [1], [0], and
                    // the unused third reply byte is skipped.
                    results.Add(memoryData[length - i - 1]);
                }

                memoryAddress += length;
                memoryLength -= length;
                length = Math.Min(memoryLength, (ushort)3);
            }

            // A reported length of 0 skips the loop and returns an empty array, not null.
            return results.ToArray();
        }

        /// <summary>
        /// アドレスをUInt32に変換する
        /// </summary> 
        /// <param name="memoryAddress">メモリアドレス</param>
        /// <returns>メモリアドレスのUInt32</returns>
        private static uint MemoryAddressToUInt32(byte[] memoryAddress)
        {
            // Treats the 3 address bytes as big-endian. {0x01, 0x02, 0x03} becomes buf {0, 1, 2,
            // 3}, then reversed {3, 2, 1, 0}, which reads as 0x00010203 on a little-endian host.
            // An input longer than 3 bytes makes Array.Copy throw.
            byte[] buf = new byte[4];
            Array.Copy(memoryAddress, 0, buf, 1, memoryAddress.Length);
            Array.Reverse(buf);
            return BitConverter.ToUInt32(buf, 0);
        }

        /// <summary>
        /// UInt32をアドレスに変換する
        /// </summary>
        /// <param name="memoryAddress">メモリアドレス(UInt32)</param>
        /// <returns>メモリアドレスのバイト配列</returns>
        private static byte[] MemoryAddressFromUInt32(uint memoryAddress)
        {
            // Inverse of MemoryAddressToUInt32. 0x00010203 gives {3, 2, 1, 0} on a little-endian
            // host, reversed to {0, 1, 2, 3}, and the last 3 bytes {1, 2, 3} are kept. Any value
            // above 0xFFFFFF loses its top byte.
            byte[] buf = BitConverter.GetBytes(memoryAddress);
            byte[] buf2 = new byte[3];
            Array.Reverse(buf);
            Array.Copy(buf, 1, buf2, 0, buf2.Length);
            return buf2;
        }

        /// <summary>
        /// メモリデータを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="targetNumber">ターゲット番号</param>
        /// <param name="logNumber">対象の番号</param>
        /// <param name="length">データの長さ（最大4）</param>
        /// <returns>取得したメモリデータ</returns>
        public static UInt32? GetMemoryData(byte slotNo, byte targetNumber, byte logNumber, int length)
        {
            var reply = RequestMemoryData(slotNo, targetNumber, logNumber);

            // 受信データに不都合がある場合はエラー
            if (reply.Result == CommunicationResult.Complete)
            {             
                byte[] bt = new byte[4];
                // The value bytes start at reply parameter 2, and the reply has 6 parameters, so
                // at most 4 are available. A length above 4 makes Array.Copy throw. Bytes beyond
                // length stay zero, so a length of 2 with {0x34, 0x12, ...} gives 0x1234.
                Array.Copy(reply.Parameters, 2, bt, 0, length);
                UInt32 rtnValue = BitConverter.ToUInt32(bt, 0);
                return rtnValue;
            }

            // 該当しない場合はnullを返す
            return null;
        }

        /// <summary>
        /// メモリデータを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="targetNumber">ターゲット番号</param>
        /// <param name="logNumber">対象の番号</param>
        /// <returns>取得したメモリデータのバイト配列</returns>
        public static EtubeTuple<byte, byte[]> GetMemoryDataBytes(byte slotNo, byte targetNumber, byte logNumber)
        {
            var reply = RequestMemoryData(slotNo, targetNumber, logNumber);

            // 符号 0xFF と 以外は初期表示
            byte fig = 0xff;
            // On a failed reply, the flag byte and all four value bytes stay 0xFF. Callers can
            // detect failure only by those values.
            byte[] rtnValues = new byte[] { 0xff, 0xff, 0xff, 0xff };

            // 受信データに不都合がない場合パラメータをそのまま返却
            if (reply.Result == CommunicationResult.Complete)
            {
                fig = reply.Parameters[0];

                for (int i = 0; i < rtnValues.Length; i++)
                {
                    // Takes reply parameters 2 to 5. Parameter 1 is not returned.
                    rtnValues[i] = reply.Parameters[i + 2];
                }
            }
           
            return new EtubeTuple<byte, byte[]>(fig, rtnValues);
        }

        /// <summary>
        /// メモリデータ取得コマンドを送受信する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="targetNumber">ターゲット番号</param>
        /// <param name="logNumber">対象の番号</param>
        /// <returns>受信応答</returns>
        private static UnitCommandReply RequestMemoryData(byte slotNo, byte targetNumber, byte logNumber)
        {
            // Shared by the two single-reply readers above. It sends the target and log numbers as
            // command 188 and expects 6 reply parameters.
            var sendData = new byte[] { targetNumber, logNumber };
            var unitCommand = UnitCommandSetting.Make(slotNo, 50, 188, sendData)
                .SetCommandName("DCC_CMD_PCA_DATA_VIA_UNIT_GET")
                .SetReplyParamLength(6);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommand);
            return reply;
        }

        /// <summary>
        /// メモリデータ取得コマンドを送受信する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="logNumber">ログ番号(※デバイス毎のメモリ読み込みコマンドで使用するデータ)</param>
        /// <returns>受信応答, アドレス(3バイト), データ長(2バイト)</returns>
        public static EtubeTuple<UnitCommandReply, byte[], byte[]> GetMemoryDataLocation(byte slotNo, byte logNumber)
        {
            var sendData = new byte[] { logNumber };
            // The send-data reader supplies a "log number" label with the sent byte in hex, for
            // example "0x0A".
            var unitCommand = UnitCommandSetting.Make(slotNo, 50, 132, sendData)
                .SetCommandName("PCA_DATA_VALUE_PART_UNIT_GET")
                .SetSendDataParamReader(paramData => new[] { "log number", string.Format("0x{0:X2}", paramData[0]) })
                .SetReplyParamLength(6);

            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommand);

            // アドレスとデータ長を取得
            var memoryAddress = new byte[3];
            var memoryLength = new byte[2];
            // On a failed reply, both arrays stay zero-filled. Callers must check Item1.Result
            // before using the address or length.
            if (reply.Result == CommunicationResult.Complete)
            {
                // Reply layout: parameters 0 to 2 are the address and parameters 3 and 4 are the
                // data length. These are the exact shapes that GetMemoryDataValue sends back.
                Array.Copy(reply.Parameters, 0, memoryAddress, 0, 3);
                Array.Copy(reply.Parameters, 3, memoryLength, 0, 2);
            }
            return EtubeTuple.Create(reply, memoryAddress, memoryLength);
        }

        /// <summary>
        /// メモリデータ取得コマンドを送受信する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="memoryAddress">メモリアドレス</param>
        /// <param name="memoryData">メモリデータ</param>
        /// <returns>メモリデータ</returns>
        public static byte[] GetMemoryDataValue(byte slotNo, byte[] memoryAddress, byte[] memoryData)
        {
            // Request layout: the 3 address bytes followed by the 2 length bytes. The address
            // array must hold at least 3 bytes and the length array at least 2, or Array.Copy
            // throws.
            byte[] senddata = new byte[5];
            Array.Copy(memoryAddress, 0, senddata, 0, 3);
            Array.Copy(memoryData, 0, senddata, 3, 2);

            var unitCommandSetting = UnitCommandSetting.Make(slotNo, 50, 140, senddata)
                .SetCommandName("PCA_DATA_VALUE_PART_PC_GET")
                .SetReplyParamLength(6);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            // 返信データの値を返す
            if (reply.Result == CommunicationResult.Complete)
            {
                var memoryDataValue = new byte[3];
                // The value is in reply parameters 3 to 5. The first three parameters are not
                // used. The result is always 3 bytes, whatever length was requested.
                Array.Copy(reply.Parameters, 3, memoryDataValue, 0, 3);
                return memoryDataValue;
            }
            return null;
        }

        /// <summary>
        /// メモリデータ取得コマンドを送受信する
        /// ※1＝DCC_CMD_PCA_DATA_VIA_UNIT_GET
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="targetNumber">ターゲット番号</param>
        /// <param name="logNumber">対象の番号</param>
        /// <param name="sequenceCount">パレット番号の数</param>
        /// <returns>IDictionary[PaletteNumber, MemoryData(長さ4)]</returns>
        public static IDictionary<byte, byte[]> GetMemoryDataBytes(byte slotNo, byte targetNumber, byte logNumber, int sequenceCount)
        {
            //送信データ
            byte[] senddata = new byte[] { targetNumber, logNumber };

            // 送信電文を作成
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo, 50, 188, senddata);
            // 名称を設定
            unitCommandSetting.SetCommandName("DCC_CMD_PCA_DATA_VIA_UNIT_GET");
            // 送受信設定
            unitCommandSetting.SetNeedReplyWaiting(false);
            // Not waiting for a reply means SendReceiveUnitCommand returns on the send result
            // alone. The data then comes back as separate command 190 frames, collected below.
            unitCommandSetting.SetReplyParamLength(6);

            byte senderId = 50;
            byte sendCommand = 190;

            int responseTimeout = 1000;

            try
            {
                // The cache is cleared and started before the command goes out, so frames that
                // arrive right after sending are not lost. Stale frames from an earlier call are
                // also dropped.
                UnitCommandCacheManager.Instance.Clear(senderId, sendCommand);
                UnitCommandCacheManager.Instance.StartCache(senderId, sendCommand);

                //コマンド送信
                UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);
                // Returning here still runs the finally block, so the cache is always ended and
                // cleared.
                if (reply.Result != CommunicationResult.Complete)
                {
                    return null;
                }

                Dictionary<byte, byte[]> results = new Dictionary<byte, byte[]>();

                // One deadline covers the whole collection. Each Fetch may wait up to another 1000
                // ms, so a fetch that starts just before the deadline can stretch the total to
                // about two seconds.
                DateTime time = DateTime.Now.AddMilliseconds(responseTimeout);
                while (true)
                {
                    //タイムアウトチェック
                    TimeSpan span = time.Subtract(DateTime.Now);
                    if (span.TotalMilliseconds < 0)
                    {
                        break;
                    }

                    //数を満たしたか
                    if (results.Count == sequenceCount)
                    {
                        break;
                    }

                    //レスポンスの確認
                    var dumpData = UnitCommandCacheManager.Instance.Fetch(senderId, sendCommand, responseTimeout);
                                        
                    // A missing or failed fetch ends collection at once and returns what has been
                    // gathered so far.
                    if (dumpData == null || dumpData.Result != SerialDataReceivedResult.Complete)
                    {
                        break;
                    }

                    // Frames that are not 8 bytes long are skipped without being counted. The loop
                    // keeps going until the deadline or the count is reached.
                    if (dumpData.ReceiveData.Length != 8)
                    // SetDateTime時等全然違うデータが返ってくることを想定してのもの
                    {
                        continue;
                    }

                    // Frame byte 2 is the key and bytes 4 to 7 are the value. A repeated key
                    // overwrites the earlier value and does not add to the count.
                    byte paletteNumber = dumpData.ReceiveData[2];
                    byte[] value = new byte[4];
                    Array.Copy(dumpData.ReceiveData, 4, value, 0, value.Length);
                                        
                    results[paletteNumber] = value;                                      
                }

                return results;
            }
            finally
            {                
                // Runs on every exit, including exceptions, so the cache stays off after the call.
                UnitCommandCacheManager.Instance.EndCache(senderId, sendCommand);
                UnitCommandCacheManager.Instance.Clear(senderId, sendCommand);
            }
        }                

        // ==================
        // 履歴データ取得
        // ==================
        /// <summary>
        /// 利用履歴データを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">利用履歴記録番号</param>
        /// <param name="length">利用履歴データのバイト長</param>
        /// <returns>取得した利用履歴データ</returns>
        public static UInt32? GetUseHistoryData(byte slotNo, byte index, byte length)
        {
            // With checkFlag false, a record made only of 0x00 and 0xFF bytes counts as no data
            // and gives null.
            return GetUseHistoryData(slotNo, index, length, false);
        }

        /// <summary>
        /// 利用履歴データを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">利用履歴記録番号</param>
        /// <param name="length">利用履歴データのバイト長</param>
        /// <param name="checkFlag">trueの場合は項目値が全FFまたは00でもそのまま返す</param>
        /// <returns>取得した利用履歴データ</returns>
        public static UInt32? GetUseHistoryData(byte slotNo, byte index, byte length, bool checkFlag)
        {
            var rcvData = GetUseHistoryDataBytes(slotNo, index, length, checkFlag);
            if (rcvData == null) { return null; }

            byte[] count = new byte[4];
            // The record is read little-endian into 4 bytes. Example: {0x2C, 0x01} with length 2
            // gives 300. A length above 4 makes Array.Copy throw.
            Array.Copy(rcvData, 0, count, 0, length);
            return BitConverter.ToUInt32(count, 0);
        }

        /// <summary>
        /// 利用履歴データを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">利用履歴記録番号</param>
        /// <param name="length">利用履歴データのバイト長</param>
        /// <returns>取得した利用履歴データ</returns>
        public static UInt32? GetUseHistoryDataWithCount(byte slotNo, byte index, byte length)
        {
            var rcvData = GetUseHistoryDataBytes(slotNo, index, length);
            if (rcvData == null) { return null; }

            byte[] count = new byte[4];
            // The first byte is a multiplier and the next length-1 bytes are a little-endian
            // value. Example: {0x02, 0x64, 0x00} with length 3 gives 2 × 100 = 200. The length
            // must be between 1 and 5, or Array.Copy throws.
            Array.Copy(rcvData, 1, count, 0, length - 1);
            return rcvData[0] * BitConverter.ToUInt32(count, 0);

        }

        /// <summary>
        /// 利用履歴データを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">利用履歴記録番号</param>
        /// <param name="length">利用履歴データのバイト長</param>
        /// <returns>取得した利用履歴データのバイト配列</returns>
        public static byte[] GetUseHistoryDataBytes(byte slotNo, byte index, byte length)
        {
            return GetUseHistoryDataBytes(slotNo, index, length, false);
        }

        /// <summary>
        /// 利用履歴データを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">利用履歴記録番号</param>
        /// <param name="length">利用履歴データのバイト長</param>
        /// <param name="checkFlag">trueの場合は項目値が全FFまたは00でもそのまま返す</param>
        /// <returns>取得した利用履歴データのバイト配列</returns>
        public static byte[] GetUseHistoryDataBytes(byte slotNo, byte index, byte length, bool checkFlag)
        {
            // The request (command 196) sends the index and expects length+1 reply parameters.
            // Parameter 0 echoes the index and parameters 1 to length hold the data. A reply whose
            // echo differs from the index gives null.
            var reply = RequestUseHistoryData(slotNo, index, length);

            // 受信データに不都合がある場合はエラー
            if (reply.Result == CommunicationResult.Complete)
            {
                // パラメータ0の値は送ったデータ（利用履歴記録番号）と同じ値
                if(reply.Parameters[0] != index) { return null; }

                byte[] rcvData = new byte[length];
                Array.Copy(reply.Parameters, 1, rcvData, 0, length);

                if(checkFlag)
                {
                    return rcvData;
                }
                else
                {
                    // A length of 0 gives an empty array. All() is true for that, so the result is
                    // null when checkFlag is false.
                    if (rcvData.All(b => b == 0 || b == 255)) { return null; }
                    return rcvData;
                }
            }
            // 該当しない場合はnullを返す
            return null;
        }

        /// <summary>
        /// 利用履歴データ取得コマンドを送受信する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">利用履歴記録番号</param>
        /// <param name="length">利用履歴データのバイト長</param>
        /// <returns>受信応答</returns>
        private static UnitCommandReply RequestUseHistoryData(byte slotNo, byte index, byte length)
        {
            //送信データ
            byte[] senddata = new byte[] { index };

            // 送信電文を作成
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo, 50, 196, senddata);
            // 名称を設定
            unitCommandSetting.SetCommandName("PCA_HIST_USE_GET");
            // 受信返信パラメータの長さを設定
            unitCommandSetting.SetReplyParamLength(length + 1);

            //コマンド送受信
            return EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);
        }

        /// <summary>
        /// 障害履歴データを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">障害履歴記録番号</param>
        /// <param name="length">障害履歴データのバイト長</param>
        /// <returns>取得した障害履歴データ</returns>
        public static uint? GetFailureHistoryData(byte slotNo, byte index, byte length)
        {
            var rcvData = GetFailureHistoryDataBytes(slotNo, index, length);
            if (rcvData == null) { return null; }

            byte[] rtnValues = new byte[4];
            // Same little-endian reading as the use-history value. The length must be 4 or less.
            Array.Copy(rcvData, 0, rtnValues, 0, length);

            return BitConverter.ToUInt32(rtnValues, 0);
        }

        /// <summary>
        /// 障害履歴データを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">障害履歴記録番号</param>
        /// <param name="length">障害履歴データのバイト長</param>
        /// <returns>取得した障害履歴記録</returns>
        public static uint? GetFailureHistoryDataWithCount(byte slotNo, byte index, byte length)
        {
            var rcvData = GetFailureHistoryDataBytes(slotNo, index, length);
            if (rcvData == null) { return null; }

            byte[] rtnValues = new byte[4];
            // Same layout as GetUseHistoryDataWithCount: byte 0 multiplies the little-endian value
            // in the remaining length-1 bytes.
            Array.Copy(rcvData, 1, rtnValues, 0, length - 1);

            return rcvData[0] * BitConverter.ToUInt32(rtnValues, 0);
        }

        /// <summary>
        /// 障害履歴データを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">障害履歴記録番号</param>
        /// <param name="length">障害履歴データのバイト長</param>
        /// <param name="checkFlag">trueの場合は項目値が全FFまたは00でもそのまま返す</param>
        /// <returns>取得した障害履歴データのバイト配列</returns>
        public static byte[] GetFailureHistoryDataBytes(byte slotNo, byte index, byte length, bool checkFlag)
        {
            // The request (command 204) sends the index and expects length+1 reply parameters. It
            // is checked with the same index echo and all-0x00/0xFF rule as the use-history bytes.
            var reply = RequestFailureHistoryData(slotNo, index, length);

            // 受信データに不都合がある場合はエラー
            if (reply.Result == CommunicationResult.Complete)
            {
                // パラメータ0の値は送ったデータ（障害履歴記録番号）と同じ値
                if(reply.Parameters[0] != index) { return null; }

                byte[] readerValue = new byte[length];
                Array.Copy(reply.Parameters, 1, readerValue, 0, length);

                if(!checkFlag)
                {
                    if (readerValue.All(b => b == 0 || b == 255)) { return null; }
                    return readerValue;
                }
                else
                {
                    return readerValue;
                }
            }
            
            // エラー応答でコード 0x42 が返った場合はそのコードを返す
            if(checkFlag && reply.GroupId == 50 && reply.CommandId == 207)
            {
                // This single-byte result appears only when checkFlag is true and the reply did
                // not complete. The uint wrappers above pass false, so they never see it.
                if (reply.ReceiveData[2] == 66)
                {
                    return new byte[] { 66 };
                }
            }
            // 該当しない場合はnullを返す
            return null;
        }

        /// <summary>
        /// 障害履歴データを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">障害履歴記録番号</param>
        /// <param name="length">障害履歴データのバイト長</param>
        /// <returns>取得した障害履歴データのバイト配列</returns>
        public static byte[] GetFailureHistoryDataBytes(byte slotNo, byte index, byte length)
        {
            // With checkFlag false, all-0x00/0xFF records give null, and the single-byte 0x42
            // result is never returned.
            return GetFailureHistoryDataBytes(slotNo, index, length, false);
        }

        /// <summary>
        /// 障害履歴データ取得コマンドを送受信する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="index">障害履歴記録番号</param>
        /// <param name="length">障害履歴データのバイト長</param>
        /// <returns>受信応答</returns>
        private static UnitCommandReply RequestFailureHistoryData(byte slotNo, byte index, byte length)
        {
            //送信データ
            byte[] senddata = new byte[] { index };

            // 送信電文を作成
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo, 50, 204, senddata);
            // 名称を設定
            unitCommandSetting.SetCommandName("PCA_HIST_ERR_GET");
            // 受信返信パラメータの長さを設定
            unitCommandSetting.SetReplyParamLength(length + 1);

            //コマンド送受信
            return EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);
        }
    }
}
