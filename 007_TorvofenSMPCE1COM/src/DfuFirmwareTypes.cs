/*
 * Firmware image kinds held in one byte; each alias reuses a listed value.
 */
namespace Torvofen.SMPCE1COM
{
	public enum DfuFirmwareTypes : byte
	{
		SOFTDEVICE = 1,
		BOOTLOADER = 2,
		/// <summary>
		/// Numerically equals SOFTDEVICE | BOOTLOADER.
		/// </summary>
		SOFTDEVICE_AND_BOOTLOADER = 3,
		APPLICATION = 4,
		// 呼び出し側で使われる別名
		SoftDevice = SOFTDEVICE,
		Bootloader = BOOTLOADER,
		App = APPLICATION,
		Applicatin = APPLICATION,
		// MDDL機器のDFU(プロトコル上の値を持たない種別)
		MDDLDeviceDFU = 5
	}
}
