namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// Flags with one bit per outcome, so several failures can be combined; Success is 1, not 0, so
    /// a zero value means no result recorded. Names that callers use for the same outcome are
    /// aliases of one value (e.g. NORMAL_END and OK are Success, TIMEOUT is ReceiveTimeout).
    /// </summary>
    [System.Flags]
    public enum CommunicationResult : int
    {
		Success                     = 0b0000000000000001,
		SendError                   = 0b0000000000000010,
		ErrorResponseReceived       = 0b0000000000000100,
		InvalidDataReceived         = 0b0000000000001000,
		FailParamChecks             = 0b0000000000010000,
		ReceiveTimeout              = 0b0000000000100000,
		PcInterfaceCommunicationError  = 0b0000000001000000,
		Disconnected                = 0b0000000010000000,
		OtherError                = 0b0000000100000000, 	

		// 正常終了の別名
		NORMAL_END = Success, OK = Success, SUCCESS = Success, Complete = Success, Normal = Success,
		COM_SUCCESS = Success, NOERROR = Success, ResponseOK = Success, D1Ok = Success, ACK = Success,

		// 受信タイムアウトの別名
		TIMEOUT = ReceiveTimeout, TimeOut = ReceiveTimeout, CommunicationTimeout = ReceiveTimeout,

		// その他の結果
		Error                       = 1 << 9,
		ErrorCode                   = 1 << 10, OtherErrorResponse = ErrorCode,
		DataError                   = 1 << 11,
		SendOnly                    = 1 << 12,
		IllegalReceiveDataLength    = 1 << 13,
		IncorrectResponseData       = 1 << 14,
		SoftwareRebooting           = 1 << 15,
		DevicePhysicallyNotConnected = 1 << 16,
		NoResponse                  = 1 << 17,
		Busy                        = 1 << 18, BUSY = Busy,
		Fail                        = 1 << 19, FAILED = Fail,
		UnknownError                = 1 << 20, UNKNOW = UnknownError,
		BADPARAMETER                = 1 << 21,
		CANCELED                    = 1 << 22,
		BlockSendFailed             = 1 << 23,
		SendFailed                  = 1 << 24,
		UnitRecognitionFailed       = 1 << 26,
		InvalidResult               = 1 << 27,
		RemoteFailed                = 1 << 28,
		Offline                     = 1 << 29,
		Error_NoFile                = 1 << 30,
		Error_CommShort             = unchecked((int)0x80000000),
    }

}
