/*
 * Panel that enables user painting, WM_PAINT-only painting and double buffering at construction to
 * reduce flicker.
 */
using System.Windows.Forms;

namespace Torvofen.EtubeCommons
{
    public class DoubleBufferedPanel : Panel
    {

        public DoubleBufferedPanel()
        {
            // ダブルバッファリングを有効にする
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

        }

    }
}
