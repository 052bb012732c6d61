/*
 * Holds the firmware version a unit needs within a genre, defaulting to FirmwareVersion.Minimum.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public class UnitGenreRelation
    {
        public FirmwareVersion RequiredFirmwareVersion { get; set; }

        public UnitGenreRelation()
        {
            this.RequiredFirmwareVersion = FirmwareVersion.Minimum;
        }
    }
}
