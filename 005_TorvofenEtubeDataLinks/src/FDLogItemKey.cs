/*
 * Holds the string keys under which front-derailleur log values are stored; each key's text is
 * identical to its constant name.
 */
namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// FD
    /// </summary>
    public static class FDLogItemKey
    {
        #region Logging value in matrix

        /// <summary>
        /// FC
        /// </summary>
        public const string SynchroFc = "SynchroFc";

        /// <summary>
        /// FD
        /// </summary>
        public const string AdjustLevel = "AdjustLevel";

        /// <summary>
        /// RD
        /// </summary>
        public const string SynchroShiftInterval = "SynchroShiftInterval";

        /// <summary>
        /// The Synchro keys come in Rd/Target pairs, four steps per set: Fd1Up, Fd2Down, Fd2Up and
        /// Fd3Down. That gives eight keys per set and sixteen for sets 1 and 2, so a new step needs
        /// both keys of its pair in both sets to keep the layout matched.
        /// </summary>
        public const string Synchro1Fd1UpRd = "Synchro1Fd1UpRd";

        public const string Synchro1Fd1UpTarget = "Synchro1Fd1UpTarget";

        public const string Synchro1Fd2DownRd = "Synchro1Fd2DownRd";

        public const string Synchro1Fd2DownTarget = "Synchro1Fd2DownTarget";

        public const string Synchro1Fd2UpRd = "Synchro1Fd2UpRd";

        public const string Synchro1Fd2UpTarget = "Synchro1Fd2UpTarget";

        public const string Synchro1Fd3DownRd = "Synchro1Fd3DownRd";

        public const string Synchro1Fd3DownTarget = "Synchro1Fd3DownTarget";

        /// <summary>
        /// Set 2 repeats set 1's eight keys with only the number in the prefix changed, so the two
        /// sets stay in one-to-one correspondence.
        /// </summary>
        public const string Synchro2Fd1UpRd = "Synchro2Fd1UpRd";

        public const string Synchro2Fd1UpTarget = "Synchro2Fd1UpTarget";

        public const string Synchro2Fd2DownRd = "Synchro2Fd2DownRd";
        public const string Synchro2Fd2DownTarget = "Synchro2Fd2DownTarget";

        public const string Synchro2Fd2UpRd = "Synchro2Fd2UpRd";
        public const string Synchro2Fd2UpTarget = "Synchro2Fd2UpTarget";

        public const string Synchro2Fd3DownRd = "Synchro2Fd3DownRd";
        public const string Synchro2Fd3DownTarget = "Synchro2Fd3DownTarget";

        #endregion
    }
}
