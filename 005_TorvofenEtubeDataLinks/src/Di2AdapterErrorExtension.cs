
/*
 * Helpers for the Di2AdapterError flags produced by the adapter diagnosis. One masks off the flags
 * named NotInUse, and the other decides whether the e-bike version read in CheckBoschSystem may
 * run.
 */
namespace Torvofen.EtubeDataLinks
{
    public static class Di2AdapterErrorExtension
    {
        public static Di2AdapterError RemoveNotInUseFlags(this Di2AdapterError error)
        {
            // The ten NotInUse flags are cleared. Every other bit passes through unchanged, so a
            // result holding only those flags becomes None.
            Di2AdapterError notInUseFlags = Di2AdapterError.NotInUse_b0 |
                                            Di2AdapterError.NotInUse_b1 |
                                            Di2AdapterError.NotInUse_b2 |
                                            Di2AdapterError.NotInUse_b3 |
                                            Di2AdapterError.NotInUse_b4 |
                                            Di2AdapterError.NotInUse_b6 |
                                            Di2AdapterError.NotInUse_b12 |
                                            Di2AdapterError.NotInUse_b13 |
                                            Di2AdapterError.NotInUse_b14 |
                                            Di2AdapterError.NotInUse_b15;

            return error & ~notInUseFlags;
        }

        public static bool IsBoschVersionEnable(this Di2AdapterError error)
        {
            Di2AdapterError checkFlags =
                Di2AdapterError.CanCommunicationError |
                Di2AdapterError.NoBatteryConnected |
                Di2AdapterError.UnsupportedBikeTypeConnected;

            // True only when none of CanCommunicationError, NoBatteryConnected or
            // UnsupportedBikeTypeConnected is set. Any other flag does not block the version read.
            return ((error & checkFlags) == Di2AdapterError.None);
        }
    }
}
