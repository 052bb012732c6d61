/*
 * Sends unit commands over the data link and waits for matching replies. Each send first sets the
 * target slot address through EtubeDataLinksPce. It then clears and starts the
 * UnitCommandCacheManager cache, keyed by group ID and the response command ID (the command ID
 * with bit 0x02 set), so that the reply can be matched. SendUnitCommandData sends without waiting.
 * SendReceiveUnitCommand writes the packet and, when a reply is needed, retries on a timeout or
 * incorrect data. ReceiveUnitCommandReply waits until its deadline, calling the private
 * __ReceiveUnitCommandReply to classify each single reply, and PutUnitCommandReceiveLog logs the
 * outcome by result kind.
 */
using Commons;
using Torvofen.SMPCE1COM;
using System;
using System.Collections.Generic;


namespace Torvofen.EtubeDataLinks
{
    // ユニット個別コマンド送受信処理
    public static class EtubeDataLinksUnitCommand
    {
        /// <summary>
        /// 特定のスロットを宛先としないコマンド(全スロットの情報を返すもの)に使うスロット番号
        /// </summary>
        public const byte NO_TARGET_SLOT = 0x00;

        /// <summary>
        /// Fire-and-forget send: no reply is awaited here, but the cache is started so a later wait
        /// can pick up the response.
        /// </summary>
        public static void SendUnitCommandData(byte groupId, byte command, byte[] data, byte slotNo)
        {
            if (slotNo < 0) { slotNo = 0; }

            // ターゲットアドレス設定
            if (EtubeDataLinksPce.SetTargetAddress(slotNo) != CommunicationResult.Success) { return; }

            // For example, command 0x10 gives response 0x12; a command that already has bit 0x02
            // set maps to itself.
            byte respCommand = (byte)((int)command | 2);

            // キャッシュクリア
            UnitCommandCacheManager.Instance.Clear(groupId, respCommand);

            // 送信データのキャッシュ開始(返答のデータと照合するため)
            UnitCommandCacheManager.Instance.StartCache(groupId, respCommand);

            // データ送信コマンド生成
            byte[] sendData = new byte[data.Length + 2];
            // Packet layout is group ID, command, then the data; for example, group 0x01, command
            // 0x10 and data {0xAA} give {0x01, 0x10, 0xAA}.
            sendData[0] = groupId;
            sendData[1] = command;
            data.CopyTo(sendData, 2);

            // データ送信
            EtubeDataLinksMain.Instance.dataLink.SendDCASRawPacketCommand(sendData, slotNo);
        }

