/*
 * Byte-sized DFU status codes 1 to 7; zero is no named member, so a default value matches none.
 */
namespace Torvofen.SMPCE1COM {
	public enum DfuOperationStatus : byte
	{
		OPERATION_SUCCESSFUL_RESPONSE = 0x1,
		OPERATION_INVALID_RESPONSE = 0x2,
		OPERATION_NOT_SUPPORTED_RESPONSE = 0x3,
		DATA_SIZE_EXCEEDS_LIMIT_RESPONSE = 0x4,
		CRC_ERROR_RESPONSE = 0x5,
		OPERATION_FAILED_RESPONSE = 0x6,
		UNKOWN_RESPONSE = 0x7
	}
}
