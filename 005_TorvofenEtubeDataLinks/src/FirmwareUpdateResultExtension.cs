using System.Linq;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Extension methods for <see cref="FirmwareUpdateResult"/>.
    /// </summary>
    public static class FirmwareUpdateResultExtension
    {
        /// <summary>
        /// Tests whether the specified operation is failed.
        /// </summary>
        /// <returns>
        /// True: The operation is failed; False: The operation is not failed.
        /// </returns>
        public static bool IsError(this FirmwareUpdateResult result)
        {
            // Any value with bit 0x8000 set counts as a failure, whatever its low bits; values
            // below 0x8000 are never errors.
            return 0 < ((int)result & 0x8000);
        }

        /// <summary>
        /// Converts from <see cref="FirmwareUpdateResult"/> to <see cref="UnitStatus"/>.
        /// </summary>
        /// <returns>Converted value.</returns>
        public static UnitStatus ToUnitStatus(this FirmwareUpdateResult result)
        {
            // Checked before IsError so this one error maps to BootError instead of the generic
            // Error it would otherwise get.
            if (result == FirmwareUpdateResult.Error_BootPatchFirmwareUpdate)
            {
                return UnitStatus.BootError;
            }
            else if (result.IsError())
            {
                return UnitStatus.Error;
            }
            else if (result == FirmwareUpdateResult.Skip)
            {
                return UnitStatus.Skip;
            }
            else
            {
                // Every non-error value other than Skip, including any added later, maps to
                // Normal.
                return UnitStatus.Normal;
            }
        }
    }
}
