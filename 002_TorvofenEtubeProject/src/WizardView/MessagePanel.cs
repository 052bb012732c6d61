using System;
using System.Drawing;
using System.Windows.Forms;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// メッセージだけを表示する画面。ボタンの処理は呼び出し元から渡せる。
    /// </summary>
    public class MessagePanel : WizardContentPanel
    {
        private Action centerButtonClickedHandler;
        private Action rightButtonClickedHandler;

        protected Label lblMessage;

        public MessagePanel()
        {
            lblMessage = new Label();
            lblMessage.Name = "lblMessage";
            lblMessage.Dock = DockStyle.Top;
            lblMessage.AutoSize = false;
            lblMessage.Height = 120;
            lblMessage.Padding = new Padding(5);
            Controls.Add(lblMessage);
            Name = "MessagePanel";
            Size = new Size(351, 310);
        }

        /// <summary>
        /// 表示するメッセージ
        /// </summary>
        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        /// <summary>
        /// エラーを知らせる画面かどうか(メッセージを赤で表示する)
        /// </summary>
        public bool IsErrorContent
        {
            get { return lblMessage.ForeColor == Color.Red; }
            set { lblMessage.ForeColor = value ? Color.Red : SystemColors.ControlText; }
        }

        /// <summary>
        /// 中央ボタンの処理を設定する(未設定ならホーム画面に戻る)。
        /// </summary>
        public void SetCenterButtonClickedHandler(Action handler)
        {
            centerButtonClickedHandler = handler;
        }

        /// <summary>
        /// 右ボタンの処理を設定する。
        /// </summary>
        public void SetRightButtonClickedHandler(Action handler)
        {
            rightButtonClickedHandler = handler;
        }

        public override void CenterButtonClickedHandler()
        {
            if (centerButtonClickedHandler != null)
            {
                centerButtonClickedHandler();
            }
            else
            {
                base.CenterButtonClickedHandler();
            }
        }

        public override void RightButtonClickedHandler()
        {
            if (rightButtonClickedHandler != null)
            {
                rightButtonClickedHandler();
            }
            else
            {
                base.RightButtonClickedHandler();
            }
        }
    }
}
