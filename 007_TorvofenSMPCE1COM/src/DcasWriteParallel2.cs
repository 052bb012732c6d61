/*
 * Splits a firmware image into 64-byte packets and streams them to the device as a pipeline in
 * which every packet is sent as a data command and then needs a separate transfer-start command.
 * SendUpdateData drives the send loop on the calling thread. dataLink_ReceivedData is subscribed
 * to DataLinksMain.ReceivedData only while a send is running, and it moves the pipeline forward by
 * setting per-packet ManualResetEvents and shared flags such as needRetry. A data command may be
 * sent ahead of the acknowledgements for earlier packets. A checksum timeout or a recoverable NAK
 * rewinds the loop to the first unacknowledged packet and resends its write address first, while
 * any other NAK ends the attempt. A whole attempt, starting with FwWriter.StartupDataSend, is made
 * up to four times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Torvofen.EtubeCommons;

namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// DCAS2i向け書き込み処理
    /// </summary>
    public class DcasWriteParallel2
    {
        private DataLinksMain dataLinksMain;
        private FwWriter fwWriter;

        /// <summary>
        /// Limit for each sendPending wait, 60 seconds; when it runs out, only a log line is
        /// written.
        /// </summary>
        private const int TIMEOUT = 60 * 1000;
        /// <summary>
        /// Running sequence byte shared by data and transfer-start commands; each command takes the
        /// next value from GetTogglePacketNumber, so it wraps from 0xFF to 0.
        /// </summary>
        private byte packetNumber;
        /// <summary>
        /// Counts checksum ACKs; only every second ACK credits a packet, so the packet with
        /// DataIndex n is credited when the count reaches 2n.
        /// </summary>
        private int clearCheckSumCnt = 0;
        private byte[] fwDataArray;
        private List<DcasWriteData> dcasWriteDataList;
        /// <summary>
        /// Raised by a packet's timeout handler or by a recoverable NAK; sendData reads it to
        /// rewind, and receivedCheckSumAck drops ACKs while it is set.
        /// </summary>
        private bool needRetry = false;
        private bool isReceivedImpossibleComplement = false;                          // 完了不可能
        /// <summary>
        /// Set by receivedCheckSumAck when the final packet's ACK is credited; sendData and
        /// isSuccessRetryLastData wait on it.
        /// </summary>
        private ManualResetEvent lastDataMRE;
        /// <summary>
        /// Gates dataLink_ReceivedData, so replies to the startup commands of an attempt are
        /// ignored.
        /// </summary>
        private bool isUpdateDataSending = false;
        /// <summary>
        /// Retry count per list index, cleared on each attempt; going past 5 for one index ends the
        /// attempt with SendError.
        /// </summary>
        private Dictionary<int, int> retryDict;

        /// <summary>
        /// DCAS2i向け書き込み処理
        /// </summary>
        /// <param name="_dataLinksMain">共通リンク</param>
        /// <param name="_fwDataArray">ファームウェアデータ</param>
        public DcasWriteParallel2(DataLinksMain _dataLinksMain, byte[] _fwDataArray)
        {
            this.dataLinksMain = _dataLinksMain;
            this.fwDataArray = _fwDataArray;
            fwWriter = new FwWriter(this.dataLinksMain);
            lastDataMRE = new ManualResetEvent(false);
            retryDict = new Dictionary<int, int>();
        }

        /// <summary>
        /// 更新データ送信
        /// </summary>
        /// <returns>通信結果</returns>
        public CommunicationResult SendUpdateData()
        {
            // The packet list is built once and reused by all attempts; initParam resets its state
            // before each one.
            createDcasWriteData();
            CommunicationResult result = CommunicationResult.SendError;
            try
            {
                // Subscribed before anything is sent, so no reply is missed; the finally block
                // unsubscribes on every exit, exceptions included.
                dataLinksMain.ReceivedData += this.dataLink_ReceivedData;

                // An attempt is repeated when startup fails, or when sendData fails while the link
                // is still connected; after four failures the last result is returned.
                for (int i = 0; i < 4; i++)
                {
                    if (i > 0)
                    {
                        dataLinksMain.ApplicationLog("Data send retry:" + i.ToString());
                    }
                    initParam();
                    //FW更新開始要求/更新中フラグ、ブートフラグの送信
                    result = fwWriter.StartupDataSend(fwDataArray, false, false);
                    if (result != CommunicationResult.Success)
                    {
                        continue;
                    }
                    // Set only after startup succeeds, so replies to the startup commands never
                    // reach the ACK and NAK logic.
                    isUpdateDataSending = true;
                    result = sendData();
                    if (result == CommunicationResult.Success || !fwWriter.IsConnected())
                    {
                        break;
                    }
                }
                return result;
            }
            finally
            {
                dataLinksMain.ReceivedData -= this.dataLink_ReceivedData;
            }
        }

        /// <summary>
        /// DCAS2i向けの書き込みデータリスト作成
        /// </summary>
        private void createDcasWriteData()
        {
            // Cuts fwDataArray into 64-byte blocks with 1-based DataIndex values, each carrying a
            // byte-wrapping sum of its bytes. The whole-image sum goes to AllCheckSum without the
            // padding. An empty array yields no blocks and an AllCheckSum of 0.
            dcasWriteDataList = new List<DcasWriteData>();

            int cnt = 0;
            byte checkSum = 0;
            byte writeAllCheckSum = 0;
            byte[] writeData = new byte[64];
            for (int i = 0; i < fwDataArray.Length; i++)
            {
                writeData[cnt] = fwDataArray[i];
                writeAllCheckSum += fwDataArray[i];
                checkSum += fwDataArray[i];
                cnt++;
                if (cnt == 64)
                {
                    int index = (i + 1) / 64;
                    var d = new DcasWriteData(index, writeData, checkSum, this.dataLinksMain);
                    dcasWriteDataList.Add(d);
                    writeData = new byte[64];
                    checkSum = 0;
                    cnt = 0;
                }
                // A short final block is filled with 0xFF, and that padding is added to its own
                // checksum.
                if (i == fwDataArray.Length - 1 && cnt != 0)
                {
                    for (int j = cnt; j < 64; j++)
                    {
                        writeData[j] = 0xFF;
                        checkSum += 0xFF;
                    }
                    // Example: 130 bytes give full blocks 1 and 2 at i=63 and i=127; at i=129 cnt
                    // is 2, so 62 bytes are padded and index is 130/64+1 = 3.
                    int index = (i + 1) / 64 + 1;
                    var d = new DcasWriteData(index, writeData, checkSum, this.dataLinksMain);
                    dcasWriteDataList.Add(d);
                }
            }

            this.dataLinksMain.AllCheckSum = writeAllCheckSum;
        }

        /// <summary>
        /// Resets all per-attempt state, including every packet's flags and events, so a new
        /// attempt starts from packet 0 with packet number 0.
        /// </summary>
        private void initParam()
        {
            needRetry = false;
            isReceivedImpossibleComplement = false;
            isUpdateDataSending = false;
            clearCheckSumCnt = 0;
            packetNumber = 0;
            lastDataMRE.Reset();
            retryDict.Clear();
            for (int i = 0; i < dcasWriteDataList.Count; i++)
            {
                dcasWriteDataList[i].Reset();
            }
        }

        /// <summary>
        /// Rounds the ACK counter down to an even value and drops a half-counted pair, for example
        /// 7 becomes 6, so that after a retry the next two ACKs credit one packet together.
        /// </summary>
        private void formatClearCheckSumCnt()
        {
            if (clearCheckSumCnt % 2 != 0)
            {
                clearCheckSumCnt -= 1;
            }
        }


        #region sendData() and subroutine

        /// <summary>
        /// Walks the packet list with index i. Packets 0 and 1 are sent at once; each later packet
        /// is sent once sendPending's gates open. Transfer-starts for packets after the first
        /// normally come from receivedCheckSumAck. When needRetry is raised, i jumps back to the
        /// first packet whose transfer was sent but not acknowledged. After the loop the method
        /// waits 3 s for the final ACK and then falls back to isSuccessRetryLastData.
        /// </summary>
        private CommunicationResult sendData()
        {
            // Marks that the resent packet's transfer-start must be issued from this loop rather
            // than by receivedCheckSumAck.
            bool isRetryNeedTransfer = false;

            for (int i = 0; i < dcasWriteDataList.Count; i++)
            {
                if (!fwWriter.IsConnected())
                {
                    return CommunicationResult.Disconnected;
                }

                if (isReceivedImpossibleComplement)
                {
                    return CommunicationResult.SendError;
                }

                if (needRetry)
                {
                    // CheckSum受信済みフラグfalseを探す
                    int targetIndex = dcasWriteDataList.FindIndex(d => d.IsSentTransfer && !d.IsReceivedCheckSum);
                    // A pending retry with no sent-but-unacknowledged packet ends the attempt with
                    // SendError.
                    if (targetIndex > -1)
                    {
                        if (retryDict.ContainsKey(targetIndex))
                        {
                            retryDict[targetIndex] = retryDict[targetIndex] + 1;
                            // The count starts at 1 on the first rewind, so the sixth rewind to
                            // the same index fails the attempt.
                            if (retryDict[targetIndex] > 5)
                            {
                                return CommunicationResult.SendError;
                            }
                        }
                        else
                        {
                            retryDict.Add(targetIndex, 1);
                        }
                        dataLinksMain.ApplicationLog("retry sequence:" + retryDict[targetIndex]);

                        // When the write-address command fails, needRetry stays set, so a later
                        // pass picks the same target again and adds to its count.
                        if (!isSuccessSendWriteAddress(targetIndex))
                        {
                            continue;
                        }
                        i = targetIndex;
                        // A rewind to packet 0 restarts the sequence: i = -1 makes the next pass
                        // send packet 0 through sendDataFirst, which issues its own
                        // transfer-start. retrySetDcasWriteDataList only resets packets at least
                        // two past its argument, so these three calls reset packet 2 onward while
                        // packets 0 and 1 keep their state.
                        if (i == 0)
                        {
                            needRetry = false;
                            retrySetDcasWriteDataList(0);
                            retrySetDcasWriteDataList(1);
                            retrySetDcasWriteDataList(2);
                            i = -1;
                            continue;
                        }
                    }
                    else
                    {
                        return CommunicationResult.SendError;
                    }
                    needRetry = false;
                    isRetryNeedTransfer = true;
                    // Packets from targetIndex+2 onward are reset; the loop then resends packet i
                    // = targetIndex below.
                    retrySetDcasWriteDataList(targetIndex);
                }

                // タイムアウトバックアップの設定
                if (i < dcasWriteDataList.Count - 1)
                {
                    // StartMonitoringTimeout fires this handler when the packet's ACK is late. It
                    // raises needRetry and opens the gates at index i. The lambda reads the shared
                    // loop variable i when it fires, which is why it checks i against Count. The
                    // last packet gets no handler, so its timeout raises nothing and the wait on
                    // lastDataMRE covers it.
                    dcasWriteDataList[i].TimeoutCheckSum += (o, e) =>
                    {
                        this.needRetry = true;
                        this.formatClearCheckSumCnt();
                        if (i < this.dcasWriteDataList.Count)
                        {
                            this.dcasWriteDataList[i].TriggerTransferEndBefore2MRE.Set();
                            this.dcasWriteDataList[i].TriggerTransferStartBefore1MRE.Set();
                        }
                    };
                }


                // 送信＆待機
                if (i == 0)
                {
                    sendDataFirst();
                }
                else if (i == 1)
                {
                    sendDataSecond();
                    // When packet 1 is the resent packet, its transfer-start is sent here with the
                    // number used for its data command.
                    if (isRetryNeedTransfer)
                    {
                        sendTransferRetrySequence(1);
                        isRetryNeedTransfer = false;
                    }
                }
                else
                {
                    // Blocks until the earlier packets have progressed far enough; see
                    // sendPending.
                    sendPending(i);
                    // A retry or abort raised during the wait undoes the loop increment, so the
                    // checks at the top of the loop handle it with the same i.
                    if (needRetry || isReceivedImpossibleComplement)
                    {
                        i--;
                        continue;
                    }
                    packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
                    dcasWriteDataList[i].TransferPacketNumber = packetNumber;
                    fwWriter.SendDataPacket(packetNumber, dcasWriteDataList[i].DataIndex, dcasWriteDataList[i].FwDataArray, dcasWriteDataList[i].CheckSum, false);
                    // Releases receivedCheckSumAck, which waits up to 3 s on this before it sends
                    // this packet's transfer-start.
                    dcasWriteDataList[i].NotificationSendUpdateData();
                    if (isRetryNeedTransfer)
                    {
                        sendTransferRetrySequence(i);
                        isRetryNeedTransfer = false;
                    }
                    if (i == 4)
                    {
                        UpdateRemainingTime.Instace.IsStop = false;
                    }
                    updateProgress(i);
                }
            }

            // 最終データ用WaitHandler
            bool isSuccess = lastDataMRE.WaitOne(3000);
            if (!isSuccess)
            {
                isSuccess = isSuccessRetryLastData();
            }
            return isSuccess ? CommunicationResult.Success : CommunicationResult.SendError;
        }

        /// <summary>
        /// Sends the flash write address for a packet before it is sent again. DataIndex is
        /// 1-based, so for example DataIndex 3 gives block 2 and the address 2*64 + 0x4000 =
        /// 0x4080. BitConverter turns it into 4 bytes in machine byte order, which is little-endian
        /// on common platforms.
        /// </summary>
        private bool isSuccessSendWriteAddress(int index)
        {
            int addressIndex = dcasWriteDataList[index].DataIndex - 1;
            int address = fwWriter.GetwriteAddress(addressIndex);
            byte[] data = BitConverter.GetBytes(address);

            CommunicationResult result = dataLinksMain.InstanceFirmware.SendWriteAddress(data, false);
            return result == CommunicationResult.Success;
        }

        /// <summary>
        /// Packet 0 always uses packet number 0, and its transfer-start follows at once with the
        /// next number because no earlier ACK exists to trigger it. Timeout monitoring is started
        /// through BeginInvoke, so this method does not block on the wait.
        /// </summary>
        private void sendDataFirst()
        {
            packetNumber = 0x00;
            dcasWriteDataList[0].TransferPacketNumber = packetNumber;
            fwWriter.SendDataPacket(packetNumber, dcasWriteDataList[0].DataIndex, dcasWriteDataList[0].FwDataArray, dcasWriteDataList[0].CheckSum, false);
            dcasWriteDataList[0].NotificationSendUpdateData();
            packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
            fwWriter.SendTransferStart(packetNumber, dcasWriteDataList[0].TransferPacketNumber);
            dcasWriteDataList[0].IsSentTransfer = true;

            Action del = () =>
            {
                dcasWriteDataList[0].StartMonitoringTimeout();
            };
            del.BeginInvoke(null, null);
        }

        /// <summary>
        /// Packet 1 gets no transfer-start here; receivedCheckSumAck sends it when packet 0 is
        /// acknowledged, after waiting for this method's NotificationSendUpdateData.
        /// </summary>
        private void sendDataSecond()
        {
            packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
            dcasWriteDataList[1].TransferPacketNumber = packetNumber;
            fwWriter.SendDataPacket(packetNumber, dcasWriteDataList[1].DataIndex, dcasWriteDataList[1].FwDataArray, dcasWriteDataList[1].CheckSum, false);
            dcasWriteDataList[1].NotificationSendUpdateData();

            Action del = () =>
            {
                dcasWriteDataList[1].StartMonitoringTimeout();
            };
            del.BeginInvoke(null, null);
        }

        /// <summary>
        /// Issues the transfer-start for a resent packet, pointing at the packet number its data
        /// command used, and restarts its ACK timeout asynchronously.
        /// </summary>
        private void sendTransferRetrySequence(int i)
        {
            packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
            fwWriter.SendTransferStart(packetNumber, dcasWriteDataList[i].TransferPacketNumber);

            Action del = () =>
            {
                dcasWriteDataList[i].StartMonitoringTimeout();
            };
            del.BeginInvoke(null, null);
        }

        /// <summary>
        /// Resets every packet from retryIndex+2 to the end and skips retryIndex and retryIndex+1.
        /// Example with 6 packets and retryIndex 1: packets 3, 4 and 5 are reset.
        /// </summary>
        private void retrySetDcasWriteDataList(int retryIndex)
        {
            for (int i = retryIndex; i < dcasWriteDataList.Count; i++)
            {
                if (i < retryIndex + 2)
                {
                    continue;
                }
                dcasWriteDataList[i].Reset();
            }
        }

        /// <summary>
        /// Resends the write address, the data and the transfer-start of the final packet, and
        /// waits 3 s each time for lastDataMRE, until success or until its retry count goes past 5.
        /// Starting from 0 this allows six tries; coming in at 5 from the main loop allows one;
        /// above 5 allows none and returns false. A failed write-address command still uses up a
        /// try.
        /// </summary>
        private bool isSuccessRetryLastData()
        {
            bool result = false;
            int index = dcasWriteDataList.Count - 1;
            // The count is kept if this index is already in retryDict, which happens when the last
            // packet was retried in the main loop.
            if (!retryDict.ContainsKey(index))
            {
                retryDict.Add(index, 0);
            }
            formatClearCheckSumCnt();
            while (!result && retryDict[index] <= 5)
            {
                retryDict[index] = retryDict[index] + 1;
                dataLinksMain.ApplicationLog("retry sequence:" + retryDict[index]);
                lastDataMRE.Reset();

                if (!isSuccessSendWriteAddress(index))
                {
                    continue;
                }
                clearCheckSumCnt--;
                packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
                dcasWriteDataList[index].TransferPacketNumber = packetNumber;
                fwWriter.SendDataPacket(packetNumber, dcasWriteDataList[index].DataIndex, dcasWriteDataList[index].FwDataArray, dcasWriteDataList[index].CheckSum, false);
                packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
                fwWriter.SendTransferStart(packetNumber, dcasWriteDataList[index].TransferPacketNumber);
                result = lastDataMRE.WaitOne(3000);
            }
            return result;
        }

        /// <summary>
        /// The TriggerTransferEndBefore2MRE wait opens when packet i-2's transfer-end arrives. From
        /// i=3 on, the method also waits for TriggerTransferStartBefore1MRE, which opens once
        /// packet i-1's transfer-start is sent. The timeout handler and an abort NAK also set both
        /// events to release the wait. A timeout only writes a log line, and sending goes on.
        /// </summary>
        private void sendPending(int i)
        {
            bool isSuccess = dcasWriteDataList[i].TriggerTransferEndBefore2MRE.WaitOne(DcasWriteParallel2.TIMEOUT);
            if (!isSuccess)
            {
                dataLinksMain.ApplicationLog("!!! Timeout TriggerTransferEndBefore2MRE");
            }
            if (i >= 3)
            {
                isSuccess = dcasWriteDataList[i].TriggerTransferStartBefore1MRE.WaitOne(DcasWriteParallel2.TIMEOUT);
                if (!isSuccess)
                {
                    dataLinksMain.ApplicationLog("!!! Timeout TriggerTransferStartBefore1MRE");
                }
            }
        }

        /// <summary>
        /// Example: i=10 with a 600-byte image reports (640, 600, 600); only the second value is
        /// capped at the image length.
        /// </summary>
        private void updateProgress(int i)
        {
            if (dataLinksMain.UpdateProgress != null)
            {
                dataLinksMain.UpdateProgress(i * 64, Math.Min((i * 64), fwDataArray.Length), fwDataArray.Length);
            }
        }

        #endregion

        /// <summary>
        /// Sorts replies by control-info bits and payload bytes; the tests run in order, and
        /// anything that matches none is ignored.
        /// </summary>
        private void dataLink_ReceivedData(object sender, AbsSerialDataReceivedEventArgs e)
        {
            if (!isUpdateDataSending)
            {
                return;
            }
            if ((e.ControlInfo & 0x0b) == 0x0b && e.ReceiveData.Length > 2 && e.ReceiveData[1] == 0xC0)
            {
                // 転送完了通知（等時性IN/OUT:CALLBACK/Data-1）
                receivedTransferEnd(e.ReceiveData);
            }
            else if ((e.ControlInfo & 0x88) == 0x88 && e.ReceiveData.Length > 1 && e.ReceiveData[0] == 0x31)
            {
                // CheckSumAck（リアルタイムOUT:ACK/Data-0）
                receivedCheckSumAck();
            }
            else if ((e.ControlInfo & 0x88) == 0x88 && e.ReceiveData.Length > 1 && e.ReceiveData[0] == 0x32)
            {
                // CheckSumNak
                receivedCheckSumNak(e.ReceiveData);
            }
        }

        /// <summary>
        /// Finds the first unacknowledged packet whose transfer-start pointed at the packet number
        /// in byte 2 of the reply. It then opens the gate of the packet two places later, so for
        /// example the transfer-end for list index 3 releases sendPending(5).
        /// </summary>
        private void receivedTransferEnd(byte[] receiveData)
        {
            int index = dcasWriteDataList.FindIndex(d => d.TransferPacketNumber == receiveData[2] && !d.IsReceivedCheckSum);
            if (index > -1)
            {
                int referencingIndex = index + 2;
                if (referencingIndex < dcasWriteDataList.Count)
                {
                    dcasWriteDataList[referencingIndex].TriggerTransferEndBefore2MRE.Set();
                }
                else
                {
                    // 後ろ2つ分は送信が終わっているため、ハンドラ処理をどうしようと自由
                }
            }
            else
            {
                // おそらく、transfer_EndのACK. どうすることもできない
            }
        }

        /// <summary>
        /// Counts ACKs and credits one packet for every two. When the count reaches an even 2n, the
        /// packet with DataIndex n is marked acknowledged and its timeout wait ends. The
        /// transfer-start of packet n+1 is then sent, which also opens packet n+2's start gate.
        /// Example: the sixth ACK credits DataIndex 3 and starts DataIndex 4.
        /// </summary>
        private void receivedCheckSumAck()
        {
            if (needRetry)
            {
                // リトライ中なので、受信したACKは無視
                return;
            }
            clearCheckSumCnt++;

            // 取りこぼしCheckSumACK対応のため、2つに1個取る
            if (clearCheckSumCnt % 2 == 0)
            {
                int index = dcasWriteDataList.FindIndex(d => d.DataIndex == clearCheckSumCnt / 2);
                if (index > -1)
                {
                    dcasWriteDataList[index].IsReceivedCheckSum = true;
                    dcasWriteDataList[index].NotificationReceivedCheckSum();

                    int nextIndex = dcasWriteDataList.FindIndex(d => d.DataIndex == dcasWriteDataList[index].DataIndex + 1);
                    if (nextIndex > -1)
                    {
                        // If packet n+1's data command has not been sent within 3 s, the method
                        // returns without starting its transfer or marking it sent.
                        if (!dcasWriteDataList[nextIndex].WaitSendUpdateData())
                        {
                            return;
                        }
                        packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
                        fwWriter.SendTransferStart(packetNumber, dcasWriteDataList[nextIndex].TransferPacketNumber);

                        if (nextIndex + 1 < dcasWriteDataList.Count)
                        {
                            dcasWriteDataList[nextIndex + 1].TriggerTransferStartBefore1MRE.Set();
                        }

                        // Makes the packet a candidate for sendData's rewind search until its ACK
                        // is credited.
                        dcasWriteDataList[nextIndex].IsSentTransfer = true;
                        Action del = () =>
                        {
                            dcasWriteDataList[nextIndex].StartMonitoringTimeout();
                        };
                        del.BeginInvoke(null, null);
                    }

                    // The final packet's ACK releases the wait at the end of sendData or in
                    // isSuccessRetryLastData.
                    if (dcasWriteDataList[index].DataIndex == dcasWriteDataList[dcasWriteDataList.Count - 1].DataIndex)
                    {
                        lastDataMRE.Set();
                    }
                }
                else
                {
                    // 不正なACKとみなして何もしない。
                }
            }
        }

        private void receivedCheckSumNak(byte[] receiveData)
        {
            // The codes 0x02, 0x05 and 0x0A in byte 1 raise needRetry. Any other code marks the
            // attempt as unable to complete and sets every event of every packet, so the waits in
            // sendData, sendPending, StartMonitoringTimeout and receivedCheckSumAck all return at
            // once.
            if (receiveData[1] == 0x02 || receiveData[1] == 0x05 || receiveData[1] == 0x0A)
            {
                formatClearCheckSumCnt();

                // At present, we are able to correspond to error of purpose "02","05","0A".
                needRetry = true;
            }
            else
            {
                dataLinksMain.ApplicationLog("Receive Can't Completion");
                isReceivedImpossibleComplement = true;
                for (int i = 0; i < dcasWriteDataList.Count; i++)
                {
                    dcasWriteDataList[i].TriggerTransferEndBefore2MRE.Set();
                    dcasWriteDataList[i].TriggerTransferStartBefore1MRE.Set();
                    dcasWriteDataList[i].NotificationReceivedCheckSum();
                    dcasWriteDataList[i].NotificationSendUpdateData();
                }
            }
        }
    }


    /// <summary>
    /// 書き込みデータ
    /// </summary>
    /// <remarks>実際に書き込むデータは最大で64byte</remarks>
    class DcasWriteData
    {
        /// <summary>
        /// StartMonitoringTimeout raises this on its own thread when the ACK wait runs out;
        /// sendData adds the handlers.
        /// </summary>
        public event EventHandler TimeoutCheckSum = null;

        private int dataIndex;
        /// <summary>64byteデータ束Index</summary>
        public int DataIndex
        {
            get { return dataIndex; }
        }

        private byte[] fwDataArray;   //64byte毎のfwDataArray
        /// <summary>64byte毎の転送データ</summary>
        public byte[] FwDataArray
        {
            get { return fwDataArray; }
        }

        private byte checkSum;
        /// <summary>64byte毎のチェックサム値</summary>
        public byte CheckSum
        {
            get { return checkSum; }
        }

        private byte transferPacketNumber;
        /// <summary>パケットシーケンス</summary>
        public byte TransferPacketNumber
        {
            get { return transferPacketNumber; }
            set { transferPacketNumber = value; }
        }

        private ManualResetEvent triggerUpdateDataSend_Before2TransferEndMRE;
        /// <summary>更新データ送信(2つ前分の転送完了通知受信後起動用トリガ)</summary>
        public ManualResetEvent TriggerTransferEndBefore2MRE
        {
            get { return triggerUpdateDataSend_Before2TransferEndMRE; }
        }

        private ManualResetEvent triggerUpdateDataSend_Before1TransferStartMRE;
        /// <summary>更新データ送信(1つ前分の転送開始要求後起動用トリガ)</summary>
        public ManualResetEvent TriggerTransferStartBefore1MRE
        {
            get { return triggerUpdateDataSend_Before1TransferStartMRE; }
        }

        /// <summary>
        /// Set by NotificationReceivedCheckSum and waited on by StartMonitoringTimeout.
        /// </summary>
        private ManualResetEvent triggerTransfer_ReceivedCheckSumMRE;

        private bool isSentTransfer;
        /// <summary>転送要求送信済み</summary>
        public bool IsSentTransfer
        {
            get { return isSentTransfer; }
            set { isSentTransfer = value; }
        }

        private bool isReceivedCheckSum;
        /// <summary>CheckSum受信済み</summary>
        public bool IsReceivedCheckSum
        {
            get { return isReceivedCheckSum; }
            set { isReceivedCheckSum = value; }
        }

        /// <summary>
        /// Set once this packet's data command is sent; WaitSendUpdateData waits up to 3 s for it.
        /// </summary>
        private ManualResetEvent triggerTransfer_SendUpdateDataMRE;
        private DataLinksMain dataLinksMain;

        /// <summary>
        /// 書き込みデータ初期化
        /// </summary>
        /// <param name="_dataIndex">DataIndex</param>
        /// <param name="_fwDataArray">fwDataArray</param>
        /// <param name="_checkSum">CheckSum</param>
        /// <param name="_dataLinksMain">共通リンク</param>
        public DcasWriteData(int _dataIndex, byte[] _fwDataArray, byte _checkSum, DataLinksMain _dataLinksMain)
        {
            this.dataIndex = _dataIndex;
            this.fwDataArray = _fwDataArray;
            this.checkSum = _checkSum;

            triggerUpdateDataSend_Before2TransferEndMRE = new ManualResetEvent(false);
            triggerUpdateDataSend_Before1TransferStartMRE = new ManualResetEvent(false);
            triggerTransfer_ReceivedCheckSumMRE = new ManualResetEvent(false);
            triggerTransfer_SendUpdateDataMRE = new ManualResetEvent(false);
            dataLinksMain = _dataLinksMain;
        }

        /// <summary>
        /// CkeckSum受信完了通知
        /// </summary>
        public void NotificationReceivedCheckSum()
        {
            triggerTransfer_ReceivedCheckSumMRE.Set();
        }

        public void NotificationSendUpdateData()
        {
            this.triggerTransfer_SendUpdateDataMRE.Set();
        }

        public bool WaitSendUpdateData()
        {
            return this.triggerTransfer_SendUpdateDataMRE.WaitOne(3000);
        }

        /// <summary>
        /// CheckSum受信タイムアウト監視開始
        /// </summary>
        /// <remarks>CheckSum受信のACKだけ受け取れなくて、falseのままリトライしないパターンの処理</remarks>
        public void StartMonitoringTimeout()
        {
            // DataIndex 1 and 2 get 25 s to be acknowledged, and later packets get 3 s.
            int timeout = dataIndex < 3 ? 25000 : 3000;
            bool isSuccess = triggerTransfer_ReceivedCheckSumMRE.WaitOne(timeout);
            if (!isSuccess && TimeoutCheckSum != null)
            {
                TimeoutCheckSum(this, new EventArgs());
            }
        }

        /// <summary>
        /// プロパティ初期化(リトライ時用)
        /// </summary>
        public void Reset()
        {
            // Clears flags and all four events, but keeps the data, checksum, packet number and
            // TimeoutCheckSum subscribers.
            isSentTransfer = false;
            isReceivedCheckSum = false;
            triggerUpdateDataSend_Before2TransferEndMRE.Reset();
            triggerUpdateDataSend_Before1TransferStartMRE.Reset();
            triggerTransfer_ReceivedCheckSumMRE.Reset();
            triggerTransfer_SendUpdateDataMRE.Reset();
        }
    }
}
