/*
 * Packet transfer record with a start time; as a struct, edited copies leave the original
 * unchanged.
 */
namespace Torvofen.SMPCE1COM {
    public struct TransferStartWaitItem
    {
        public int DataIndex;
        public byte PacketNumber;
        public bool IsCheckSum;
        public System.DateTime TransferStartTime;
        public bool IsTransfer;
    }
}
