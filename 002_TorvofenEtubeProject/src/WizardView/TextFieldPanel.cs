using System.Windows.Forms;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// 上にメッセージ、その下に読み取り専用のテキスト欄を表示する画面。
    /// </summary>
    public class TextFieldPanel : MessagePanel
    {
        private TextBox txtMessage;

        public TextFieldPanel()
        {
            lblMessage.Height = 60;
            txtMessage = new TextBox();
            txtMessage.Name = "txtMessage";
            txtMessage.Multiline = true;
            txtMessage.ReadOnly = true;
            txtMessage.ScrollBars = ScrollBars.Vertical;
            txtMessage.Dock = DockStyle.Fill;
            Controls.Add(txtMessage);
            txtMessage.BringToFront();
            Name = "TextFieldPanel";
        }

        /// <summary>
        /// 上に表示するメッセージ
        /// </summary>
        public string TopMessage
        {
            get { return Message; }
            set { Message = value; }
        }

        /// <summary>
        /// テキスト欄の内容
        /// </summary>
        public string TextMessage
        {
            get { return txtMessage.Text; }
            set { txtMessage.Text = value; }
        }
    }
}
