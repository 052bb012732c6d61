using System;
using System.Windows.Forms;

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
            // Constructed args default to NoMove, so a handler that sets nothing leaves the wizard
            // on the current screen. Cancel starts false and the other members start null.
            this.Action = ContentMoveAction.NoMove;
        }
    }
}
