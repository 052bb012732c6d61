/*
 * Pairs a bitmap with a point, and provides shared static pairs for three left-switch positions,
 * three right-switch positions and two LED colours.
 */
using System.Drawing;

namespace Torvofen.EtubeProject.WizardView.FailureDiagnosis.UnitPanel
{
    /// <summary>
    /// Both members are public writable fields, so a change made through any GuideSettings entry is
    /// seen by every holder of that entry.
    /// </summary>
    public class GuideInfo
    {
        public Bitmap Image;
        public Point Location;
    }
    public static class GuideSettings
    {
        /// <summary>
        /// All three left-switch entries use the point (10, 30) and differ only in image.
        /// </summary>
        public static GuideInfo SwRL_SwitchL_Pos1 = new GuideInfo
        {
            Image = Properties.Resources.MTB_RL70_L_3P_01,
            Location = new Point(10, 30)
        };
        public static GuideInfo SwRL_SwitchL_Pos2 = new GuideInfo
        {
            Image = Properties.Resources.MTB_RL70_L_3P_02,
            Location = new Point(10, 30)
        };
        public static GuideInfo SwRL_SwitchL_Pos3 = new GuideInfo
        {
            Image = Properties.Resources.MTB_RL70_L_3P_03,
            Location = new Point(10, 30)
        };
        /// <summary>
        /// Right-switch entries use an x of -5 in place of 10, keeping y at 30.
        /// </summary>
        public static GuideInfo SwRL_SwitchR_Pos1 = new GuideInfo
        {
            Image = Properties.Resources.MTB_RL70_R_3P_01,
            Location = new Point(-5, 30)
        };
        public static GuideInfo SwRL_SwitchR_Pos2 = new GuideInfo
        {
            Image = Properties.Resources.MTB_RL70_R_3P_02,
            Location = new Point(-5, 30)
        };
        public static GuideInfo SwRL_SwitchR_Pos3 = new GuideInfo
        {
            Image = Properties.Resources.MTB_RL70_R_3P_03,
            Location = new Point(-5, 30)
        };
        /// <summary>
        /// Both LED entries share (20, 31) and differ only in image.
        /// </summary>
        public static GuideInfo SwRL_LED_G = new GuideInfo
        {
            Image = Properties.Resources.MTB_コネクタ_GREEN,
            Location = new Point(20, 31)
        };
        public static GuideInfo SwRL_LED_R = new GuideInfo
        {
            Image = Properties.Resources.MTB_コネクタ_RED,
            Location = new Point(20, 31)
        };
    }
}
