/*
 * Serial receive outcomes; Success is zero, so an unset value equals Success.
 */
namespace Torvofen.SMPCE1COM
{
	public enum SerialDataReceivedResult
	{
		Success = 0,
		CheckSumError = 1,
		NotCommandData = 2,
		Insufficient = 3,
		Init = 4,
		// 正常受信の別名
		Complete = Success,
		DataReceivedNormally = Success
	}
}
