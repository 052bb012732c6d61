using System.Windows.Forms;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// ダブルクリックを無視するツリービューです。ダブルクリックは1回のクリックとして扱い、
    /// チェックボックスの状態がイベント無しに変わらないようにします。
    /// </summary>
    public class IgnoreDoubleClickTreeView : TreeView
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONDBLCLK = 0x0203;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                m.Msg = WM_LBUTTONDOWN;
            }
            base.WndProc(ref m);
        }
    }
}
