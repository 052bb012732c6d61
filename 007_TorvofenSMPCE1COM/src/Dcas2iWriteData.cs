/*
 * Holds one 64-byte firmware block with its index and 8-bit checksum, plus four manual-reset
 * events that pass the steps of that block's transfer between the sending loop, the receive
 * handler and the timeout monitor. Each Notification method sets one event and a matching flag.
 * Each Wait method blocks until its event is set or a timeout passes, and returns false on
 * timeout. The flags are read only by the debug log. Reset puts the block back into its unsent,
 * unsignalled state before a new attempt.
 */
using System;
using System.Threading;

namespace Torvofen.SMPCE1COM
{
    class Dcas2iWriteData
    {
        /// <summary>
        /// Timeout in milliseconds (60 seconds) for the two Before waits; the other waits use a
        /// fixed 3000 ms.
        /// </summary>
        private const int TIMEOUT = 60000;

        /// <summary>
        /// Raised by StartMonitoringTimeout when no checksum notification arrives in time, on the
        /// thread that called that method.
        /// </summary>
        public event EventHandler TimeoutCheckSum;

        private int dataIndex;
        private byte[] fwDataArray;
        private byte checkSum;

        private byte transferPacketNumber;
        private bool isSentTransfer;
        /// <summary>
        /// Sending state that the sending loop reads and that other code sets through the
        /// properties below; Reset clears both.
        /// </summary>
        private bool isReceivedCheckSum;

        /// <summary>
        /// All four events are manual-reset: a Set that comes before the matching wait still
        /// releases it, and the event stays released until Reset.
        /// </summary>
        private ManualResetEvent triggerUpdateDataSend_Before2TransferEndMRE;
        private ManualResetEvent triggerUpdateDataSend_Before1TransferStartMRE;
        private ManualResetEvent triggerTransfer_ReceivedCheckSumMRE;
        private ManualResetEvent triggerTransfer_SendUpdateDataMRE;

        private DataLinksMain dataLinksMain;

        /// <summary>
        /// Each flag records whether its event was set and is read only by OutoputDebugSignalState;
        /// each is written right after the matching Set.
        /// </summary>
        private bool isSet_triggerUpdateDataSend_Before2TransferEndMRE;
        private bool isSet_triggerUpdateDataSend_Before1TransferStartMRE;
        private bool isSet_triggerTransfer_ReceivedCheckSumMRE;
        private bool isSet_triggerTransfer_SendUpdateDataMRE;

        public int DataIndex
        {
            get { return dataIndex; }
        }
        public byte[] FwDataArray
        {
            get { return fwDataArray; }
        }
        public byte CheckSum
        {
            get { return checkSum; }
        }

        public byte TransferPacketNumber
        {
            get { return transferPacketNumber; }
            set { transferPacketNumber = value; }
        }
        public bool IsSentTransfer
        {
            get { return isSentTransfer; }
            set { isSentTransfer = value; }
        }
        public bool IsReceivedCheckSum
        {
            get { return isReceivedCheckSum; }
            set { isReceivedCheckSum = value; }
        }

        public Dcas2iWriteData(int _dataIndex, byte[] _fwDataArray, byte _checkSum, DataLinksMain _dataLinksMain)
        {
            this.dataIndex = _dataIndex;
            this.fwDataArray = _fwDataArray;
            this.checkSum = _checkSum;

            this.triggerUpdateDataSend_Before2TransferEndMRE = new ManualResetEvent(false);
            this.triggerUpdateDataSend_Before1TransferStartMRE = new ManualResetEvent(false);
            this.triggerTransfer_ReceivedCheckSumMRE = new ManualResetEvent(false);
            this.triggerTransfer_SendUpdateDataMRE = new ManualResetEvent(false);

            this.dataLinksMain = _dataLinksMain;
        }

