namespace Torvofen.SMPCE1COM
{
	/// <summary>
	/// Byte values that are sent in the update protocol; keep them unchanged.
	/// </summary>
	public enum DfuFirmwareTypes : byte
	{
		SOFTDEVICE = 1,
		BOOTLOADER = 2,
		SOFTDEVICE_AND_BOOTLOADER = 3,
		APPLICATION = 4
	}
}
