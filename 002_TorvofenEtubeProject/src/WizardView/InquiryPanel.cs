using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// 質問のメッセージと、その答えの2つのボタンを表示する画面。
    /// </summary>
    public class InquiryPanel : MessagePanel
    {
        /// <summary>
        /// 初期フォーカス用の見えないボタン(どちらの答えも選ばれていない状態にする)
        /// </summary>
        private Button btnDummy;

        public InquiryPanel()
        {
            TopLeftButton = new LogButton { Name = "TopLeftButton", Location = new Point(40, 140), Size = new Size(120, 30), OnClickLogTextFormat = "Button '{0}' is clicked." };
            TopRightButton = new LogButton { Name = "TopRightButton", Location = new Point(190, 140), Size = new Size(120, 30), OnClickLogTextFormat = "Button '{0}' is clicked." };
            btnDummy = new Button { Name = "btnDummy", Location = new Point(-100, -100), Size = new Size(1, 1), TabStop = false };
            Controls.Add(TopLeftButton);
            Controls.Add(TopRightButton);
            Controls.Add(btnDummy);
            Name = "InquiryPanel";
        }

        public LogButton TopLeftButton { get; private set; }

        public LogButton TopRightButton { get; private set; }

        /// <summary>
        /// フォーカスを見えないボタンに移す。
        /// </summary>
        public void SetFocusForDummyButton()
        {
            btnDummy.Focus();
        }
    }
}
