/*
 * Writes a firmware image to the device as numbered 64-byte blocks, in a pipeline where each
 * block's transfer start follows the acknowledgement of the block two places earlier.
 * SendUpdateData splits the image, subscribes to received data and makes up to four attempts, each
 * a startup exchange followed by sendData. sendData sends the data packets in order. The receive
 * handler reacts to acknowledgements and transfer ends by sending transfer starts and releasing
 * the waits of later blocks. Timeout monitors running in the background and negative replies set
 * needRetry, which makes the loop resend the address and restart from the first unacknowledged
 * block.
 */
using Torvofen.EtubeCommons;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Torvofen.SMPCE1COM
{
    public class Dcas2iWriteParallel2
    {
        private readonly DataLinksMain dataLinksMain;
        private FwWriter fwWriter;
        private readonly bool isBootPatch;
        /// <summary>
        /// Shared counter that is toggled through GetTogglePacketNumber before every data packet
        /// and every transfer start, both by the sending loop and by the receive handler.
        /// </summary>
        private byte packetNumber;

        private byte[] fwDataArray;

        /// <summary>
        /// Rebuilt on each SendUpdateData call; list position i holds the block with DataIndex i +
        /// 1.
        /// </summary>
        private List<Dcas2iWriteData> dcasWriteDataList;

        /// <summary>
        /// Set by a checksum timeout or by a retryable negative reply. The sending loop then runs
        /// its retry branch, and acknowledgements are ignored while the flag is set.
        /// </summary>
        private bool needRetry;
        /// <summary>
        /// Set by a negative reply that is not retryable; sendData then returns SendError before it
        /// handles another block.
        /// </summary>
        private bool isReceivedImpossibleComplement;

        /// <summary>
        /// Released only by the acknowledgement of the last block; sendData waits on it after the
        /// loop.
        /// </summary>
        private ManualResetEvent lastDataMRE;
        /// <summary>
        /// Keeps the receive handler idle until the startup exchange of the current attempt has
        /// succeeded.
        /// </summary>
        private bool isUpdateDataSending;

        /// <summary>
        /// Counts retries per list position within one attempt.
        /// </summary>
        private Dictionary<int, int> retryDict;

        public Dcas2iWriteParallel2(DataLinksMain _dataLinksMain, byte[] _fwDataArray, bool _isBootPatch)
        {
            this.dataLinksMain = _dataLinksMain;
            this.fwDataArray = _fwDataArray;
            this.isBootPatch = _isBootPatch;
            this.fwWriter = new FwWriter(dataLinksMain);
            this.lastDataMRE = new ManualResetEvent(false);
            retryDict = new Dictionary<int, int>();
        }

        /// <summary>
        /// Returns the result of the last attempt made. After a failed attempt, another follows
        /// only while fwWriter still reports a connection, with four attempts at most.
        /// </summary>
        public CommunicationResult SendUpdateData()
        {
            createDcasWriteData();

            CommunicationResult ret = CommunicationResult.SendError;

            try
            {
                // The handler is removed in finally, so it stays attached only for this call, even
                // when an attempt throws.
                dataLinksMain.ReceivedData += new EventHandler<AbsSerialDataReceivedEventArgs>(this.dataLink_ReceivedData);

                for (int i = 0; i < 4; i++)
                {
                    if (i > 0)
                    {
                        dataLinksMain.ApplicationLog.Invoke("Data send retry:" + i);
                    }

                    // Every attempt starts clean: flags, packet number, retry counts and every
                    // block's events are reset.
                    initParam();

                    ret = fwWriter.StartupDataSend(fwDataArray, true, isBootPatch);

                    if (ret != CommunicationResult.Success)
                    {
                        dataLinksMain.ApplicationLog.Invoke("StartupDataSend Fail");
                        continue;
                    }

                    isUpdateDataSending = true;
                    ret = sendData();

                    if (ret == CommunicationResult.Success)
                    {
                        break;
                    }

                    if (!fwWriter.IsConnected())
                    {
                        break;
                    }
                }

                return ret;
            }
            finally
            {
                dataLinksMain.ReceivedData -= new EventHandler<AbsSerialDataReceivedEventArgs>(this.dataLink_ReceivedData);
            }
        }

        /// <summary>
        /// Splits fwDataArray into 64-byte blocks with an 8-bit wrapping sum each. Example: 130
        /// bytes give DataIndex 1 at i = 63 and DataIndex 2 at i = 127; the last 2 bytes plus 62
        /// pad bytes make DataIndex 3. An empty array gives no blocks.
        /// </summary>
        private void createDcasWriteData()
        {

            dcasWriteDataList = new List<Dcas2iWriteData>();
            int j = 0;
            byte checkSum = 0;
            byte allCheckSum = 0;

            byte[] writeArray = new byte[64];

            for (int i = 0; i < fwDataArray.Length; i++)
            {
                writeArray[j] = fwDataArray[i];
                // The total checksum sums only the image bytes, not the padding, and is stored on
                // the shared link object.
                allCheckSum += fwDataArray[i];

                checkSum += fwDataArray[i];
                j++;

                //データ　64byte
                if (j == 64)
                {
                    // i + 1 is a multiple of 64 here, so the first full block gets index 1.
                    int index = (i + 1) / 64;
                    Dcas2iWriteData dcasWrite = new Dcas2iWriteData(index, writeArray, checkSum, dataLinksMain);
                    dcasWriteDataList.Add(dcasWrite);

                    writeArray = new byte[64];
                    checkSum = 0;
                    j = 0;
                }

                //64byte に満たないデータ数
                if (i == fwDataArray.Length - 1 && j != 0)
                {
                    // Padding runs only when the last byte leaves a block partly filled; for a
                    // length that is a multiple of 64, j is already 0. The 0xFF pad bytes are
                    // added to the block checksum.
                    for (int l = j; l < 64; l++)
                    {
                        writeArray[l] = 0xFF;
                        checkSum += 0xFF;
                    }

                    // The partial block follows the (i + 1) / 64 full blocks, hence the + 1.
                    int index = (i + 1) / 64 + 1;
                    Dcas2iWriteData dcasWrite = new Dcas2iWriteData(index, writeArray, checkSum, dataLinksMain);
                    dcasWriteDataList.Add(dcasWrite);
                }
            }

            dataLinksMain.AllCheckSum = allCheckSum;
        }

        private void initParam()
        {
            needRetry = false;
            isReceivedImpossibleComplement = false;
            isUpdateDataSending = false;

            packetNumber = 0x00;
            lastDataMRE.Reset();

            retryDict.Clear();

            for (int i = 0; i < dcasWriteDataList.Count; i++)
            {
                dcasWriteDataList[i].Reset();
            }
        }

        /// <summary>
        /// Walks the blocks in order and returns Success once the last block is confirmed. The
        /// retry branch and the i-- after an interrupted wait move i backwards, so a block can be
        /// visited more than once, while acknowledged blocks are skipped.
        /// </summary>
        private CommunicationResult sendData()
        {
            bool first_errorResend = false;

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

                if (dcasWriteDataList[i].IsReceivedCheckSum)
                {
                    continue;
                }

                if (needRetry)
                {
                    // The block to resend is the first one whose transfer start went out but which
                    // has no acknowledgement yet.
                    int retryIndex = dcasWriteDataList.FindIndex(d => d.IsSentTransfer && !d.IsReceivedCheckSum);

                    if (retryIndex > -1)
                    {
                        if (retryDict.ContainsKey(retryIndex))
                        {
                            retryDict[retryIndex]++;

                            // The first retry of a position stores 1, so the attempt ends on the
                            // sixth retry of the same position.
                            if (retryDict[retryIndex] > 5)
                            {
                                return CommunicationResult.SendError;
                            }
                        }
                        else
                        {
                            retryDict.Add(retryIndex, 1);
                        }

                        dataLinksMain.ApplicationLog.Invoke("retry sequence:" + retryDict[retryIndex] + " RetryDataIndex:" + dcasWriteDataList[retryIndex].DataIndex);

                        // If the address cannot be sent, needRetry stays set and the retry branch
                        // runs again on a later loop step.
                        bool ret = isSuccessSendWriteAddress(retryIndex, isBootPatch);

                        if (ret)
                        {
                            i = retryIndex;

                            // A retry of the first block restarts the pipeline: the first three
                            // blocks are reset, and i = -1 makes the next step i = 0, which takes
                            // the sendDataTransferFirst path again.
                            if (i == 0)
                            {
                                needRetry = false;

                                dcasWriteDataList[0].Reset();
                                dcasWriteDataList[1].Reset();
                                dcasWriteDataList[2].Reset();

                                i = -1;

                                continue;
                            }
                        }


                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        return CommunicationResult.SendError;
                    }

                    // For later blocks the loop falls through with i at the retried block.
                    // first_errorResend makes it skip the second-block shortcut and take the
                    // synchronous resend path below.
                    needRetry = false;

                    first_errorResend = true;

                    retrySetDcasWriteDataList(retryIndex);
                }

                // The last block gets no timeout handler; lastDataMRE confirms it instead. The
                // handler sets needRetry and releases the Before waits, so a sendPending that is
                // blocked in the loop returns and the loop sees the retry.
                if (i < dcasWriteDataList.Count - 1)
                {
                    dcasWriteDataList[i].TimeoutCheckSum += delegate
                    {
                        needRetry = true;

                        if (i < dcasWriteDataList.Count)
                        {
                            dcasWriteDataList[i].NotificationBefore2TransferEnd();
                            dcasWriteDataList[i].NotificationBefore1TransferStart();
                        }
                    };
                }

                // The first two blocks get their transfer starts right away, because no earlier
                // acknowledgement exists to trigger them.
                if (i == 0)
                {
                    sendDataTransferFirst();
                    continue;
                }

                if (i == 1 && !first_errorResend)
                {
                    sendDataTransferSecond();
                    continue;
                }

                sendPending(i);

                // When the wait ended because of a retry or a stop, i-- cancels the coming
                // increment, so the same block goes through the retry branch or the stop check
                // next.
                if (needRetry || isReceivedImpossibleComplement)
                {
                    i--;
                    continue;
                }

                // Only the data packet is sent here. The acknowledgement of block i - 2 sends its
                // transfer start once NotificationSendUpdateData has been set.
                packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
                dcasWriteDataList[i].TransferPacketNumber = packetNumber;
                fwWriter.SendDataPacket(packetNumber, dcasWriteDataList[i].DataIndex, dcasWriteDataList[i].FwDataArray, dcasWriteDataList[i].CheckSum, true);

                dcasWriteDataList[i].NotificationSendUpdateData();

                // After a retry, only the resent block is in flight. Its acknowledgement is
                // awaited synchronously before the pipeline is refilled with the next two
                // unacknowledged blocks, as far as they exist.
                if (first_errorResend)
                {
                    sendTransferManual(i);

                    first_errorResend = false;

                    bool ret = dcasWriteDataList[i].WaitReceivedCheckSumForRetry();
                    if (!ret)
                    {
                        needRetry = true;
                        continue;
                    }

                    int nextIndex = dcasWriteDataList.FindIndex(data => !data.IsReceivedCheckSum);
                    if (nextIndex < 0)
                    {
                        break;
                    }

                    bool successSendWriteAddress = isSuccessSendWriteAddress(nextIndex, isBootPatch);
                    if (!successSendWriteAddress)
                    {
                        needRetry = true;
                        continue;
                    }

                    sendDataTransferRetry(nextIndex);
                    if (nextIndex + 1 < dcasWriteDataList.Count)
                    {
                        dcasWriteDataList[nextIndex + 1].NotificationBefore1TransferStart();
                        sendDataTransferRetry(nextIndex + 1);
                    }
                    if (nextIndex + 2 < dcasWriteDataList.Count)
                    {
                        dcasWriteDataList[nextIndex + 2].NotificationBefore1TransferStart();
                    }
                    // The loop increment then lands on nextIndex + 2. That block's Before1 wait is
                    // already released, and the acknowledgement of nextIndex sends its transfer
                    // start.
                    i = nextIndex + 1;
                }

                // Clears IsStop on UpdateRemainingTime once the loop reaches list index 4.
                if (i == 4)
                {
                    UpdateRemainingTime.Instace.IsStop = false;
                }

                updateProgress(i);
            }

            // The last block has no timeout handler, so its acknowledgement is awaited here for
            // 3000 ms and is then resent by isSuccessRetryLastData.
            bool success = lastDataMRE.WaitOne(3000);
            if (!success)
            {
                success = isSuccessRetryLastData();
            }
            return success ? CommunicationResult.Success : CommunicationResult.SendError;
        }

        /// <summary>
        /// Sends the block's write address as the 4 bytes of BitConverter.GetBytes, in the
        /// platform's byte order. Unless isBootPatch is set, the page of that address follows as
        /// one byte. Returns false at the first step that fails.
        /// </summary>
        private bool isSuccessSendWriteAddress(int index, bool isBootPatch)
        {
            //Address番号は送るデータ　－　１
            int addressNo = dcasWriteDataList[index].DataIndex - 1;

            int writeAddress = fwWriter.GetwriteAddress(addressNo);

            byte[] tmpArray = BitConverter.GetBytes(writeAddress);

            CommunicationResult ret = dataLinksMain.InstanceFirmware.SendWriteAddress(tmpArray, false);

            if (ret != CommunicationResult.Success)
            {
                return false;
            }

            //ソフトウェアプログラムなら　Pageを送る必要がない
            if (isBootPatch)
                return true;

            int pageNo = fwWriter.GetPageNo(writeAddress);

            ret = fwWriter.SendWritePage((byte)pageNo);
            return ret == CommunicationResult.Success;
        }

        /// <summary>
        /// Starts the pipeline at packet number 0; the transfer start then takes the next toggled
        /// number and names the data packet's number.
        /// </summary>
        private void sendDataTransferFirst()
        {
            packetNumber = 0x00;
            dcasWriteDataList[0].TransferPacketNumber = packetNumber;
            fwWriter.SendDataPacket(packetNumber, dcasWriteDataList[0].DataIndex, dcasWriteDataList[0].FwDataArray, dcasWriteDataList[0].CheckSum, true);

            dcasWriteDataList[0].NotificationSendUpdateData();
            sendTransferManual(0);
        }

        private void sendDataTransferSecond()
        {
            packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
            dcasWriteDataList[1].TransferPacketNumber = packetNumber;
            fwWriter.SendDataPacket(packetNumber, dcasWriteDataList[1].DataIndex, dcasWriteDataList[1].FwDataArray, dcasWriteDataList[1].CheckSum, true);

            dcasWriteDataList[1].NotificationSendUpdateData();
            sendTransferManual(1);
        }

        private void sendDataTransferRetry(int index)
        {
            packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
            dcasWriteDataList[index].TransferPacketNumber = packetNumber;
            fwWriter.SendDataPacket(packetNumber, dcasWriteDataList[index].DataIndex, dcasWriteDataList[index].FwDataArray, dcasWriteDataList[index].CheckSum, true);
            dcasWriteDataList[index].NotificationSendUpdateData();

            sendTransferManual(index);
        }

        /// <summary>
        /// Sends a transfer start that names the block's data packet number and marks the block as
        /// sent. It then runs the block's checksum timeout asynchronously through BeginInvoke, so
        /// this call does not block.
        /// </summary>
        private void sendTransferManual(int index)
        {
            packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
            fwWriter.SendTransferStart(packetNumber, dcasWriteDataList[index].TransferPacketNumber);
            dcasWriteDataList[index].IsSentTransfer = true;

            Action action = delegate
            {
                dcasWriteDataList[index].StartMonitoringTimeout();
            };

            action.BeginInvoke(null, null);

        }

        /// <summary>
        /// Releases the retried block's own waits so the loop passes sendPending for it at once. It
        /// resets the block two places later, so that signals left from before the retry cannot
        /// release that block early.
        /// </summary>
        private void retrySetDcasWriteDataList(int retryIndex)
        {
            dcasWriteDataList[retryIndex].NotificationBefore2TransferEnd();
            dcasWriteDataList[retryIndex].NotificationBefore1TransferStart();

            if (retryIndex + 2 < dcasWriteDataList.Count)
            {
                dcasWriteDataList[retryIndex + 2].Reset();
            }
        }

        /// <summary>
        /// Resends only the last block (address, data packet and transfer start) for five tries at
        /// most, each waiting 3000 ms for lastDataMRE. A try whose address fails sends no data. No
        /// timeout monitor is started here.
        /// </summary>
        private bool isSuccessRetryLastData()
        {

            bool ret = false;
            int index = dcasWriteDataList.Count - 1;
            retryDict[index] = 0;

            for (int i = 0; i < 5; i++)
            {
                retryDict[index]++;
                dataLinksMain.ApplicationLog.Invoke("retry sequence:" + retryDict[index] + " RetryDataIndex:" + dcasWriteDataList[index].DataIndex);
                lastDataMRE.Reset();

                bool res = isSuccessSendWriteAddress(index, isBootPatch);

                if (!res)
                {
                    continue;
                }

                packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
                dcasWriteDataList[index].TransferPacketNumber = packetNumber;
                fwWriter.SendDataPacket(packetNumber, dcasWriteDataList[index].DataIndex, dcasWriteDataList[index].FwDataArray, dcasWriteDataList[index].CheckSum, true);

                packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
                fwWriter.SendTransferStart(packetNumber, dcasWriteDataList[index].TransferPacketNumber);

                ret = lastDataMRE.WaitOne(3000);

                if (ret || retryDict[index] > 5)
                {
                    break;
                }
            }

            return ret;
        }


        /// <summary>
        /// Block i waits for the transfer end that names block i - 2. From i = 3 on, it also waits
        /// for the transfer start of block i - 1, which receivedCheckSumAck releases. Timeouts are
        /// only logged.
        /// </summary>
        private void sendPending(int i)
        {
            bool bRes = dcasWriteDataList[i].WaitBefore2TransferEnd();
            if (!bRes)
            {
                dataLinksMain.ApplicationLog.Invoke("!!! Timeout TriggerTransferEndBefore2MRE dataIndex:" + dcasWriteDataList[i].DataIndex);
            }

            if (i >= 3)
            {
                bool bRes2 = dcasWriteDataList[i].WaitBefore1TransferStart();

                if (!bRes2)
                {
                    dataLinksMain.ApplicationLog.Invoke("!!! Timeout TriggerTransferStartBefore1MRE dataIndex:" + dcasWriteDataList[i].DataIndex);
                }
            }
        }

        private void updateProgress(int i)
        {
            if (dataLinksMain.UpdateProgress != null)
            {
                // Reports i * 64 bytes, capped at the image length in the second argument; with
                // 130 bytes and i = 2 the call is (128, 128, 130).
                dataLinksMain.UpdateProgress((i * 64), Math.Min((i * 64), fwDataArray.Length), fwDataArray.Length);
            }
        }

        private void dataLink_ReceivedData(object sender, AbsSerialDataReceivedEventArgs e)
        {
            // Bit masks on ControlInfo and the first or second data byte route each reply to the
            // transfer-end, acknowledgement or negative-reply handler; any other reply is ignored.
            if (!isUpdateDataSending)
            {
                return;
            }

            byte[] recData = e.ReceiveData;

            if ((e.ControlInfo & 0x0B) == 0x0B && recData.Length > 2 && recData[1] == 0xC0)
            {
                receivedTransferEnd(recData);
                return;
            }

            if ((e.ControlInfo & 0x88) == 0x88 && recData.Length > 1 && recData[0] == 0x31)
            {
                // Bytes 1 and 2 carry the acknowledged DataIndex.
                byte[] revDataArray = new byte[] { recData[1], recData[2] };
                receivedCheckSumAck(revDataArray);
                return;
            }

            if ((e.ControlInfo & 0x88) == 0x88 && recData.Length > 1 && recData[0] == 0x32)
            {
                receivedCheckSumNak(recData);
            }
        }

        private void receivedTransferEnd(byte[] receiveData)
        {
            // The transfer end names a data packet number. The first unacknowledged block with
            // that number is matched, and the block two places later may now send its data packet.
            int index = dcasWriteDataList.FindIndex(d => d.TransferPacketNumber == receiveData[2] && !d.IsReceivedCheckSum);

            if (index > -1)
            {
                int nextIndex = index + 2;
                if (nextIndex < dcasWriteDataList.Count)
                {
                    dcasWriteDataList[nextIndex].NotificationBefore2TransferEnd();
                }
            }
        }

        /// <summary>
        /// Marks the block acknowledged. It then waits up to 3000 ms for the data packet of the
        /// block with DataIndex two higher and sends that block's transfer start; if the wait times
        /// out, no start is sent. It also releases the Before1 wait of the following block and
        /// starts the timeout monitor.
        /// </summary>
        private void receivedCheckSumAck(byte[] receiveIndexArray)
        {
            if (needRetry)
            {
                return;
            }
            // BitConverter reads the two bytes in the platform's byte order; on a little-endian
            // machine {0x05, 0x00} gives 5. Index 0 is ignored.
            int i = BitConverter.ToUInt16(receiveIndexArray, 0);
            if (i == 0)
            {
                return;
            }

            int index = dcasWriteDataList.FindIndex(d => d.DataIndex == i);

            dcasWriteDataList[index].IsReceivedCheckSum = true;
            dcasWriteDataList[index].NotificationReceivedCheckSum();

            int nextIndex = dcasWriteDataList.FindIndex(d => d.DataIndex == dcasWriteDataList[index].DataIndex + 2);

            if (nextIndex > -1)
            {
                if (!dcasWriteDataList[nextIndex].WaitSendUpdateData())
                    return;

                packetNumber = fwWriter.GetTogglePacketNumber(packetNumber);
                fwWriter.SendTransferStart(packetNumber, dcasWriteDataList[nextIndex].TransferPacketNumber);

                if (nextIndex + 1 < dcasWriteDataList.Count)
                {
                    dcasWriteDataList[nextIndex + 1].NotificationBefore1TransferStart();
                }
                dcasWriteDataList[nextIndex].IsSentTransfer = true;

                Action action = delegate
                {
                    dcasWriteDataList[nextIndex].StartMonitoringTimeout();
                };

                action.BeginInvoke(null, null);
            }

            // Only the last block's acknowledgement releases lastDataMRE, for both sendData and
            // isSuccessRetryLastData.
            if (dcasWriteDataList[index].DataIndex == dcasWriteDataList[dcasWriteDataList.Count - 1].DataIndex)
            {
                lastDataMRE.Set();
            }
        }

        private void receivedCheckSumNak(byte[] receiveData)
        {
            // Three codes in byte 1 ask for a retry; any other code stops the update.
            if (receiveData[1] == 0x02 || receiveData[1] == 0x05 || receiveData[1] == 0x0A)
            {
                needRetry = true;
            }
            else
            {
                //補完NGを受けた場合は、更新を停止する
                dataLinksMain.ApplicationLog.Invoke("Receive Can't Completion");
                isReceivedImpossibleComplement = true;
                
                // Sets every event of every block so that no wait in the loop, the handler or the
                // timeout monitors stays blocked; sendData then returns SendError.
                for (int i = 0; i < dcasWriteDataList.Count; i++)
                {
                    dcasWriteDataList[i].NotificationBefore2TransferEnd();
                    dcasWriteDataList[i].NotificationBefore1TransferStart();
                    dcasWriteDataList[i].NotificationReceivedCheckSum();
                    dcasWriteDataList[i].NotificationSendUpdateData();
                }
            }
        }
    }
}
