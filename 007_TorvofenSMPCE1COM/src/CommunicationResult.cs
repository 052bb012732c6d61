namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// Flags with one bit per outcome, so several failures can be combined; Success is 1, not 0, so
    /// a zero value means no result recorded.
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
    }

}
