/*
 * Byte-sized DFU opcode values; 0x9 and 0xB to 0xF are unassigned, so a byte in those gaps casts
 * to no named member.
 */
namespace Torvofen.SMPCE1COM
{
	public enum DfuOperations : byte
	{
		START_DFU_REQUEST = 0x1,
		INITIALIZE_DFU_PARAMETERS_REQUEST = 0x2,
		RECEIVE_FIRMWARE_IMAGE_REQUEST = 0x3,
		VALIDATE_FIRMWARE_REQUEST = 0x4,
		ACTIVATE_AND_RESET_REQUEST = 0x5,
		RESET_SYSTEM = 0x6,
		REPORT_RECEIVED_IMAGE_SIZE = 0x7,
		PACKET_RECEIPT_NOTIFICATION_REQUEST = 0x8,
		PACKETS_NOTIFICATION_INTERVAL = 0xA,
		RESPONSE_CODE = 0x10,
		PACKET_RECEIPT_NOTIFICATION_RESPONSE = 0x11
	}
}