        public static UnitCommandReply SendReceiveUnitCommand(UnitCommandSetting setting)
        {
            byte slotNo = setting.SlotNo;
            if (slotNo < 0) { slotNo = 0; }

            // If setting the address fails, that result is returned with no data and nothing is
            // sent.
            CommunicationResult ret = EtubeDataLinksPce.SetTargetAddress(slotNo);
            if (ret != CommunicationResult.Success) {
                return new UnitCommandReply(ret, null);
            }

            // While collection is running, the collector's timeout and retry count replace the
            // values in the setting, which is modified in place.
            if (UnitDataCollector.Collecting) {
                // 通信データ回収機能が動作中だと、ここで渡された値をオーバーライドする。
                setting.SetTimeout(UnitDataCollector.Timeout);
                setting.SetMaxRetryCount(UnitDataCollector.RetryCount);
            }

            if (setting.CommandName != null) {
                // 送信ログを出力する
                if (setting.SendDataParamReader != null) {
                    string[] @params = setting.SendDataParamReader(setting.Parameters);
                    EtubeDataLinksLog.SendCommandLog(slotNo, setting.CommandName, @params);
                }
                else {
                    EtubeDataLinksLog.SendCommandLog(slotNo, setting.CommandName);
                }
            }

            byte responseCommandId = (byte)((int)setting.CommandId | 2);

            // キャッシュクリア
            // 以前に正常に受信できなかったデータの残りを使わないようにクリアしておく。
            UnitCommandCacheManager.Instance.Clear(setting.GroupId, responseCommandId);

            // Without reply waiting, the packet is written once with no cache started and Success
            // is returned, so UnitCommandTimeoutOccurred becomes false.
            if (!setting.NeedReplyWaiting) {
                EtubeDataLinksMain.Instance.dataLink.WriteData(72, setting.SendData, setting.SendData.Length, 1);

                var reply = new UnitCommandReply(CommunicationResult.Success, null);
                EtubeDataLinksMain.Instance.UnitCommandTimeoutOccurred = reply.Result == CommunicationResult.CommunicationTimeout;
                return reply;
            }

            // 送信データのキャッシュ開始(返答のデータと照合するため)
            UnitCommandCacheManager.Instance.StartCache(setting.GroupId, responseCommandId);

            UnitCommandReply r = null;
            // The i == 0 test guarantees one attempt even when MaxRetryCount is negative; with
            // MaxRetryCount 2 up to 3 attempts run (i = 0, 1, 2).
            for (int i = 0; i == 0 || i <= setting.MaxRetryCount; i++) {
                if (0 < i) {
                    EtubeDataLinksLog.RetryLog(i, setting.MaxRetryCount);
                }

                // DCASRAWPACKET送信
                EtubeDataLinksMain.Instance.dataLink.WriteData(72, setting.SendData, setting.SendData.Length, 1);

                r = ReceiveUnitCommandReply(setting);
             
                PutUnitCommandReceiveLog(setting, r);

                // Only a timeout or incorrect data leads to another attempt; any other result,
                // including Success and ErrorCode, ends the loop.
                if (r.Result.In(
                        CommunicationResult.CommunicationTimeout,
                        CommunicationResult.IncorrectResponseData
                    )
                ) {
                    continue;
                }
                break;
            }

            // 送信中のタイムアウトは
            // PC IF装置の切断または"物理的"な問題(PCの問題等)で後続処理に使用するDCASRAWPACKET応答を受信できなかったと判定してよい。
            // ここで通信用デバイスの物理的な接続状態を問い合わせしておく。
            if (r.Result == CommunicationResult.CommunicationTimeout &&
                    setting.IsPostWindowMessageOnDeviceCommunicationError) {
                // A timeout is turned into DevicePhysicallyNotConnected only when the setting asks
                // for it and the link check fails.
                if (!EtubeDataLinksPce.CheckPcInterfaceDeviceLink()) {
                    r.Result = CommunicationResult.DevicePhysicallyNotConnected;
                }
            }

            // The flag reflects only the final result, so a timeout converted above leaves it
            // false.
            EtubeDataLinksMain.Instance.UnitCommandTimeoutOccurred = r.Result == CommunicationResult.CommunicationTimeout;
            return r;
        }

        /// <summary>
        /// Each IncorrectResponseData reply restarts the wait with the remaining time. The returned
        /// Result is the last non-timeout result seen, or a timeout if there was none; for example,
        /// an incorrect reply followed by a timeout returns IncorrectResponseData.
        /// </summary>
        public static UnitCommandReply ReceiveUnitCommandReply(UnitCommandSetting setting)
        {
            UnitCommandReply r = null;

            var result = CommunicationResult.CommunicationTimeout;
            // ユニットから返答が来るまで待つ
            DateTime timeoutTime = DateTime.Now.AddMilliseconds(setting.TimeoutMillis);
            while (true) {
                TimeSpan ts = timeoutTime - DateTime.Now;
                int millis = (int)ts.TotalMilliseconds;

                if (millis < 0) {
                    // タイムアウト
                    break;
                }

                r = __ReceiveUnitCommandReply(setting.SlotNo, setting.GroupId, setting.CommandId, (int)ts.TotalMilliseconds, setting.ReplyParamLength);

                // The checker runs only on a successful reply; if it rejects the parameters, the
                // reply becomes IncorrectResponseData.
                if (r.Result == CommunicationResult.Success
                    && setting.ReplyParamChecker != null) {
                    if (!setting.ReplyParamChecker(r.Parameters)) {
                        r.Result = CommunicationResult.IncorrectResponseData;
                    }
                }

                if (r.Result != CommunicationResult.CommunicationTimeout) {
                    result = r.Result;
                }

                if (r.Result == CommunicationResult.IncorrectResponseData) {
                    // キャッシュしていたものを破棄してループ継続
                }
                else {
                    break;
                }
            }

            r.Result = result;
            return r;
        }

