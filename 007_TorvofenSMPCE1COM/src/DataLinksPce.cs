/*
 * Sends commands to the device through a shared DataLinksMain and turns each reply into a
 * CommunicationResult, an int state or a bool. Most methods build a CommandSetting, call
 * SendReceive, then check fixed bytes of the reply. The power-info, run-mode and LED methods
 * instead reset a static wait event, call WriteData, wait on that event, read the reply from Args
 * or LedRepryCommandData and run their own retry loops. Several methods write back into
 * DataLinksMain (IsConnected, ProtocolMode, MasterSlaveDiv, PCAppliSlotNo,
 * ExpectedReceiveCtrlInfo), and SetProtocolMode relies on CheckProtocolMode both for the slot
 * number it sends and to restore IsConnected.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// PCEの制御を行うクラス
    /// </summary>
    public class DataLinksPce
    {
        /// <summary>
        /// DataLinksMain クラスのインスタンス
        /// </summary>
        protected DataLinksMain dataLinksMain;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_dataLinksMain">dataLinksMain</param>
        public DataLinksPce(DataLinksMain _dataLinksMain)
        {
            // Every command goes through this shared instance; the class keeps no link state of
            // its own.
            dataLinksMain = _dataLinksMain;
        }

        /************************************************************/
        /* プロトコルは出荷時設定[起動時にプログラム内にて動的に変更する]  */
        /************************************************************/
        /// <summary>
        /// プロトコルモードを指定したものにする
        /// </summary>
        /// <param name="protocolMode">プロトコルモードA or B</param>
        /// <param name="operationalMode">運転モード</param>
        /// <returns>通信結果</returns>
        public CommunicationResult SetProtocolMode(byte protocolMode, byte operationalMode)
        {
            // The link counts as down from here on; only a successful recheck below sets it true
            // again, so any failure leaves it false.
            dataLinksMain.IsConnected = false;
            // Both modes share one data byte, e.g. protocolMode 0x40 with operationalMode 0x20
            // gives 0x60.
            byte controlInfo = (byte)(protocolMode | operationalMode);
            if (protocolMode == 0x40 && operationalMode == 0x00)
            {
                // Only for protocol 0x40 with operational 0x00 are the low bits filled with the
                // stored slot number, the one CheckProtocolMode last read; with slot 0x05 the data
                // byte becomes 0x45.
                controlInfo |= dataLinksMain.PCAppliSlotNo;
            }

            CommandSetting commandSetting = new CommandSetting(0x03, new byte[] { controlInfo });

            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);
            if (ret.Result == CommunicationResult.Success)
            {
                // プロトコルモードが切り替わったか確認する
                Thread.Sleep(1000);
                // The acknowledgement alone is not taken as proof: after a one-second pause the
                // mode is queried again, and that query also refreshes PCAppliSlotNo when it
                // succeeds.
                ret.Result = dataLinksMain.InstancePce.CheckProtocolMode(protocolMode, operationalMode);
                dataLinksMain.IsConnected = ret.Result == CommunicationResult.Success;
            }

            if (ret.Result == CommunicationResult.Success)
            {
                // The stored modes change only when both the command and the recheck succeed, so a
                // failed switch keeps the previous values.
                dataLinksMain.ProtocolMode = protocolMode;
                dataLinksMain.MasterSlaveDiv = operationalMode;
            }

            return ret.Result;
        }

        /// <summary>
        /// プロトコルモードを問い合わせ設定されているプロトコルモードが指定したものかを判定する
        /// </summary>
        /// <param name="protocolMode">プロトコルモードB</param>
        /// <param name="operationalMode">運転モード</param>
        /// <returns>通信結果</returns>
        public CommunicationResult CheckProtocolMode(byte protocolMode, byte operationalMode)
        {
            // Reply byte 0 layout checked below: bit 0x80 must be set, bit 0x40 must equal
            // protocolMode, bit 0x20 must equal operationalMode, and the low five bits hold the
            // slot number. Each test masks a single bit, so only protocolMode 0x00 or 0x40 and
            // operationalMode 0x00 or 0x20 can ever match. Example: reply 0xC5 with 0x40 and 0x00
            // passes and gives slot 5.
            byte modeSetMask = 0x80;
            byte controlInfo = 0x00;

            controlInfo = (byte)(controlInfo | 0x04);

            CommandSetting commandSetting = new CommandSetting(controlInfo, null);

            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);
            // A failed exchange is returned as it is; only a successful one has its data examined.
            if (ret.Result == CommunicationResult.Success)
            {
                // 受信データ確認
                if (ret.ReceiveData != null && 0 < ret.ReceiveData.Length)
                {
                    // All three bit tests run and each failure sets the same error, so the result
                    // does not tell which bit differed.
                    if ((ret.ReceiveData[0] & modeSetMask) != modeSetMask)
                    {
                        ret.Result = CommunicationResult.ErrorResponseReceived;
                    }

                    byte modeSlaveMask = 0x40;
                    if ((ret.ReceiveData[0] & modeSlaveMask) != protocolMode)
                    {
                        ret.Result = CommunicationResult.ErrorResponseReceived;
                    }

                    byte slaveMask = 0x20;
                    if ((ret.ReceiveData[0] & slaveMask) != operationalMode)
                    {
                        ret.Result = CommunicationResult.ErrorResponseReceived;
                    }
                }
                else
                {
                    // A null or empty reply is treated as an error reply here, not as invalid
                    // data.
                    ret.Result = CommunicationResult.ErrorResponseReceived;
                }
            }

            if (ret.Result == CommunicationResult.Success)
            {
                // Only reached with a non-empty reply, because Success survives only when every
                // test above passed; masking with 0x1F keeps the slot in 0 to 31.
                dataLinksMain.PCAppliSlotNo = (byte)(0x1F & ret.ReceiveData[0]);
            }

            return ret.Result;
        }

        /// <summary>
        /// 通信先スロット番号を設定する（ﾘﾄﾗｲ有り）
        /// </summary>
        /// <param name="targetSlotNo">通信先スロット番号</param>
        /// <returns>通信結果</returns>
        public CommunicationResult SetTargetAddress(byte targetSlotNo)
        {
            // Shorthand for the retrying form, which allows two resends.
            return SetTargetAddress(targetSlotNo, true);
        }

        /// <summary>
        /// 通信先スロット番号を設定する
        /// </summary>
        /// <param name="targetSlotNo">通信先スロット番号</param>
        /// <param name="retryFlg">リトライ有り/無し</param>
        /// <returns>通信結果</returns>
        public CommunicationResult SetTargetAddress(byte targetSlotNo, bool retryFlg)
        {
            // The reply timeout comes from the firmware instance's GetReceiveWaitTime, given the
            // configured receive wait time and 3000.
            int timeoutMillis = dataLinksMain.InstanceFirmware.GetReceiveWaitTime(dataLinksMain.ReceiveWaitTime, 3000);
            byte controlInfo = 0x00;

            controlInfo = (byte)(controlInfo | 0x06);

            byte[] slotNo = new byte[] { targetSlotNo };
            // Without retries MaxRetryCount is 0, so a single send is made.
            CommandSetting commandSetting = new CommandSetting(controlInfo, slotNo).SetTimeout(timeoutMillis).SetMaxRetryCount(retryFlg ? 2 : 0);
                
            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);

            if (ret.Result == CommunicationResult.Success)
            {
                // 受信データ確認
                if (ret.ReceiveData == null || ret.ReceiveData.Length < 1 || ret.ReceiveData[0] != 0)
                {
                    // 制御情報[1byte目]エラーが発生した場合
                    ret.Result = CommunicationResult.ErrorResponseReceived;
                }
            }

            return ret.Result;
        }
        /****************/
        /* E-TUBEリセット */
        /****************/
        /// <summary>
        /// e-TUBEリセット
        /// </summary>
        /// <returns>通信結果</returns>
        public CommunicationResult SendResetCommand(bool isApplicationEnd)
        {
            // Cleared before sending and never set back here, whatever the result; reconnecting is
            // left to the caller.
            dataLinksMain.IsConnected = false;
            int timeoutMillis = 3000;
            if (isApplicationEnd)
            {
                // At application end the wait shrinks from 3000 ms to 100 ms, so a missing reply
                // delays shutdown only briefly.
                timeoutMillis = 100;
            }
            CommandSetting commandSetting = new CommandSetting(0x10, null).SetTimeout(timeoutMillis);

            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);

            // 受信データ確認
            if (ret.Result == CommunicationResult.Success)
            {
                // An empty reply gives InvalidDataReceived and a nonzero status gives
                // ErrorResponseReceived, so callers can tell the two apart.
                if (0 < ret.ReceiveData.Length)
                {
                    if (ret.ReceiveData[0] != 0)
                    {
                        // 制御情報[1byte目]エラー
                        ret.Result = CommunicationResult.ErrorResponseReceived;
                    }
                }
                else
                {
                    ret.Result = CommunicationResult.InvalidDataReceived;
                }
            }

            return ret.Result;
        }

        /************************************************/
        /* E-TUBEパワーリミット制限解除指示                 */
        /************************************************/
        /// <summary>
        /// E-TUBEパワーリミット制限解除指示送信
        /// </summary>
        /// <returns>通信結果</returns>
        public CommunicationResult SendPowerLimitUnlock()
        {
            // Payload 1 with command 0x1A; the power-info queries below use the same command byte
            // with their own payloads.
            byte[] sendData = new byte[] { 1 };

            CommandSetting commandSetting = new CommandSetting(0x1A, sendData);

            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);

            // 受信データ確認
            if (ret.Result == CommunicationResult.Success)
            {
                // The status sits at index 1, so at least two bytes are needed; byte 0 is not
                // examined.
                if (1 < ret.ReceiveData.Length)
                {
                    if (ret.ReceiveData[1] == 0)
                    {
                        // 正常 解除完了
                    }
                    else
                    {
                        // 制御情報[2byte目]エラー
                        ret.Result = CommunicationResult.ErrorResponseReceived;
                    }
                }
                else
                {
                    ret.Result = CommunicationResult.InvalidDataReceived;
                }
            }

            return ret.Result;
        }

        /************************************************/
        /* パワー情報取得指示                              */
        /* 戻り値：PCE:-1(エラー) 0:SET中 1:SET完了 2:PCE運転中 */
        /************************************************/
        /// <summary>
        /// パワー情報取得指示
        /// </summary>
        /// <returns>PCE駆動状態</returns>
        public int GetPowerInfo()
        {
            // リトライする場合に受信コマンドを区別する為に,受信正常コマンド書き込み
            dataLinksMain.ExpectedReceiveCtrlInfo = 0x3A;

            int ret;
            // The zero-filled one-byte array sends payload 0x00; the expected reply byte 0x3A set
            // above equals 0x1A OR 0x20, the value CommandSetting would derive for this command.
            byte[] data = new byte[1];

            // PCEパワー情報取得指示
            ret = GetPcePowerInfo(data);

            // Passes through the state from GetPcePowerInfo unchanged: -1, 0, 1 or 2.
            return ret;
        }

        /// <summary>
        /// パワー情報取得指示[PCE⇔モータUnit両方に送信]
        /// </summary>
        /// <returns>PCE駆動状態</returns>
        public int GetPowerInfoPceParallel()
        {
            // Stays -1 unless the first motor query succeeds, because the PCE query is then
            // skipped.
            int ret = -1; // エラー

            // リトライする場合に受信コマンドを区別する為に,受信正常コマンド書き込み
            dataLinksMain.ExpectedReceiveCtrlInfo = 0x3A;

            bool isMEResult;
            byte[] data = new byte[1];

            // ME(左)パワー情報取得指示
            data[0] = 0x01;
            // Three steps in order: payload 0x01 queries a motor, then payload 0x02 reads the PCE
            // state only if that succeeded, then payload 0x03 runs only when the state is 1; the
            // value returned comes from the 0x02 query.
            isMEResult = GetPceOperationInfo(data);

            if (isMEResult)
            {
                // PCEパワー情報取得指示
                data = new byte[1];
                data[0] = 0x02;
                ret = GetPcePowerInfo(data);
            }

            if (ret == 1)
            {
                // ME(右)パワー情報取得指示
                data = new byte[1];
                data[0] = 0x03;
                isMEResult = GetPceOperationInfo(data);
            }

            return ret;
        }

        /// <summary>
        /// パワー情報取得指示(モータのみ問い合わせ)
        /// </summary>
        /// <param name="data">パラメータ(PCE左or右)</param>
        /// <returns>正常：True、異常：False</returns>
        private bool GetPceOperationInfo(byte[] data)
        {
            // Up to three sends: with post-increment the test is 0<2, 1<2, then 2<2 ends it. The
            // loop stops at the first reply whose byte 1 is 0.
            bool isResult = false;

            int retryCnt = 0;
            int retryLimit = 2;
            DateTime sendTime = DateTime.MinValue;

            do
            {
                // リトライ時の待機時間
                if (0 < retryCnt && !isResult)
                {
                    // Retries are paced from the previous send, not from the failure: a reply
                    // rejected 600 ms after sending means a 1400 ms sleep, while a full 5000 ms
                    // timeout means none. The MinValue start is never used, because this runs only
                    // when retryCnt is above 0.
                    TimeSpan id = sendTime.AddMilliseconds(2000) - DateTime.Now;
                    int timeout = (int)id.TotalMilliseconds;

                    // 前回送信から2000ms未満なら2000msまで待機
                    if (0 < timeout)
                    {
                        System.Threading.Thread.Sleep(timeout);
                    }
                }

                if (0 < retryCnt)
                {
                    // The callback gets the attempt number and the limit, here (1, 2) and then (2,
                    // 2).
                    if (dataLinksMain.RetryLog != null) dataLinksMain.RetryLog(retryCnt, retryLimit);
                }

                // Reset before writing, so a signal left over from an earlier reply cannot end
                // this wait at once.
                DataLinksMain.ReceiveCompletedEvent.Reset();

                // 送信時刻保存 
                sendTime = System.DateTime.Now;

                //パワー情報取得指示
                dataLinksMain.WriteData(0x1A, data, 1);

                // A timeout leaves isResult false, so the loop condition sends again.
                bool waitResult = DataLinksMain.ReceiveCompletedEvent.WaitOne(5000, false);
                if (waitResult)
                {
                    // 受信確認
                    if (dataLinksMain.Args.Result != SerialDataReceivedResult.Success
                        || dataLinksMain.Args.ReceiveData.Length < 2)
                    {
                        isResult = false;
                    }
                    else
                    {
                        // パワー供給正常確認(0:正常 1:異常)
                        if (dataLinksMain.Args.ReceiveData[1] == 0)
                        {
                            isResult = true;
                        }
                        else
                        {
                            isResult = false;
                        }
                    }
                }
            }
            while (retryCnt++ < retryLimit && !isResult);

            return isResult;
        }

        /// <summary>
        /// Same send, pace and retry loop as GetPceOperationInfo, but reply byte 1 is mapped to a
        /// state: 1 gives 0, 2 gives 1, 3 or 4 give 2, and 5 or any other value gives -1. A short
        /// or failed reply also gives -1, and -1 is what keeps the loop going.
        /// </summary>
        private int GetPcePowerInfo(byte[] data)
        {
            const int PWR_IN = 1;
            const int PWR_ON = 2;
            const int PWR_OFF = 3;
            const int PWR_DONE = 4;
            const int COMMUNICATION_BRAKING = 5;

            // -1 means error and is also the value the loop condition tests to decide on another
            // send.
            int pcePowerInfo = -1; // エラー
            // PCEパワー情報取得指示
            int retryCnt = 0;
            int retryLimit = 2;

            DateTime sendTime = DateTime.MinValue;
            do
            {
                // リトライ時の待機時間
                if (0 < retryCnt && pcePowerInfo < 0)
                {
                    TimeSpan id = sendTime.AddMilliseconds(2000) - DateTime.Now;
                    int timeout = (int)id.TotalMilliseconds;

                    // 前回送信から2000ms未満なら2000msまで待機
                    if (0 < timeout)
                    {
                        System.Threading.Thread.Sleep(timeout);
                    }
                }

                if (0 < retryCnt)
                {
                    if (dataLinksMain.RetryLog != null) dataLinksMain.RetryLog(retryCnt, retryLimit);
                }

                DataLinksMain.ReceiveCompletedEvent.Reset();

                // 送信時刻保存 
                sendTime = System.DateTime.Now;

                //パワー情報取得指示
                dataLinksMain.WriteData(0x1A, data, 1);

                bool waitResult = DataLinksMain.ReceiveCompletedEvent.WaitOne(5000, false);
                if (waitResult)
                {
                    // 受信確認
                    if (dataLinksMain.Args.Result != SerialDataReceivedResult.Success
                        || dataLinksMain.Args.ReceiveData.Length < 2)
                    {
                        pcePowerInfo = -1; // エラー
                    }
                    else
                    {
                        // PCEパワー供給状態
                        switch (dataLinksMain.Args.ReceiveData[1])
                        {
                            case PWR_IN:    // パワー供給中
                                pcePowerInfo = 0;
                                break;
                            case PWR_ON:    // パワーオン
                                pcePowerInfo = 1;
                                break;
                            case PWR_OFF:   // パワーオフ
                            case PWR_DONE:
                                pcePowerInfo = 2;
                                break;
                            case COMMUNICATION_BRAKING:
                                pcePowerInfo = -1;
                                // The loop condition reads retryLimit afresh, so raising it here
                                // allows up to 31 sends in all, each paced at least 2000 ms after
                                // the previous one. Later RetryLog calls report 30 as the limit.
                                retryLimit = 30;
                                break;
                            default:        // エラー
                                pcePowerInfo = -1;
                                break;
                        }
                    }
                }
            }
            while (retryCnt++ < retryLimit && pcePowerInfo == -1);

            return pcePowerInfo;
        }

        /// <summary>
        /// PCE運転モード取得指示
        /// 運転モード取得に失敗した場合は -1 を返す
        /// </summary>
        /// <returns>0:マスター 1:スレーブ -1:エラー</returns>
        public int CheckSMPCE1RunMode()
        {
            int modeType = -1;
            int retryCnt = 0;
            int retryLimit = 2;
            // 0x23 equals 0x03 OR 0x20, the derived reply byte for the command 0x03 sent below.
            dataLinksMain.ExpectedReceiveCtrlInfo = 0x23;
            do
            {
                // Unlike the power queries, this loop sends again without waiting; up to three
                // sends with a 3000 ms wait each.
                if (0 < retryCnt)
                {
                    if (dataLinksMain.RetryLog != null) dataLinksMain.RetryLog(retryCnt, retryLimit);
                }
                DataLinksMain.ReceiveCompletedEvent.Reset();
                // 送信
                dataLinksMain.WriteData(0x03, new byte[] { 0x00 }, 2);

                // 確認
                if (DataLinksMain.ReceiveCompletedEvent.WaitOne(3000, false))
                {
                    // A failed receive or an empty reply counts as an error, and the switch below
                    // is skipped for it.
                    if (dataLinksMain.Args.Result != SerialDataReceivedResult.Success
                        || dataLinksMain.Args.ReceiveData.Length < 1)
                    {
                        modeType = -1;
                        // In a do-while loop, continue jumps to the while test, so this counts as
                        // an attempt and increments retryCnt.
                        continue;
                    }

                    // Set to 0x00 for any received reply, even one whose mode byte is not
                    // recognised below.
                    dataLinksMain.ProtocolMode = 0x00;
                    switch (dataLinksMain.Args.ReceiveData[0])
                    {
                        // 0x00 means master and stores MasterSlaveDiv 0x00; 0x10 means slave and
                        // stores 0x20, the same bit CheckProtocolMode compares with
                        // operationalMode. Any other byte leaves IsConnected unchanged and allows
                        // another attempt.
                        case 0x00: // マスター機能
                            modeType = 0;
                            dataLinksMain.IsConnected = true;
                            dataLinksMain.MasterSlaveDiv = 0x00;
                            break;
                        case 0x10: // スレーブ機能
                            modeType = 1;
                            dataLinksMain.IsConnected = true;
                            dataLinksMain.MasterSlaveDiv = 0x20;
                            break;
                        case 0x01: // 対応ファーム以前
                        default:   // エラー
                            modeType = -1;
                            break;
                    }
                }
            }
            while (retryCnt++ < retryLimit && modeType == -1);

            return modeType;
        }
        /********************************************************/
        /* 通信モード切替指示~テ゛フ゜リ画面を起動する                   */
        /********************************************************/
        /// <summary>
        /// 通信モード切替指示
        /// </summary>
        /// <returns></returns>
        public CommunicationResult SendChangeUpdateMode()
        {
            // 0x2E equals the derived 0x0E OR 0x20; this command allows five resends instead of
            // the default two.
            CommandSetting commandSetting = new CommandSetting(0x0E, null).SetResponseControlInfo(0x2E).SetMaxRetryCount(5);

            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);
            if (ret.Result == CommunicationResult.Success)
            {
                // 通信モード切替指示
                dataLinksMain.IsConnected = false;
                // After a successful switch the link is marked down and the call sleeps one second
                // before returning.
                Thread.Sleep(1000);
            }

            return ret.Result;
        }

        /********************************************************/
        /* PnP電波探索指示                                  */
        /********************************************************/
        /// <summary>
        /// PnP電波探索指示
        /// </summary>
        /// <returns></returns>
        public CommunicationResult SendPnPRetry()
        {
            byte[] sendData = new byte[] { 0x00 };

            CommandSetting commandSetting = new CommandSetting(0x1D, sendData);

            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);

            // 受信データ確認
            if (ret.Result == CommunicationResult.Success)
            {
                // Both status byte 0 and data byte 1 must be 0; shorter replies are
                // InvalidDataReceived.
                if (1 < ret.ReceiveData.Length)
                {
                    if (ret.ReceiveData[0] != 0x00 || ret.ReceiveData[1] != 0x00)
                    {
                        // 制御情報[1byte目]またはデータ部[2byte目]エラー
                        ret.Result = CommunicationResult.ErrorResponseReceived;
                    }
                }
                else
                {
                    ret.Result = CommunicationResult.InvalidDataReceived;
                }
            }

            return ret.Result;
        }

        /************************************************/
        /* スーパーキャパシタの端子電圧レベル取得指示           */
        /************************************************/
        /// <summary>
        /// スーパーキャパシタの端子電圧レベル取得指示
        /// </summary>
        /// <returns></returns>
        public CommunicationResult GetSuperCapacitorVoltageLv(out UInt16 cvLv)
        {
            cvLv = 0;
            CommandSetting commandSetting = new CommandSetting(0x1C, null);

            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);

            // 受信データ確認
            if (ret.Result == CommunicationResult.Success)
            {
                if (1 < ret.ReceiveData.Length)
                {
                    // BitConverter follows the machine's byte order; on a little-endian machine
                    // byte 0 is the low byte, so {0x34, 0x12} gives 0x1234, or 4660.
                    cvLv = BitConverter.ToUInt16(new byte[] { ret.ReceiveData[0], ret.ReceiveData[1] }, 0);
                }
                else
                {
                    ret.Result = CommunicationResult.InvalidDataReceived;
                }
            }

            return ret.Result;
        }

        /// <summary>
        /// PCE格納スロット番号取得指示
        /// </summary>
        /// <param name="slots">使用中のスロット番号</param>
        /// <returns>通信結果</returns>
        public CommunicationResult GetUseSlotNo(out IEnumerable<byte> slots)
        {
            // Stays empty when the exchange fails or the reply is too short.
            slots = Enumerable.Empty<byte>();
            CommandSetting commandSetting = new CommandSetting(0x1B, null);

            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);

            // 受信データ確認
            if (ret.Result == CommunicationResult.Success)
            {
                // Needs four bytes of slot bits; any bytes beyond the fourth are ignored.
                if (3 < ret.ReceiveData.Length)
                {
                    List<byte> slotNoList = new List<byte>();

                    byte slotNo = 0;
                    byte[] slotBitMask = new byte[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };
                    // 32 slots are numbered byte index times 8 plus bit position, lowest bit
                    // first. Example: {0x05, 0x00, 0x00, 0x80} yields slots 0, 2 and 31; all-zero
                    // bytes yield an empty list.
                    for (int index = 0; index < 4; index++)
                    {
                        for (int bitIndex = 0; bitIndex < slotBitMask.Length; bitIndex++)
                        {
                            byte dat = (byte)(ret.ReceiveData[index] & slotBitMask[bitIndex]);
                            if(dat == slotBitMask[bitIndex])
                            {
                                slotNoList.Add(slotNo);
                            }
                            slotNo++;
                        }
                    }

                    slots = slotNoList;
                }
                else
                {
                    ret.Result = CommunicationResult.InvalidDataReceived;
                }
            }

            return ret.Result;
        }

        /// <summary>
        /// PCインタフェースデバイス通信確認指示
        /// </summary>
        public bool CheckPcInterfaceDeviceLink()
        {
            CommandSetting commandSetting = new CommandSetting(0x04, null);

            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);

            // 受信データ確認
            return ret.Result != CommunicationResult.SendError && ret.Result != CommunicationResult.ReceiveTimeout && ret.Result != CommunicationResult.Disconnected;
        }

        /// <summary>
        /// PC接続モードの設定をおこなう
        /// </summary>
        public bool SetPCConnectMode(byte mode)
        {
            CommandSetting commandSetting = new CommandSetting(0x0C, new byte[] { mode });

            // 送受信
            CommandReply ret = dataLinksMain.SendReceive(commandSetting);

            // 受信データ確認
            return ret.Result != CommunicationResult.SendError && ret.Result != CommunicationResult.ReceiveTimeout && ret.Result != CommunicationResult.Disconnected;
        }

        /// <summary>
        /// ETUBE用ブロードキャスト周期設定
        /// 動画撮影を外部合図に始めることができるように、ビーコン送信を停止する。
        /// </summary>
        public bool SendBeaconOff()
        {
            CommandSetting commandSetting = new CommandSetting(0x16, null);

            CommandReply ret = dataLinksMain.SendReceive(commandSetting);

            // Success needs a reply whose byte 0 is 0; an empty reply becomes InvalidDataReceived
            // before the bool conversion.
            if (ret.Result == CommunicationResult.Success)
            {
                if (0 < ret.ReceiveData.Length)
                {
                    if (ret.ReceiveData[0] != 0)
                    {
                        ret.Result = CommunicationResult.ErrorResponseReceived;
                    }
                }
                else
                {
                    ret.Result = CommunicationResult.InvalidDataReceived;
                }
            }

            return ret.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// Uses its own event and reply holder, LedReceiveCompletedEvent and LedRepryCommandData,
        /// instead of SendReceive. The reply must carry control byte 0x39, which is 0x19 OR 0x20,
        /// and status byte 0 equal to 0. Up to three sends, with no pause between them; the loop
        /// stops at the first success.
        /// </summary>
        public bool SendLedOn()
        {
            bool isResult = false;
            int retryCount = 0;

            do
            {
                // Reset first, so a signal left from an earlier LED reply cannot satisfy this
                // wait.
                DataLinksMain.LedReceiveCompletedEvent.Reset();

                // LedOnコマンドを送信
                dataLinksMain.WriteData(0x19, null, 1);

                // Led応答データを受信
                bool waitResult = DataLinksMain.LedReceiveCompletedEvent.WaitOne(3000, false);

                if (waitResult)
                {
                    // A missing reply object, a failed receive or null data all count as failure
                    // and lead to another send.
                    if (dataLinksMain.LedRepryCommandData == null
                        || dataLinksMain.LedRepryCommandData.Result != SerialDataReceivedResult.Success
                        || dataLinksMain.LedRepryCommandData.ReceiveData == null)
                    {
                        isResult = false;
                    }
                    else
                    {
                        if (dataLinksMain.LedRepryCommandData.ControlInfo == 0x39
                            && 0 < dataLinksMain.LedRepryCommandData.ReceiveData.Length
                            && dataLinksMain.LedRepryCommandData.ReceiveData[0] == 0x00)
                        {
                            isResult = true;
                        }
                        else
                        {
                            isResult = false;
                        }
                    }
                }

                if (isResult)
                {
                    break;
                }
            }
            while(retryCount++ < 2);

            return isResult;
        }

        /// <summary>
        /// Mirrors SendLedOn with command 0x18 and expected reply byte 0x38 (0x18 OR 0x20): up to
        /// three sends, a 3000 ms wait each and no pause between attempts.
        /// </summary>
        public bool SendLedOff()
        {
            bool isResult = false;

            int retryCount = 0;

            do
            {
                DataLinksMain.LedReceiveCompletedEvent.Reset();

                // LedOFFコマンドを送信
                dataLinksMain.WriteData(0x18, null, 1);

                // Led応答データを受信
                bool waitResult = DataLinksMain.LedReceiveCompletedEvent.WaitOne(3000, false);

                if (waitResult)
                {
                    if (dataLinksMain.LedRepryCommandData == null
                        || dataLinksMain.LedRepryCommandData.Result != SerialDataReceivedResult.Success
                        || dataLinksMain.LedRepryCommandData.ReceiveData == null)
                    {
                        isResult = false;
                    }
                    else
                    {
                        // Checking the control byte keeps a late reply to the LED-on command,
                        // 0x39, from being taken as success here.
                        if (dataLinksMain.LedRepryCommandData.ControlInfo == 0x38
                            && 0 < dataLinksMain.LedRepryCommandData.ReceiveData.Length
                            && dataLinksMain.LedRepryCommandData.ReceiveData[0] == 0x00)
                        {
                            isResult = true;
                        }
                        else
                        {
                            isResult = false;
                        }
                    }
                }

                if (isResult)
                {
                    break;
                }
            }
            while (retryCount++ < 2);

            return isResult;
        }

    }
}
