/*
 * Holds four integer values, FdPosition, RdPosition, TargetPosition and Direction, with no logic.
 */
namespace Torvofen.EtubeProject.WizardView.Customize
{
    public class SyncroItemInfo
    {
        public int FdPosition { get; set; }
        public int RdPosition { get; set; }
        public int TargetPosition { get; set; }
        public int Direction { get; set; }
    }
}
