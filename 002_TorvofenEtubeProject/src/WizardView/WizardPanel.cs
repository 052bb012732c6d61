using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// 画面(WizardContentPanel)を1枚ずつ表示し、戻り先の画面を積んでおくウィザード。
    /// 下の3つのボタンは表示中の画面の処理に渡す。
    /// </summary>
    public class WizardPanel : UserControl
    {
        /// <summary>
        /// 戻り先の画面。一番下がホーム画面。EnabledBackStackがfalseの画面も、IDで戻れるように積む。
        /// </summary>
        private readonly List<WizardContentPanel> backStack = new List<WizardContentPanel>();

        /// <summary>
        /// OnStopRequestedで保留された画面移動
        /// </summary>
        private ContentMoveEventArgs pendingMove;

        private Label lblCaption;
        private Panel pnlContent;
        private LogButton btnLeft;
        private LogButton btnCenter;
        private LogButton btnRight;

        public WizardPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示中の画面
        /// </summary>
        public WizardContentPanel CurrentContent { get; private set; }

        /// <summary>
        /// ウィザードのキャプション
        /// </summary>
        public string CurrentCaption
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value; }
        }

        /// <summary>
        /// 画面移動が表示中の画面に保留されているかどうか
        /// </summary>
        public bool IsInterruptingTransition
        {
            get { return pendingMove != null; }
        }

        /// <summary>
        /// PCE1からプリセットを呼び出したかどうか(未確定はnull)
        /// </summary>
        public bool? IsPCE1CallPreset { get; set; }

        /// <summary>
        /// 新しい画面へ進む。ウィザードが空なら、その画面がホーム画面になる。
        /// </summary>
        public void Next(WizardContentPanel panel)
        {
            Move(new ContentMoveEventArgs { Action = ContentMoveAction.Next, NextContentPanel = panel });
        }

        /// <summary>
        /// ひとつ前の画面に戻る。
        /// </summary>
        public void Back()
        {
            Move(new ContentMoveEventArgs { Action = ContentMoveAction.Back });
        }

        /// <summary>
        /// IDの画面まで戻る。その画面がなければホーム画面に戻る。
        /// </summary>
        public void BackTo(string contentID)
        {
            BackTo(contentID, null);
        }

        /// <summary>
        /// IDの画面まで戻り、その画面のOnRestartにパラメータを渡す。
        /// </summary>
        public void BackTo(string contentID, object parameter)
        {
            Move(new ContentMoveEventArgs { Action = ContentMoveAction.Jump, TargetContentID = contentID, Parameter = parameter });
        }

        /// <summary>
        /// ホーム画面に戻る。
        /// </summary>
        public void BackHome()
        {
            if (backStack.Count > 0)
            {
                BackTo(backStack[0].ContentID);
            }
        }

        /// <summary>
        /// IDの画面が表示中か戻り先にあるかどうか
        /// </summary>
        public bool Contains(string contentID)
        {
            return backStack.Concat(new[] { CurrentContent }).Any(p => p != null && p.ContentID == contentID);
        }

        /// <summary>
        /// 保留していた画面移動を行う。
        /// </summary>
        public void ResumeTransition()
        {
            var move = pendingMove;
            pendingMove = null;
            if (move != null)
            {
                DoMove(move);
            }
        }

        private void Move(ContentMoveEventArgs e)
        {
            if (CurrentContent != null && !CurrentContent.OnStopRequested(e))
            {
                pendingMove = e;
                return;
            }
            pendingMove = null;
            DoMove(e);
        }

        private void DoMove(ContentMoveEventArgs e)
        {
            WizardContentPanel previous = CurrentContent;
            switch (e.Action)
            {
                case ContentMoveAction.Next:
                    Stop(previous);
                    if (previous != null)
                    {
                        backStack.Add(previous);
                    }
                    Show(e.NextContentPanel);
                    e.NextContentPanel.OnStart();
                    break;

                case ContentMoveAction.Back:
                case ContentMoveAction.Previous:
                    if (backStack.Count == 0)
                    {
                        return;
                    }
                    // EnabledBackStackがfalseの画面はとばす(ホーム画面には戻る)
                    Restart(Math.Max(0, backStack.FindLastIndex(p => p.EnabledBackStack)), new WizardContentInfo { ContentID = previous.ContentID });
                    break;

                case ContentMoveAction.Jump:
                    int index = backStack.FindLastIndex(p => p.ContentID == e.TargetContentID);
                    if (index < 0)
                    {
                        if (previous != null && previous.ContentID == e.TargetContentID || backStack.Count == 0)
                        {
                            return;
                        }
                        index = 0;
                    }
                    Restart(index, new WizardContentInfo { ContentID = previous.ContentID, Parameter = e.Parameter });
                    break;
            }
        }

        /// <summary>
        /// 戻り先のindex番目の画面をふたたび表示し、その上の画面と表示中の画面を閉じる。
        /// </summary>
        private void Restart(int index, WizardContentInfo info)
        {
            WizardContentPanel target = backStack[index];
            Stop(CurrentContent);
            Close(CurrentContent);
            foreach (var panel in backStack.Skip(index + 1).ToList())
            {
                Close(panel);
            }
            backStack.RemoveRange(index, backStack.Count - index);
            Show(target);
            target.OnRestart(info);
        }

        private void Stop(WizardContentPanel panel)
        {
            if (panel != null)
            {
                panel.OnStop();
                panel.CurrentCondition = WizardContentPanel.Condition.Stopped;
                pnlContent.Controls.Remove(panel);
            }
        }

        private void Close(WizardContentPanel panel)
        {
            if (panel != null)
            {
                panel.WizardControl = null;
                panel.Dispose();
            }
        }

        private void Show(WizardContentPanel panel)
        {
            panel.WizardControl = this;
            panel.Dock = DockStyle.Fill;
            CurrentContent = panel;
            pnlContent.Controls.Add(panel);
            if (panel.ContentTitle != null)
            {
                CurrentCaption = panel.ContentTitle;
            }
            panel.CurrentCondition = WizardContentPanel.Condition.Running;
            UpdateButtons();
        }

        /// <summary>
        /// 表示中の画面のボタン設定をボタンに反映する。
        /// </summary>
        internal void UpdateButtons()
        {
            var content = CurrentContent;
            btnLeft.Visible = content != null && content.LeftButtonVisible;
            btnCenter.Visible = content != null && content.CenterButtonVisible;
            btnRight.Visible = content != null && content.RightButtonVisible;
            btnRight.Enabled = content != null && content.RightButtonEnable;
            if (content != null)
            {
                btnLeft.Text = content.LeftButtonText;
                btnCenter.Text = content.CenterButtonText;
                btnRight.Text = content.RightButtonText;
            }
        }

        private void btnLeft_Click(object sender, EventArgs e)
        {
            CurrentContent.LeftButtonClickedHandler();
        }

        private void btnCenter_Click(object sender, EventArgs e)
        {
            CurrentContent.CenterButtonClickedHandler();
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            CurrentContent.RightButtonClickedHandler();
        }

        private void InitializeComponent()
        {
            this.lblCaption = new Label();
            this.pnlContent = new Panel();
            this.btnLeft = new LogButton();
            this.btnCenter = new LogButton();
            this.btnRight = new LogButton();
            var buttons = new TableLayoutPanel();
            this.SuspendLayout();
            this.lblCaption.Dock = DockStyle.Top;
            this.lblCaption.Height = 28;
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.TextAlign = ContentAlignment.MiddleLeft;
            this.lblCaption.Font = new Font(this.Font.FontFamily, 11f, FontStyle.Bold);
            this.pnlContent.Dock = DockStyle.Fill;
            this.pnlContent.Name = "pnlContent";
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            buttons.ColumnCount = 3;
            buttons.RowCount = 1;
            foreach (var button in new[] { this.btnLeft, this.btnCenter, this.btnRight })
            {
                buttons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3f));
                button.Dock = DockStyle.Fill;
                button.OnClickLogTextFormat = "Click {0}";
                buttons.Controls.Add(button);
            }
            this.btnLeft.Name = "btnLeft";
            this.btnCenter.Name = "btnCenter";
            this.btnRight.Name = "btnRight";
            this.btnLeft.Click += new EventHandler(this.btnLeft_Click);
            this.btnCenter.Click += new EventHandler(this.btnCenter_Click);
            this.btnRight.Click += new EventHandler(this.btnRight_Click);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(buttons);
            this.Controls.Add(this.lblCaption);
            this.Name = "WizardPanel";
            this.Size = new Size(351, 380);
            this.ResumeLayout(false);
        }
    }
}
