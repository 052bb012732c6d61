/*
 * Pairs six bitmap resources with fixed points and exposes them as static GuideInfo fields: three
 * for the left side and three for the right.
 */
using System.Drawing;
using Torvofen.EtubeProject.Properties;

namespace Torvofen.EtubeProject.WizardView.SwitchCustomize
{
    /// <summary>
    /// Holds one bitmap and the point it belongs at, both set through object initializers.
    /// </summary>
    public class GuideInfo
    {
        public Bitmap Image;
        public Point Location;
    }

    /// <summary>
    /// Information about guide image for switch customize UI
    /// </summary>
    public static class GuideSettings
    {
        /// <summary>
        /// All three left entries share the point (10, 30); only the image differs.
        /// </summary>
        public static GuideInfo SwRL_Left1 = new GuideInfo { Image = Resources.MTB_RL70_L_3P_01, Location = new Point(10, 30) };
        public static GuideInfo SwRL_Left2 = new GuideInfo { Image = Resources.MTB_RL70_L_3P_02, Location = new Point(10, 30) };
        public static GuideInfo SwRL_Left3 = new GuideInfo { Image = Resources.MTB_RL70_L_3P_03, Location = new Point(10, 30) };
        /// <summary>
        /// Right entries use x = -5 instead of 10 and keep y at 30.
        /// </summary>
        public static GuideInfo SwRL_Right1 = new GuideInfo { Image = Resources.MTB_RL70_R_3P_01, Location = new Point(-5, 30) };
        public static GuideInfo SwRL_Right2 = new GuideInfo { Image = Resources.MTB_RL70_R_3P_02, Location = new Point(-5, 30) };
        public static GuideInfo SwRL_Right3 = new GuideInfo { Image = Resources.MTB_RL70_R_3P_03, Location = new Point(-5, 30) };
    }
}