        /// <summary>
        /// Setting an event that is already set has no further effect, so repeated notifications
        /// from several threads do no harm to the wait.
        /// </summary>
        public void NotificationBefore2TransferEnd()
        {
            this.triggerUpdateDataSend_Before2TransferEndMRE.Set();
            this.isSet_triggerUpdateDataSend_Before2TransferEndMRE = true;
        }
        public void NotificationBefore1TransferStart()
        {
            this.triggerUpdateDataSend_Before1TransferStartMRE.Set();
            this.isSet_triggerUpdateDataSend_Before1TransferStartMRE = true;
        }
        public void NotificationReceivedCheckSum()
        {
            this.triggerTransfer_ReceivedCheckSumMRE.Set();
            this.isSet_triggerTransfer_ReceivedCheckSumMRE = true;
        }
        public void NotificationSendUpdateData()
        {
            this.triggerTransfer_SendUpdateDataMRE.Set();
            this.isSet_triggerTransfer_SendUpdateDataMRE = true;
        }

        /// <summary>
        /// Returns true if the event was set before the timeout and false if the time ran out; the
        /// wait does not clear the event.
        /// </summary>
        public bool WaitBefore2TransferEnd()
        {
            return this.triggerUpdateDataSend_Before2TransferEndMRE.WaitOne(TIMEOUT);
        }
        public bool WaitBefore1TransferStart()
        {
            return this.triggerUpdateDataSend_Before1TransferStartMRE.WaitOne(TIMEOUT);
        }
        public bool WaitSendUpdateData()
        {
            return this.triggerTransfer_SendUpdateDataMRE.WaitOne(3000);
        }
        public bool WaitReceivedCheckSumForRetry()
        {
            return this.triggerTransfer_ReceivedCheckSumMRE.WaitOne(3000);
        }

        /// <summary>
        /// Blocks the caller until the checksum event is set. Blocks with DataIndex 1 and 2 get
        /// 25000 ms; later blocks get 3000 ms, so DataIndex 3 waits only 3 seconds. TimeoutCheckSum
        /// is raised only on timeout, and only if something has subscribed to it.
        /// </summary>
        public void StartMonitoringTimeout()
        {
            int timeout = dataIndex < 3 ? 25000 : 3000;

            bool updateData = this.triggerTransfer_ReceivedCheckSumMRE.WaitOne(timeout);

            if (!updateData)
            {
                if (TimeoutCheckSum != null)
                {
                    this.TimeoutCheckSum(this, EventArgs.Empty);
                }
            }
        }

        //必ず、全スレット終了後に使用すること！！
        public void Reset()
        {
            // Clears the sending state, then the events, then the debug flags, so a new attempt
            // sees the block as unsent; TransferPacketNumber is kept.
            this.isSentTransfer = false;
            this.isReceivedCheckSum = false;

            this.triggerUpdateDataSend_Before2TransferEndMRE.Reset();
            this.triggerUpdateDataSend_Before1TransferStartMRE.Reset();
            this.triggerTransfer_ReceivedCheckSumMRE.Reset();
            this.triggerTransfer_SendUpdateDataMRE.Reset();

            this.isSet_triggerUpdateDataSend_Before2TransferEndMRE = false;
            this.isSet_triggerUpdateDataSend_Before1TransferStartMRE = false;
            this.isSet_triggerTransfer_ReceivedCheckSumMRE = false;
            this.isSet_triggerTransfer_SendUpdateDataMRE = false;
        }

        public void OutoputDebugSignalState()
        {
            // Writes the block index and the four flags as one line through the log delegate of
            // the shared link object.
            dataLinksMain.ApplicationLog.Invoke("***dataIndex:" + dataIndex
                + " Before2TransferEnd:" + isSet_triggerUpdateDataSend_Before2TransferEndMRE
                + " Before1TransferStart:" + isSet_triggerUpdateDataSend_Before1TransferStartMRE
                + " ReceivedCheckSum:" + isSet_triggerTransfer_ReceivedCheckSumMRE
                + " SendUpdateData:" + isSet_triggerTransfer_SendUpdateDataMRE);
        }
    }
}
