/*
 * Holds four mutable integers (front position, rear position, target position and direction) as
 * plain get/set properties that start at zero.
 */
namespace Torvofen.EtubeProject.WizardView.Customize
{
    public class SynchroItemInfo
    {
        private int fdPosition;
        public int FdPosition { get => fdPosition; set => fdPosition = value; }

        // リアポジション
        private int rdPosition;
        public int RdPosition { get => rdPosition; set => rdPosition = value; }

        private int targetPosition;
        public int TargetPosition { get => targetPosition; set => targetPosition = value; }

        /// <summary>
        /// Stored as given, with no check on range or sign.
        /// </summary>
        private int direction;
        public int Direction { get => direction; set => direction = value; }
    }
}
