/*
 * Byte markers 0 and 1 naming an init packet's start and end.
 */
namespace Torvofen.SMPCE1COM {
    public enum initPacketParam : byte {
        START_INIT_PACKET = 0, END_INIT_PACKET = 1
    }
}
