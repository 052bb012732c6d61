using System.Windows.Forms;
using Torvofen.EtubeData;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// アプリケーション名を題名とするメッセージボックスを表示します。
    /// </summary>
    public static class MessageDialog
    {
        /// <summary>
        /// オーナーを指定しない場合に使うオーナー(メイン画面)
        /// </summary>
        public static IWin32Window DefaultOwner { get; set; }

        /// <summary>
        /// メッセージボックスを表示します(オーナーがnullならDefaultOwner)。
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner ?? DefaultOwner, text, caption, buttons, icon);
        }

        /// <summary>
        /// 情報メッセージを表示します。
        /// </summary>
        public static DialogResult ShowInformation(string text)
        {
            return Show(null, text, Constants.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 警告メッセージを表示します。
        /// </summary>
        public static DialogResult ShowWarning(string text)
        {
            return Show(null, text, Constants.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// アクセスキー認証エラー(ログインの期限切れ)を表示します。
        /// </summary>
        public static DialogResult ShowAccessKeyAuthenticationError()
        {
            return ShowWarning(TextTableManager.GetCommonText("AccessKeyAuthenticationError"));
        }

        /// <summary>
        /// はい/いいえの確認メッセージを表示します。
        /// </summary>
        public static DialogResult ShowConfirm(string text)
        {
            return Show(null, text, Constants.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
