namespace Torvofen.EtubeProject
{
    /// <summary>
    /// チャートのグループ名を表します
    /// </summary>
    public enum ChartGroupName : int
    {
        /// <summary>
        /// Implicit values run from 0 to 14, with UNKNOWN at 13 and NOSTRING at 14.
        /// </summary>
        PCLINKAGEDEVICE,
        BATTERY,
        EBIKESYSTEM,
        MASTER,
        JUNCTION,
        STSW,
        SWFORASSIST,
        RSHIFT,
        FSHIFT,
        EWW,
        SUSFRONT,
        SUSREAR,
        SUSCONTROL,
        UNKNOWN,
        NOSTRING
    }
}
