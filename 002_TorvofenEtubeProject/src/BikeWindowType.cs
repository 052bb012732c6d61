namespace Torvofen.EtubeProject
{
    /// <summary>
    /// バイク画面の種類を表します
    /// </summary>
    public enum BikeWindowType : int
    {
        /// <summary>
        /// Implicit values run from 0 to 2 in declaration order. Reordering changes their numbers.
        /// </summary>
        ConnectingUnits,
        Categories,
        UnitSelection
    }
}
