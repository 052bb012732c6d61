/*
 * One double constant per firmware target, named after the chip or patch each applies to.
 */
namespace Torvofen.EtubeCommons
{
    public static class RemainTimeFactor
    {
        public const double Dcas1 = 61.24;
        public const double Dcas2 = 37.14;
        public const double Dcas2i = 26.67;
        public const double Renesas = 733.333;
        public const double BootPatch = 26.67;
        public const double NrfChip = 60.997;
    }
}