        /// <summary>
        /// Classifies one waited reply. No event gives a timeout while the link is open, or
        /// SoftwareRebooting once it has closed. An abnormal receipt gives
        /// IllegalReceiveDataLength.
        /// </summary>
        private static UnitCommandReply __ReceiveUnitCommandReply(byte slotNo, byte groupId, byte commandId, int timeoutMillis, int replyParamLength)
        {
            CommunicationResult r = CommunicationResult.CommunicationTimeout;
            var receiveData = (byte[])null;

            byte responseCommand = (byte)((int)commandId | 2);
            var e = EtubeDataLinksMain.Instance.WaitUnitCommand(groupId, responseCommand, timeoutMillis);
            if (e != null) {
                if (e.Result == SerialDataReceivedResult.DataReceivedNormally) {
                    // The received bytes are kept even when the result is not Success, so the
                    // error response log can print them.
                    receiveData = e.ReceiveData;

                    // Byte 1 holds the response command ID; any other value there means the unit
                    // answered with an error, giving ErrorCode.
                    if (e.ReceiveData[1] == responseCommand) {
                        // パラメータ部に応答パラメータ長があることを確認する。
                        int dataLength = e.ReceiveData.Length - 2;
                        // The two header bytes are excluded; for example, a 5-byte reply has 3
                        // parameter bytes, which is too short when replyParamLength is 4.
                        if (dataLength < replyParamLength) {
                            r = CommunicationResult.IllegalReceiveDataLength;
                        }
                        else {
                            r = CommunicationResult.Success;
                        }
                    }
                    else {
                        r = CommunicationResult.ErrorCode;
                    }
                }
                else {
                    r = CommunicationResult.IllegalReceiveDataLength;
                }
            }
            else {
                // -softwareRebooting 対応
                // 再起動中のタイムアウトの場合（切断検知済み）は、再起動中エラーを返す
                if (EtubeDataLinksMain.Instance.IsOpen) {
                    r = CommunicationResult.CommunicationTimeout;
                }
                else {
                    // 再起動中
                    r = CommunicationResult.SoftwareRebooting;
                }
            }

            return new UnitCommandReply(r, receiveData);
        }

        public static void PutUnitCommandReceiveLog(UnitCommandSetting setting, UnitCommandReply reply)
        {
            // LogOutputTimings is used as a bit mask against the result; nothing is logged when
            // there is no command name or the result's bit is not selected.
            if (setting.CommandName == null || (setting.LogOutputTimings & reply.Result) == 0) {
                return;
            }

            // Only Success, ErrorCode and CommunicationTimeout are written; other results pass the
            // mask but produce no log.
            if (reply.Result == CommunicationResult.Success) {
                if (setting.NormalResponseParamReader != null) {
                    string[] @params = setting.NormalResponseParamReader(reply.Parameters);
                    EtubeDataLinksLog.ReceiveNormalResponseLog(setting.SlotNo, setting.CommandName, @params);
                }
                else {
                    EtubeDataLinksLog.ReceiveNormalResponseLog(setting.SlotNo, setting.CommandName);
                }
            }
            else if (reply.Result == CommunicationResult.ErrorCode) {
                EtubeDataLinksLog.ReceiveErrorResponseLog(setting.SlotNo, setting.CommandName, reply.ReceiveData);
            }
            else if (reply.Result == CommunicationResult.CommunicationTimeout) {
                EtubeDataLinksLog.ReceiveTimeoutLog(setting.SlotNo, setting.CommandName);
            }
        }
    }
}
