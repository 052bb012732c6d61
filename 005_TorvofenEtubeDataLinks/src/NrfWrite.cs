/*
 * Sends a firmware image to a wireless module over the shared data link, using a DFU command
 * sequence that waits for each reply before moving on. SendUpdateData subscribes
 * dataLink_ReceivedData to the link's ReceivedData event. It then runs start, initialize,
 * notification request, block transfer, end check, validation and activate-and-reset in that
 * order, and restarts the whole sequence with a system reset when a step fails. The senders and
 * the receive handler share state through ManualResetEvent fields, the acknowledged-block list,
 * the last command response and the reset flags. A sender resets its event, transmits, and blocks
 * until the handler sets that event or the timeout passes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Text;
using System.Timers;

using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;

using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Every call to SendUpdateData overwrites the slot number, events, counter and lists held in
    /// fields, so two calls running at once on one instance would share that state.
    /// </summary>
    public class NrfWrite
    {
        #region 定数
        /// <summary>send data size</summary>
        private const int FW_PACKET_SIZE = 9;
        /// <summary>firmware data size</summary>
        private const int FW_PACKET_FIRMWARE_DATA_SIZE = 7;
        /// <summary>check sum start address every</summary>
        private const int FW_BLOCK_SIZE = 112;

        /// <summary>not timeout retry</summary>
        private const int ERROR_SEQUENCE_ERROR = -1;

        private const byte PARAM_SEND_NOTIFICATION = 4;

        /// <summary>
        /// These values are byte 2 of an F2 00 message. 17 marks a per-block receipt notification
        /// that carries a 4-byte address. The sequence 16, 3, 1 in bytes 2 to 4 marks the
        /// end-of-data reply.
        /// </summary>
        private const byte PARAM_RECEIVE_DATA_PACKET = 17;
        private const byte PARAM_RECEIVE_DATA_PACKET_END_1 = 16;
        private const byte PARAM_RECEIVE_DATA_PACKET_END_2 = 3;
        private const byte PARAM_RECEIVE_DATA_PACKET_END_3 = 1;

        /// <summary>
        /// Wait times are in milliseconds for WaitOne. sendCommandReceive can repeat each wait up
        /// to six times, so a StartDFU with no reply takes about 24 seconds to fail.
        /// </summary>
        private const int TIMEOUT_START_DFU = 4000;
        private const int TIMEOUT_INITIALIZE_DFU = 1000;
        private const int TIMEOUT_PACKET_RECEIPT_NOTIFICATION_REQUEST = 1000;
        private const int TIMEOUT_DATA_PACKET = 1000;
        private const int TIMEOUT_VALIDATE_FIRMWARE = 1000;
        private const int TIMEOUT_ACTIVATE_IMAGE_AND_RESET_NRF = 4000;
        private const int TIMEOUT_ACTIVATE_IMAGE_AND_RESET_DFU = 5000;

        private const int NO_SETTING = -1;
        #endregion

        #region プロパティ
        /// <summary>
        /// This is the shared sequence counter. sendStartDfu and sendResetSystem set it to 0 and
        /// place it in their command directly, and sendReportReceivedImageSize resets it after
        /// reading. Every other packet takes its number through sendSeqNo.
        /// </summary>
        private byte seqNo = 0;

        /// <summary>
        /// You must add 1 as SequenceNO. when you rollover from 0xff, you return to 0x00.
        /// </summary>
        private byte sendSeqNo
        {
            // Reading this property has a side effect: it advances the counter before returning
            // it. Right after seqNo = 0, the first read gives 1, and 0xFF wraps to 0x00.
            get
            {
                if (seqNo == 0xFF)
                {
                    seqNo = 0x00;
                }
                else
                {
                    seqNo++;
                }
                return seqNo;
            }
        }
        #endregion

        /// <summary>
        /// FW bulk transmission notification
        /// </summary>
        private ManualResetEvent dataPacketNotificationMRE;

        /// <summary>
        /// Data end
        /// </summary>
        private ManualResetEvent dataPacketEndResponseMRE;

        /// <summary>
        /// Start DFU MRE
        /// </summary>
        private ManualResetEvent startDfuMRE;

        /// <summary>
        /// Initialize DFU parameters
        /// </summary>
        private ManualResetEvent initializeDfuParametersMRE;

        /// <summary>
        /// Firmware validation
        /// </summary>
        private ManualResetEvent validateFirmwareMRE;

        /// <summary>
        /// Restart confirmation request
        /// </summary>
        private ManualResetEvent reportReceivedImageSizeMRE;

        /// <summary>
        /// Notification request setting
        /// </summary>
        private ManualResetEvent packetReceiptNotificationRequestMRE;

        /// <summary>
        /// Firmware application validation completion report command
        /// </summary>
        private ManualResetEvent activeImageAndResetDfuMRE;

        /// <summary>
        /// Firmware application validation completion report command
        /// </summary>
        private ManualResetEvent activeImageAndResetAppMRE;

        /// <summary>
        /// System restart notification
        /// </summary>
        private ManualResetEvent resetSystemMRE;

        /// <summary>
        /// Holds block indices (reported address / 112) that the device has acknowledged, with no
        /// duplicates. sendDataPacket takes index count + 1 as proof that block count is already
        /// stored.
        /// </summary>
        private List<int> receiveCheckSumList;
        /// <summary>
        /// Slot number to handle
        /// </summary>
        private byte slotNo;

        /// <summary>
        /// Receive data save buffer
        /// </summary>
        private byte[] receiveDataArray;

        /// <summary>
        /// Reset transmission state
        /// if true App mode with System Reset
        /// </summary>
        private bool isSendResetSystem;

        /// <summary>
        /// Communication result
        /// </summary>
        private enum NrfCommunicationResult
        {
            /// <summary>
            /// Retry makes SendUpdateData start again with a system reset while attempts remain.
            /// Error ends the update at once with CommunicationResult.Error.
            /// </summary>
            Success = 0,
            Retry = 1,
            Error = 2,
        };

        /// <summary>
        /// 0xFF2211 app mode start command received? (After receiving system reset transmission)
        /// </summary>
        private bool isAppStartNotification;

        /// <summary>
        /// Update Nordic Firmware with MDDL Firmware command
        /// Initialize-data to send updated files and returns the result
        /// </summary>
        /// <param name="firmwareData">Firmware data</param>
        /// <param name="type">Firmware type</param>
        /// <param name="_slotNo">Slot number</param>
        /// <param name="sdFWID">SD firmware id</param>
        /// <returns>Result</returns>
        public CommunicationResult SendUpdateData(byte[] firmwareData,
                                                    DfuFirmwareTypes type,
                                                    byte _slotNo,
                                                    byte[] sdFWID)
        {
            // The slot is stored first because every send and every version query addresses the
            // unit through this field.
            slotNo = _slotNo;

            // Gives fresh unsignaled events, an empty block list and a zero counter before the
            // handler is subscribed.
            initParameter();

            CommunicationResult result = CommunicationResult.Error;

            // The image is split once, and every retry pass reuses the same block list.
            List<NrfSendData> listSendData = createData(firmwareData);
            byte dfuType = (byte)type;

            int retryCount = 0;
            try
            {
                // The handler stays subscribed for the whole update and turns each reply into a
                // signal for the waiting step. The finally block unsubscribes it even when the
                // loop is left by return or exception.
                EtubeDataLinksMain.Instance.DataLinksMain.ReceivedData += new EventHandler<AbsSerialDataReceivedEventArgs>(dataLink_ReceivedData);

                #region 送信処理
                // Allows up to four passes (retryCount 0 to 3). Any failed step increments the
                // count and restarts from the top.
                while (retryCount <= 3)
                {
                    //-----------
                    // 送信前処理
                    //-----------
                    if (retryCount > 0)
                    {
                        Log.ApplicationLog("Data send retry:" + retryCount);

                        //初期化
                        initParameter();
                        // From the second pass on, a system reset is sent before StartDFU. If the
                        // reset fails, that attempt is used up and the other steps are not tried.
                        if (!sendResetSystem(type))
                        {
                            retryCount++;
                            continue;
                        }
                    }

                    //----------
                    //更新開始
                    //----------
                    //DFU mode start
                    if (!sendStartDfu(dfuType, firmwareData.Length))
                    {
                        retryCount++;
                        continue;
                    }

                    //----------------------
                    // トランスポート情報送信
                    //----------------------
                    if (!sendInitializeDfu(firmwareData, sdFWID))
                    {
                        retryCount++;
                        continue;
                    }

                    // 通知要求設定
                    if (!sendNotification())
                    {
                        retryCount++;
                        continue;
                    }

                    //------------
                    // FW送信
                    //------------
                    UpdateRemainingTime.Instace.IsStop = false;

                    // Retry comes back when a resend position cannot be read, the end reply is
                    // missing, validation fails, or activation gets no reply. Error comes back on
                    // a lost connection or a failed version check after activation, and it stops
                    // all further attempts.
                    var sendDataPacketResult = sendDataPacket(dfuType, listSendData, type);
                    if (sendDataPacketResult == NrfCommunicationResult.Retry)
                    {
                        retryCount++;
                        continue;
                    }
                    else if (sendDataPacketResult == NrfCommunicationResult.Error)
                    {
                        return CommunicationResult.Error;
                    }

                    result = CommunicationResult.OK;
                    break;
                }
                #endregion
            }
            finally
            {
                // Removing a newly created delegate works because delegates with the same target
                // and method compare equal.
                EtubeDataLinksMain.Instance.DataLinksMain.ReceivedData -= new EventHandler<AbsSerialDataReceivedEventArgs>(dataLink_ReceivedData);

                //初期化
                initParameter();
            }

            // Stays Error when all four passes fail.
            return result;
        }

        #region 送信
        /// <summary>
        /// Send data packet
        /// </summary>
        /// <param name="sendDataList">Data to send transfer data list</param>
        /// <param name="dfuType">Firmware type</param>
        /// <returns>Result</returns>
        private NrfCommunicationResult sendDataPacket(byte dfuType, List<NrfSendData> sendDataList, DfuFirmwareTypes type)
        {
            // isRetry records that the last wait timed out and a resend was made from the reported
            // address. retryLoopCount is the block to send when the next notification arrives.
            bool isRetry = false;
            int retryLoopCount = 0;

            //各パケットの距離確認パケットが届いているかの確認
            for (int count = 0; count < sendDataList.Count; count++)
            {
                //1パケット目と2パケット目は通知パケットを受け取らない
                if (count == 0 || count == 1)
                {
                    // Blocks 0 and 1 go out back to back with no wait, so two blocks are in flight
                    // before any receipt is required.
                    sendDataPacket(dfuType, sendDataList[count]);
                    continue;
                }

                //１パケット目～2パケット目まで送信した場合
                while (receiveCheckSumList.Contains(count + 1) == false)
                {
                    // A dropped link ends the update with Error instead of Retry.
                    if (!EtubeDataLinksMain.Instance.DataLinksMain.IsConnected)
                    {
                        return NrfCommunicationResult.Error;
                    }
                    // 次のブロック送信前にsleepする
                    dataPacketNotificationMRE.Reset();
                    if (dataPacketNotificationMRE.WaitOne(TIMEOUT_DATA_PACKET))
                    {
                        // After a resend, the next notification sends the block after the resumed
                        // one and moves count forward, so the for loop carries on from there.
                        // Example: a reported size of 250 gives retryLoopCount 3, so block 3 is
                        // sent here and count becomes 4.
                        if (isRetry)
                        {
                            sendDataPacket(dfuType, sendDataList[retryLoopCount]);
                            count = retryLoopCount + 1;
                        }
                        isRetry = false;
                        //受信できていたら次のパケットを送信する
                        break;
                    }
                    #region ブロック毎送信確認
                    //通知が来ない場合は再送処理を行う
                    isRetry = true;

                    Log.ApplicationLog("Timeout data packet receive");

                    //現行の受信サイズを確認する
                    int lastImageSize = sendReportReceivedImageSize();
                    // A failed size query restarts the whole update rather than guessing where to
                    // resume.
                    if (lastImageSize == ERROR_SEQUENCE_ERROR)
                    {
                        return NrfCommunicationResult.Retry;
                    }
                    //受信したアドレスから再送処理を開始する。
                    //112バイトは情報量(セットで送信する最大量)+2である。
                    sendDataPacketRetry(dfuType, lastImageSize, sendDataList);
                    // The resend above restarts inside block lastImageSize / 112, and this records
                    // the following block for the next notification. Example: 250 bytes received
                    // means block 2 at offset 26, so chunks 4 to 15 are resent and retryLoopCount
                    // becomes 3.
                    retryLoopCount = lastImageSize / FW_BLOCK_SIZE + 1;
                    #endregion
                }
                // Block count is skipped when the device has already reported index count + 1,
                // meaning it holds that block.
                if (receiveCheckSumList.Contains(count + 1) == false)
                {
                    sendDataPacket(dfuType, sendDataList[count]);
                }
            }
            //送信終了後通知確認
            return sendDataPacketAfter(type);
        }

        /// <summary>
        /// After sending data packet
        /// </summary>
        /// <param name="type">Firmware type</param>
        /// <returns>Judgment</returns>
        private NrfCommunicationResult sendDataPacketAfter(DfuFirmwareTypes type)
        {
            //送信終了通知が来るまでループさせる
            dataPacketEndResponseMRE.Reset();
            // Waits one second for the end reply, which the handler signals on F2 00 10 03 01. If
            // it never arrives, the whole update is retried.
            bool ack = dataPacketEndResponseMRE.WaitOne(TIMEOUT_DATA_PACKET);
            if (ack == false)
            {
                Log.ApplicationLog("Error DataPacket End");
                return NrfCommunicationResult.Retry;
            }

            //ファームウェア検査
            if (sendValidateFirmware() == false)
            {
                Log.ApplicationLog("Error Validate Firmware");
                return NrfCommunicationResult.Retry;
            }

            //インストール開始時に再起動を行う
            NrfCommunicationResult result = sendActivateImageAndReset(type);
            // The activation result is passed on unchanged, so its Error or Retry reaches
            // SendUpdateData directly.
            return result;
        }
        #endregion

        #region データ作成
        /// <summary>
        /// Splits the image into blocks of up to sixteen 7-byte chunks (112 bytes). Example: 250
        /// bytes give 35 full chunks plus 5 bytes. That makes two full blocks and a third block of
        /// 4 chunks, whose last chunk ends in two 0xFF bytes. Empty input gives an empty list.
        /// </summary>
        private List<NrfSendData> createData(byte[] firmwareData)
        {
            List<NrfSendData> sendDataList = new List<NrfSendData>();

            List<byte[]> oneBlock = new List<byte[]>();

            //　送信セットデータ格納の配列
            byte[] sendData = new byte[FW_PACKET_FIRMWARE_DATA_SIZE];

            // blockCount counts chunks in the current block, and blockDataCount counts bytes in
            // the current chunk.
            int blockCount = 0;
            int blockDataCount = 0;
            for (int i = 0; i < firmwareData.Length; i++)
            {
                if (blockDataCount < FW_PACKET_FIRMWARE_DATA_SIZE)
                {
                    sendData[blockDataCount] = firmwareData[i];
                    blockDataCount++;
                }

                //7バイト毎にリストに挿入
                if (blockDataCount == FW_PACKET_FIRMWARE_DATA_SIZE)
                {
                    oneBlock.Add(sendData);
                    // Each new chunk starts filled with 0xFF, so any bytes the final partial chunk
                    // does not reach stay 0xFF.
                    sendData = new byte[]{
                        0xFF, 0xFF, 0xFF, 0xFF,
                        0xFF, 0xFF, 0xFF
                    };
                    blockDataCount = 0;
                    blockCount++;
                }

                //16セット次第送信データリストに挿入し、配列を確保しなおす
                if (blockCount == 16)
                {
                    // Sixteen chunks close a block, and a new chunk list is started for the next
                    // one.
                    NrfSendData data = new NrfSendData();
                    data.FirmwareData = oneBlock;
                    sendDataList.Add(data);

                    blockCount = 0;
                    oneBlock = new List<byte[]>();
                }

                //バイト配列の最終が余りが出た場合、7バイトに満たない分は0xFF埋めを行う
                if (i == firmwareData.Length - 1)
                {
                    // On the last byte, only a non-empty remainder becomes a final block. An image
                    // that is an exact multiple of 112 bytes, such as 224, therefore gets no empty
                    // trailing block.
                    if (oneBlock.Count != 0 || blockDataCount != 0)
                    {
                        // A partial chunk is added only if it holds at least one byte.
                        if (blockDataCount != 0)
                        {
                            oneBlock.Add(sendData);
                        }

                        NrfSendData data = new NrfSendData();
                        data.FirmwareData = oneBlock;

                        sendDataList.Add(data);
                    }

                }
            }
            return sendDataList;
        }
        #endregion

        #region コマンド送信・受信
        /// <summary>
        /// 任意コマンド送信確認（送信完了まで待つ）
        /// Timeout時にretryCountがMAXになるまで送信する
        /// </summary>
        /// <param name="command">送信コマンド</param>
        /// <param name="timeout">timeout時間</param>
        /// <param name="maxRetryCount">最大送信リトライ回数</param>
        /// <param name="commandName">送信するコマンド名称</param>
        /// <param name="targetMRE">受信待ちをするイベント</param>
        /// <returns>送信の結果</returns>
        private bool sendCommandReceive(byte[] command, int timeout, int maxRetryCount, string commandName, ManualResetEvent targetMRE)
        {
            // The do-while sends once, then retries while retryCount++ < maxRetryCount. With
            // maxRetryCount 5 that means up to six sends, each with its own timeout, and the same
            // command bytes (sequence number included) go out on every try.
            int retryCount = 0;
            do
            {
                if (retryCount > 0)
                {
                    Log.WarningLog(commandName + " Retry " + retryCount + "/" + maxRetryCount + "...");
                }
                //送信
                targetMRE.Reset();
                // The event was reset just before this send, so only a reply handled after it can
                // release the wait.
                EtubeDataLinksMain.Instance.DataLinksMain.SendDCASRawPacketCommand(command, slotNo);

                if (targetMRE.WaitOne(timeout))
                {
                    return true;
                }
            }
            while (retryCount++ < maxRetryCount);

            return false;
        }

        /// <summary>
        /// DFU mode開始送信
        /// </summary>
        /// <param name="dfuType">送信ファームタイプ</param>
        /// <param name="imageSize">イメージサイズ</param>
        /// <returns>結果</returns>
        private bool sendStartDfu(byte dfuType, int imageSize)
        {
            // Starts a new sequence at 0 and puts 0 into this command, so the next sendSeqNo read
            // gives 1.
            seqNo = 0;
            // BitConverter writes the image size in the machine's byte order, low byte first on
            // little-endian hosts, and all four bytes go into the command.
            byte[] size = BitConverter.GetBytes(imageSize);

            byte[] command = new byte[]{
                0xF0, seqNo, 
                0x01, dfuType, 
                size[0], size[1], size[2],size[3]
            };
            return sendCommandReceive(command, TIMEOUT_START_DFU, 5, "StartDFU", startDfuMRE);
        }

        /// <summary>
        /// トランスポート情報送信
        /// </summary>
        /// <param name="firmwareData">ファームデータ</param>
        /// <param name="sdFWID">SD firmware id</param>
        /// <returns>結果</returns>
        private bool sendInitializeDfu(byte[] firmwareData, byte[] sdFWID)
        {
            var fm = new NordicFirmware();
            // The CRC-16-CCITT runs over the whole image starting from 0xFFFF. Only its first two
            // bytes and the first two bytes of sdFWID go into the command, so sdFWID must hold at
            // least two bytes.
            byte[] byteCrc16 = BitConverter.GetBytes(fm.Crc16ccitt(0xFFFF, firmwareData, firmwareData.Length));

            byte[] command = new byte[]{
                0xF0, sendSeqNo,
                0x02, sdFWID[0], sdFWID[1], byteCrc16[0], byteCrc16[1]
            };

            return sendCommandReceive(command, TIMEOUT_INITIALIZE_DFU, 5, "Initialize DFU Parameters", initializeDfuParametersMRE);
        }

        /// <summary>
        /// 通知要求設定
        /// </summary>
        /// <returns>結果</returns>
        private bool sendNotification()
        {
            byte[] command = new byte[]{
                0xF0, sendSeqNo,
                0x08, PARAM_SEND_NOTIFICATION
            };
            return sendCommandReceive(command, TIMEOUT_PACKET_RECEIPT_NOTIFICATION_REQUEST, 5, "Packet Recept Notification Request", packetReceiptNotificationRequestMRE);
        }
        #endregion

        #region 送信処理
        /// <summary>
        /// パケットの送信
        /// </summary>
        /// <param name="blockData">送信データ</param>
        private void sendDataPacket(byte dfuType, NrfSendData blockData)
        {
            //分割パケットの送信
            byte[] packet = new byte[FW_PACKET_SIZE];
            // Each chunk becomes one 9-byte packet: 0xF8, a new sequence number, then the 7 data
            // bytes. The packets go out one after another without waiting for any reply.
            for (int count = 0; count < blockData.FirmwareData.Count; count++)
            {
                packet[0] = 0xF8;
                packet[1] = sendSeqNo;
                for (int firmwareCount = 0; firmwareCount < FW_PACKET_FIRMWARE_DATA_SIZE; firmwareCount++)
                {
                    packet[firmwareCount + 2] = blockData.FirmwareData[count][firmwareCount];
                }
                EtubeDataLinksMain.Instance.DataLinksMain.SendDCASRawPacketCommand(packet, slotNo);
            }
        }

        /// <summary>
        /// 再送信用
        /// </summary>
        /// <param name="dfuType">FW様のインデックス</param>
        /// <param name="address">受信したアドレス</param>
        private void sendDataPacketRetry(byte dfuType, int address, List<NrfSendData> sendDataList)
        {
            //(現在の受信アドレス ÷ 112(ブロックプロックのデータ数) 切り捨て)でFW格納のリストの引数がわかる
            int sendDataListAddress = address / FW_BLOCK_SIZE;

            //(現在の受信アドレス % 112 の引数で7阻塞含めて何バイトの情報が取れてるかわかる
            int addressNear = address % FW_BLOCK_SIZE;

            // An offset of 0 sends the whole block. Otherwise chunks whose start offset (count *
            // 7) is below the offset are skipped. Example: offset 26 skips chunks 0 to 3 and
            // resends chunks 4 to 15.
            if (addressNear == 0)
            {
                sendDataPacket(dfuType, sendDataList[sendDataListAddress]);
            }
            else
            {
                NrfSendData sendData = sendDataList[sendDataListAddress];

                //分割パケットの送信
                byte[] packet = new byte[FW_PACKET_SIZE];


                for (int count = 0; count < sendData.FirmwareData.Count; count++)
                {
                    if (count * FW_PACKET_FIRMWARE_DATA_SIZE < addressNear) continue;

                    packet[0] = 0xF8;
                    packet[1] = sendSeqNo;
                    for (int firmwareCount = 0; firmwareCount < FW_PACKET_FIRMWARE_DATA_SIZE; firmwareCount++)
                    {
                        packet[firmwareCount + 2] = sendData.FirmwareData[count][firmwareCount];
                    }
                    EtubeDataLinksMain.Instance.DataLinksMain.SendDCASRawPacketCommand(packet, slotNo);
                }
            }
        }

        /// <summary>
        /// ファームウェア検査
        /// </summary>
        /// <returns>結果</returns>
        private bool sendValidateFirmware()
        {
            byte[] command = new byte[]{
                0xF0, sendSeqNo, 
                0x04
            };

            return sendCommandReceive(command, TIMEOUT_VALIDATE_FIRMWARE, 5, "Validate Firmware", validateFirmwareMRE);
        }

        /// <summary>
        /// Firmware Image activation and reboot
        /// </summary>
        /// <returns>Result</returns>
        private NrfCommunicationResult sendActivateImageAndReset(DfuFirmwareTypes type)
        {
            // App updates wait 4 seconds for the activation reply, and every other type waits 5
            // seconds.
            var time = type == DfuFirmwareTypes.App ? TIMEOUT_ACTIVATE_IMAGE_AND_RESET_NRF : TIMEOUT_ACTIVATE_IMAGE_AND_RESET_DFU;

            byte[] command = new byte[]{
                0xF0, sendSeqNo, 
                0x05
            };

            // For App, the wait is on the event set by the 0x40 0x40 message. For other types, it
            // is on the event set by 0x32 0x22 0x01 when no reset command is pending.
            bool result = type == DfuFirmwareTypes.App ? sendCommandReceive(command, time, 5, "Activate Image and Reset", activeImageAndResetAppMRE) :
                sendCommandReceive(command, time, 5, "Activate Image and Reset", activeImageAndResetDfuMRE);

            //BTR-DN110 START
            //MDDLのファームウェア更新直後の場合、DFUのコマンドは正しく受信できるが、APPのコマンドが処理されないタイミングがある
            //これを回避するために、BT-DN110（D-Fly使用時の）の場合はコマンド送信に失敗した場合再度値を取得を行う。
            if (result == false && type == DfuFirmwareTypes.App)
            {
                // When App activation gets no reply, five version values (selectors 0, 1, 2, 4 and
                // 5) are read to judge the unit's state directly.
                var mddlFwVersion = EtubeDataLinksDccCommand.GetFWVersion(slotNo, new byte[] { 0x00 });
                var mddlBlVersion = EtubeDataLinksDccCommand.GetFWVersion(slotNo, new byte[] { 0x01 });
                var nrfFwVersion = EtubeDataLinksDccCommand.GetFWVersion(slotNo, new byte[] { 0x02 });

                var mddlDfuFwVersion = EtubeDataLinksDccCommand.GetFWVersion(slotNo, new byte[] { 0x04 });
                var mddlDfuBlVersion = EtubeDataLinksDccCommand.GetFWVersion(slotNo, new byte[] { 0x05 });

                // If any of the five queries fails, the update ends with Error.
                if (mddlFwVersion.Item1 != CommunicationResult.OK ||
                    mddlBlVersion.Item1 != CommunicationResult.OK ||
                    nrfFwVersion.Item1 != CommunicationResult.OK ||
                    mddlDfuFwVersion.Item1 != CommunicationResult.OK ||
                    mddlDfuBlVersion.Item1 != CommunicationResult.OK)
                {
                    return NrfCommunicationResult.Error;
                }

                // Positive values from the first three queries count as a finished activation and
                // return Success.
                if (mddlFwVersion.Item1 == CommunicationResult.OK && mddlFwVersion.Item2.ToInteger() > 0 &&
                    mddlBlVersion.Item1 == CommunicationResult.OK && BitConverter.ToInt16(mddlBlVersion.Item3, 0) > 0 &&
                    nrfFwVersion.Item1 == CommunicationResult.OK && nrfFwVersion.Item2.ToInteger() > 0)
                {
                    return NrfCommunicationResult.Success;
                }

                // If instead only the last two are positive, Error is returned. When neither set
                // is positive, the method falls through to Retry.
                if (mddlDfuFwVersion.Item1 == CommunicationResult.OK && mddlDfuFwVersion.Item2.ToInteger() > 0 &&
                    mddlDfuBlVersion.Item1 == CommunicationResult.OK && BitConverter.ToInt16(mddlDfuBlVersion.Item3, 0) > 0)
                {
                    return NrfCommunicationResult.Error;
                }
            }
            //BTR-DN110 END

            return result ? NrfCommunicationResult.Success : NrfCommunicationResult.Retry;
        }
        #endregion

        #region NrfWriteローカルメソッド
        /// <summary>
        /// Sets the counter to 0, replaces every event with a new unsignaled one, empties the block
        /// list and clears isSendResetSystem. It is called before the first pass, before each retry
        /// and in finally, so each pass starts with no signaled events and no acknowledged blocks.
        /// </summary>
        private void initParameter()
        {
            seqNo = 0;

            dataPacketNotificationMRE = new ManualResetEvent(false);
            dataPacketEndResponseMRE = new ManualResetEvent(false);
            startDfuMRE = new ManualResetEvent(false);
            initializeDfuParametersMRE = new ManualResetEvent(false);
            validateFirmwareMRE = new ManualResetEvent(false);
            reportReceivedImageSizeMRE = new ManualResetEvent(false);
            packetReceiptNotificationRequestMRE = new ManualResetEvent(false);
            activeImageAndResetDfuMRE = new ManualResetEvent(false);
            activeImageAndResetAppMRE = new ManualResetEvent(false);
            resetSystemMRE = new ManualResetEvent(false);

            //　受信チェックサムのリスト（再送信用に初期化しておく）
            receiveCheckSumList = new List<int>();

            //　リセット状態
            isSendResetSystem = false;
        }

        /// <summary>
        /// System Reset応答
        /// </summary>
        /// <param name="type">Firmware updating target</param>
        /// <returns>Result</returns>
        private bool sendResetSystem(DfuFirmwareTypes type)
        {
            // The reset command carries sequence 0, the same as StartDFU, which sets seqNo to 0
            // again itself.
            seqNo = 0;
            byte[] command = new byte[]{
                0xF0, seqNo,
                0x06
            };

            //BTR-DN110場合は更新直後のリトライ時で2秒以上かかる場合がある
            //リトライ頻度を時間を伸ばして調整する
            int timeout = type == DfuFirmwareTypes.MDDLDeviceDFU ? TIMEOUT_START_DFU : TIMEOUT_ACTIVATE_IMAGE_AND_RESET_DFU;
            
            // While this is true, the handler sends either reset message to resetSystemMRE and
            // records which form arrived in isAppStartNotification. Without it, those messages
            // would be taken as activation replies.
            isSendResetSystem = true;

            bool result = sendCommandReceive(command, TIMEOUT_START_DFU, 5, "Reset System", resetSystemMRE);

            // When the reply came in the 0x40 0x40 form, the unit's update state is also set to
            // false, and the method's result then depends on that call.
            if (result == true && isAppStartNotification == true)
            {
                result = EtubeDataLinksDccCommand.SetUpdateState(slotNo, false, TIMEOUT_START_DFU);
            }

            // Cleared afterwards so that later reset messages go to the activation events again.
            isSendResetSystem = false;

            return result;
        }

        /// <summary>
        /// 受信済みイメージサイズの確認（再送時に使用）
        /// </summary>
        /// <returns>送信済みイメージサイズ</returns>
        private int sendReportReceivedImageSize()
        {
            // This command carries sequence 0 instead of a value from sendSeqNo.
            byte[] command = new byte[]{
                0xF0, 0x00,
                0x07
            };

            if (sendCommandReceive(command, TIMEOUT_VALIDATE_FIRMWARE, 5, "Report Received Image Size", reportReceivedImageSizeMRE))
            {
                // Bytes 5 to 8 of the stored response hold the received size. A response shorter
                // than 9 bytes, or no reply at all, gives -1. Example: bytes FA 00 00 00 read as
                // 250 on a little-endian host.
                if (receiveDataArray.Length >= 9)
                {
                    // The counter goes back to 0, so the resent packets that follow start again at
                    // sequence 1.
                    seqNo = 0;
                    byte[] word = new byte[] { receiveDataArray[5], receiveDataArray[6], receiveDataArray[7], receiveDataArray[8] };
                    return BitConverter.ToInt32(word, 0);
                }
            }
            return ERROR_SEQUENCE_ERROR;
        }
        #endregion

        /// <summary>
        /// Runs on whatever thread raises ReceivedData, and only sets events and fields that the
        /// blocked sender reads. The lambda is invoked immediately, so the body runs synchronously.
        /// </summary>
        protected virtual void dataLink_ReceivedData(object sender, AbsSerialDataReceivedEventArgs e)
        {
            Action action = () =>
            {
                if (e.ReceiveData == null) return;

                #region 自動送信応答
                if (e.ReceiveData[0] == 0xF2 &&
                    e.ReceiveData[1] == 0x00)
                {
                    if (e.ReceiveData[2] == PARAM_RECEIVE_DATA_PACKET)
                    {
                        // Bytes 3 to 6 hold the address, and address / 112 is the number of
                        // complete blocks. Example: 224 gives 2.
                        if (e.ReceiveData.Length > 6)
                        {
                            Byte[] word = new Byte[] { e.ReceiveData[3], e.ReceiveData[4], e.ReceiveData[5], e.ReceiveData[6] };
                            //（現在の受信アドレス ÷ 112(ブロックプロックのデータ数) 切り捨て)でFW格納のリストの引数がわかる
                            int blockCheckSum = BitConverter.ToInt32(word, 0) / FW_BLOCK_SIZE;

                            // A repeated index neither grows the list nor signals, so only new
                            // progress releases a waiting sender.
                            if (this.receiveCheckSumList.Contains(blockCheckSum) == false)
                            {
                                this.receiveCheckSumList.Add(blockCheckSum);
                                // 次のブロックを送信したいので
                                this.dataPacketNotificationMRE.Set();
                            }
                        }
                    }
                    if (e.ReceiveData[2] == PARAM_RECEIVE_DATA_PACKET_END_1 &&
                        e.ReceiveData[3] == PARAM_RECEIVE_DATA_PACKET_END_2 &&
                        e.ReceiveData[4] == PARAM_RECEIVE_DATA_PACKET_END_3)
                    {
                        this.dataPacketEndResponseMRE.Set();
                    }
                }
                #endregion

                #region コマンド応答
                // Command replies are F2 00 10 with the echoed opcode in byte 3 and 0x01 in byte
                // 4. Any other byte 4 stores nothing and sets no event, so the sender times out
                // and resends. The end reply F2 00 10 03 01 also matches here and is stored, but
                // it sets no event in this block.
                if (e.ReceiveData[0] == 0xF2 &&
                    e.ReceiveData[1] == 0x00 &&
                    e.ReceiveData[2] == 0x10 &&
                    e.ReceiveData[4] == 0x01)
                {
                    // The response is stored before any event is set, so
                    // sendReportReceivedImageSize reads this response once its event fires.
                    this.receiveDataArray = e.ReceiveData;

                    if (e.ReceiveData[3] == 0x01)
                    {
                        this.startDfuMRE.Set();
                    }

                    //Initialize DFU Parameters
                    if (e.ReceiveData[3] == 0x02)
                    {
                        this.initializeDfuParametersMRE.Set();
                    }

                    //Validate Firmware
                    if (e.ReceiveData[3] == 0x04)
                    {
                        this.validateFirmwareMRE.Set();
                    }

                    //Report Received Image Size
                    if (e.ReceiveData[3] == 0x07)
                    {
                        this.reportReceivedImageSizeMRE.Set();
                    }

                    //Packet Receipt Notification Request
                    if (e.ReceiveData[3] == 0x08)
                    {
                        this.packetReceiptNotificationRequestMRE.Set();
                    }
                }
                #endregion

                #region System Reset
                // BT-DN110 firmware 0.3.3まで
                if (e.ReceiveData[0] == 0x32 && e.ReceiveData[1] == 0x22 && e.ReceiveData[2] == 0x01)
                {
                    if (isSendResetSystem == true)
                    {
                        isAppStartNotification = false;
                        this.resetSystemMRE.Set();
                    }
                    else
                    {
                        this.activeImageAndResetDfuMRE.Set();
                    }
                }

                // BT-DN110 firmare 0.3.4まで
                if (e.ReceiveData[0] == 0x40 && e.ReceiveData[1] == 0x40)
                {
                    // System Reset
                    if (isSendResetSystem == true)
                    {
                        isAppStartNotification = true;
                        this.resetSystemMRE.Set();
                    }
                    else
                    {
                        this.activeImageAndResetAppMRE.Set();
                    }
                }
                #endregion
            };

            action();
        }
    }

    /// <summary>
    /// 送信データ格納用のデータ構造
    /// </summary>
    class NrfSendData
    {
        /// <summary>
        /// Holds chunks of exactly 7 bytes, at most 16 per block, as built by createData.
        /// </summary>
        public List<Byte[]> FirmwareData { get; set; }
    }
}
