/*
 * Integer wait constants, read as milliseconds by their names. Most are named after the update
 * that waits and the step it follows.
 */
namespace Torvofen.EtubeCommons
{
    public static class WaitTime
    {

        public const int WaitMillisecondsxxx = 5000;

        /// <summary>
        /// For example, WaitMillisecondsDcasUpdateAfterRenesas is 4000, which is four seconds.
        /// </summary>
        public const int WaitMillisecondsDcasUpdateWaitNrf = 1000;
        public const int WaitMillisecondsxxxUpdateAfterBootPatch = 4000;
        public const int WaitMillisecondsxxxUpdateAfterDCAS = 7000;

        public const int WaitMillisecondsNrfbtUpdateAfterNrfsd = 3000;
        public const int WaitMillisecondsNrfbtUpdateAfterNrfap = 2000;

        public const int WaitMillisecondsNrfsdUpdateAfterNrfap = 2000;

        public const int WaitMillisecondsDcasUpdateAfterNrfbt = 2000;
        public const int WaitMillisecondsDcasUpdateAfterNrfsd = 3000;
        public const int WaitMillisecondsDcasUpdateAfterNrfap = 2000;
        public const int WaitMillisecondsDcasUpdateAfterRenesas = 4000;
        public const int WaitMillisecondsReplaceUnitAfterDcas = 3000;
        public const int WaitMillisecondsReplaceUnitAfterBootPatch = 4000;

    }


}
