/*
 * Defines the wizard-page base class with its three buttons, plus the arguments that describe a
 * move between pages. Each page keeps its own title, button visibility and button texts, and
 * forwards every change to the hosting WizardPanel only while it is that panel's current content.
 * On load, texts from the text table are applied first, and the ":Title" key is routed to
 * ContentTitle. Subclasses hook into OnStart, OnStop, OnRestart and OnStopRequested and override
 * the three click handlers, whose defaults are Back, BackHome and nothing.
 */
using System;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// パネルの移動先
    /// </summary>
    public enum ContentMoveAction
    {
        /// <summary>
        /// 画面移動しません。
        /// </summary>
        NoMove,

        /// <summary>
        /// ラッパコントロールに対して、Nextを呼び出します。
        /// </summary>
        Next,

        /// <summary>
        /// ラッパコントロールに対して、Backを呼び出します。
        /// </summary>
        Back,

        /// <summary>
        /// ひとつ前の画面に戻ります。
        /// </summary>
        Previous,

        /// <summary>
        /// ID指定で画面遷移します。
        /// </summary>
        Jump,
    }

    /// <summary>
    /// WizardContentPanelの画面移動に関わる内容を格納するイベント引数
    /// </summary>
    public class ContentMoveEventArgs : EventArgs
    {
        /// <summary>
        /// 移動するアクションを定義します。
        /// </summary>
        public ContentMoveAction Action { set; get; }

        /// <summary>
        /// 移動するコントロールを定義する。
        /// </summary>
        public WizardContentPanel NextContentPanel { set; get; }

        /// <summary>
        /// 移動するコントロールのIDを定義する。
        /// </summary>
        public string TargetContentID { set; get; }

        /// <summary>
        /// 画面遷移先がIDの場合に、遷移先がそのIDのWizardContentPanelに渡すパラメータを格納する
        /// </summary>
        public object Parameter { set; get; }

        /// <summary>
        /// OnBeforeEnterで、フレームから画面への遷移を中止する場合は、この値をtrueに設定する。
        /// </summary>
        public bool Cancel { set; get; }


        /// <summary>
        /// コンストラクタ。初期化を行います。
        /// </summary>
        public ContentMoveEventArgs()
        {
            // With no move action set, the event defaults to staying on the current page.
            this.Action = ContentMoveAction.NoMove;
        }
    }

    /// <summary>
    /// ウィザードの1画面。WizardPanelの中に表示され、WizardPanelの3つのボタンの表示と処理を受け持つ。
    /// </summary>
    public class WizardContentPanel : BasePanel
    {
        /// <summary>
        /// 画面の状態
        /// </summary>
        public enum Condition
        {
            /// <summary>まだ開始していない</summary>
            Ready,
            /// <summary>表示中(OnStart/OnRestartからOnStopまで)</summary>
            Running,
            /// <summary>停止中(次の画面の下、または閉じた)</summary>
            Stopped,
        }

        /// <summary>
        /// ユニットとのデータリンク
        /// </summary>
        protected readonly EtubeDataLinksMain datalink = EtubeDataLinksMain.Instance;

        /// <summary>
        /// Button state is kept here even while the page is not shown, so values set before the
        /// page becomes current, as in a subclass constructor, are not lost.
        /// </summary>
        private string contentTitle;
        private bool leftButtonVisible = true;
        private bool centerButtonVisible = true;
        private bool rightButtonVisible = true;
        private bool rightButtonEnable = true;
        private string leftButtonText;
        private string centerButtonText;
        private string rightButtonText;

        /// <summary>
        /// New pages allow the back stack, start in Ready, and label their buttons Back, Stop and
        /// Next from the common text table.
        /// </summary>
        public WizardContentPanel()
        {
            EnabledBackStack = true;
            CurrentCondition = Condition.Ready;
            leftButtonText = GetCommonText("BackStr");
            centerButtonText = GetCommonText("StopStr");
            rightButtonText = GetCommonText("NextStr");
        }

        /// <summary>
        /// この画面を表示しているウィザード
        /// </summary>
        public WizardPanel WizardControl { get; internal set; }

        /// <summary>
        /// 画面のID(型の完全名)。BackToとContainsはこのIDで画面を探す。
        /// </summary>
        public virtual string ContentID
        {
            // The ID is the full type name, so two instances of the same class share one ID when
            // BackTo or Contains looks them up.
            get { return GetType().FullName; }
        }

        /// <summary>
        /// 次の画面へ進んだ後、戻る操作でこの画面に戻るかどうか(falseでも、IDを指定すれば戻れる)
        /// </summary>
        public bool EnabledBackStack { get; set; }

        public Condition CurrentCondition { get; internal set; }

        /// <summary>
        /// 画面のタイトル。表示中はウィザードのキャプションになる。
        /// </summary>
        public string ContentTitle
        {
            get { return contentTitle; }
            // The caption of the wizard is updated only while this page is current. Otherwise only
            // the field changes.
            set
            {
                contentTitle = value;
                if (IsCurrent)
                {
                    WizardControl.CurrentCaption = value;
                }
            }
        }

        /// <summary>
        /// Each button setter stores the value and then calls UpdateButtons, which does nothing
        /// unless this page is current.
        /// </summary>
        public bool LeftButtonVisible
        {
            get { return leftButtonVisible; }
            set { leftButtonVisible = value; UpdateButtons(); }
        }

        public bool CenterButtonVisible
        {
            get { return centerButtonVisible; }
            set { centerButtonVisible = value; UpdateButtons(); }
        }

        public bool RightButtonVisible
        {
            get { return rightButtonVisible; }
            set { rightButtonVisible = value; UpdateButtons(); }
        }

        public bool RightButtonEnable
        {
            get { return rightButtonEnable; }
            set { rightButtonEnable = value; UpdateButtons(); }
        }

        public string LeftButtonText
        {
            get { return leftButtonText; }
        }

        public string CenterButtonText
        {
            get { return centerButtonText; }
        }

        public string RightButtonText
        {
            get { return rightButtonText; }
        }

        /// <summary>
        /// 左ボタンのテキストを設定する(englishはニーモニック用の英語テキスト)。
        /// </summary>
        public void SetLeftButtonText(string text, string english)
        {
            // Only the display text is stored before the refresh.
            leftButtonText = text;
            UpdateButtons();
        }

        public void SetCenterButtonText(string text, string english)
        {
            centerButtonText = text;
            UpdateButtons();
        }

        public void SetRightButtonText(string text, string english)
        {
            rightButtonText = text;
            UpdateButtons();
        }

        private bool IsCurrent
        {
            // False when the page is not hosted or is hosted but not the current content, which
            // makes title and button updates local only.
            get { return WizardControl != null && WizardControl.CurrentContent == this; }
        }

        private void UpdateButtons()
        {
            if (IsCurrent)
            {
                WizardControl.UpdateButtons();
            }
        }

        protected override void InitializeSpecialTextTableKeys()
        {
            // The ":Title" entry in the text table is applied through ContentTitle, so the wizard
            // caption follows when this page is current.
            specialTextTableKeys.Add(":Title", (value, english) => ContentTitle = value);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Table texts are applied before base.OnLoad, so Load handlers such as a subclass's
            // DoLoad run afterwards and their label texts win.
            SetControlTextsFromTextTable();
            base.OnLoad(e);
        }

        /// <summary>
        /// 画面が表示され、処理を開始するときに呼ばれる。
        /// </summary>
        internal virtual void OnStart()
        {
        }

        /// <summary>
        /// 画面の表示を終えるとき(次の画面へ進む、戻る、閉じる)に呼ばれる。
        /// </summary>
        internal virtual void OnStop()
        {
        }

        /// <summary>
        /// 戻る操作でこの画面がふたたび表示されたときに呼ばれる。
        /// </summary>
        internal virtual void OnRestart(WizardContentInfo info)
        {
        }

        /// <summary>
        /// 画面移動の前に呼ばれる。falseを返すと移動は保留され、ResumeTransitionで再開される。
        /// </summary>
        internal virtual bool OnStopRequested(ContentMoveEventArgs e)
        {
            // Returning true lets the move go ahead at once. Overrides such as the PC-connect
            // panel's can do cleanup first.
            return true;
        }

        /// <summary>
        /// 左(戻る)ボタンのデフォルト処理: ひとつ前の画面に戻る。
        /// </summary>
        public virtual void LeftButtonClickedHandler()
        {
            // The default left button calls Back on the hosting wizard, so WizardControl must be
            // set before any click.
            WizardControl.Back();
        }

        /// <summary>
        /// 中央(中止)ボタンのデフォルト処理: ホーム画面に戻る。
        /// </summary>
        public virtual void CenterButtonClickedHandler()
        {
            // Subclasses call this base handler to finish their own center-button processing by
            // going home.
            WizardControl.BackHome();
        }

        /// <summary>
        /// 右(次へ)ボタンのデフォルト処理: なし。
        /// </summary>
        public virtual void RightButtonClickedHandler()
        {
        }
    }
}
