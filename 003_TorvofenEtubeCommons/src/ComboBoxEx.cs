/*
 * Combo box that raises SelectedIndexReallyChanged only when the selected index differs from the
 * one seen at the previous SelectedIndexChanged.
 */
using System;
using System.Windows.Forms;

namespace Torvofen.EtubeCommons
{
    public class ComboBoxEx : ComboBox
    {
        public event EventHandler SelectedIndexReallyChanged;

        /// <summary>
        /// Starts at -1, so the first selection of any item raises the event.
        /// </summary>
        private int lastSelectedIndex = -1;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // 選択インデックスが実際に変わった場合のみ SelectedIndexReallyChanged を発生させる
            base.OnSelectedIndexChanged(e);
            int selectedIndex = SelectedIndex;
            if (lastSelectedIndex != selectedIndex)
            {
                if (SelectedIndexReallyChanged != null)
                {
                    SelectedIndexReallyChanged(this, e);
                }
            }
            lastSelectedIndex = selectedIndex;
        }
    }
}
