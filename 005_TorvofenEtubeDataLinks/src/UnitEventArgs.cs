using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニット情報のEventArgs.
    /// </summary>
    public class UnitEventArgs : EventArgs
    {
        /// <summary>
        /// ユニット情報.
        /// </summary>
        public Unit Unit;
    }
}
