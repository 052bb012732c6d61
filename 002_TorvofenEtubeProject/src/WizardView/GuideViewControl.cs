using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// 設定ガイドの画像を自転車ビューの上に重ねて表示する。
    /// </summary>
    public static class GuideViewControl
    {
        /// <summary>
        /// 表示中のガイド画像と、それを表示しているコントロール
        /// </summary>
        private static readonly List<PictureBox> guides = new List<PictureBox>();

        /// <summary>
        /// ガイドを表示するコントロール(メイン画面の自転車ビュー)
        /// </summary>
        public static Control GetTargetControl()
        {
            return MainFormManager.ExistsMainForm ? MainFormManager.MainForm.BikeWindow : null;
        }

        /// <summary>
        /// ガイドの画像を自転車ビューの(x, y)に表示する。
        /// </summary>
        public static void GuideShow(int x, int y, Image image, bool bringToFront)
        {
            Control target = GetTargetControl();
            if (target == null)
            {
                return;
            }
            var guide = new PictureBox { Image = image, Location = new Point(x, y), Size = image.Size, BackColor = Color.Transparent };
            target.Controls.Add(guide);
            if (bringToFront)
            {
                guide.BringToFront();
            }
            guides.Add(guide);
        }

        /// <summary>
        /// targetに表示したガイドを閉じる。
        /// </summary>
        public static void GuideClose(Control target)
        {
            foreach (var guide in guides.Where(g => g.Parent == target || g.Parent == null).ToList())
            {
                guides.Remove(guide);
                guide.Dispose();
            }
        }

        /// <summary>
        /// 全てのガイドを閉じる。
        /// </summary>
        public static void GuideCloseAll()
        {
            foreach (var guide in guides)
            {
                guide.Dispose();
            }
            guides.Clear();
        }
    }
}
