using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// サービスサポートのログイン画面 (opened from the main window's menu:
    /// <c>new LoginDialog().ShowDialog(owner)</c>, OK once logged in). From here the user also
    /// registers, resets the password or has the user id sent.
    /// </summary>
    public class LoginDialog : AccountDialogBase
    {
        private readonly TextBox txtUserId;
        private readonly TextBox txtPassword;

        public LoginDialog()
        {
            txtUserId = AddField("UserId", false);
            txtPassword = AddField("Password", true);
            AddButton("btnRegistUser", (sender, e) => ShowAccountDialog(new UserRegistrationDialog(), "TemporaryPasswordSent"));
            AddButton("btnInitPassword", (sender, e) => ShowAccountDialog(new PasswordResetDialog(), "TemporaryPasswordSent"));
            AddButton("btnSendUserId", (sender, e) => ShowAccountDialog(new UserIdReminderDialog(), "UserIdSent"));
        }

        protected override void OnOk()
        {
            string userId = txtUserId.Text;
            LoginResponse response = Request(() => ServiceSupportFactory.Create<ILogin>().Login(userId, txtPassword.Text));
            if (response == null)
            {
                return;
            }

            LoginResponse.Data data = response.data[0];
            if (data.temp_pass_auth_flg == "1")
            {
                // 仮パスワードでのログインは、パスワードを変更して完了する
                using (var dialog = new PasswordChangeDialog(userId, txtPassword.Text))
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                }
            }
            else
            {
                ServiceSupportUser.Current.Login(userId, data.access_key);

                // パスワードの有効期限切れ: change it now, or keep it for another period
                if (data.password_expired_flg == "1")
                {
                    if (MessageDialog.ShowConfirm(GetLocalText("PasswordExpired")) == DialogResult.Yes)
                    {
                        using (var dialog = new PasswordChangeDialog(userId, txtPassword.Text))
                        {
                            dialog.ShowDialog(this);
                        }
                    }
                    else
                    {
                        Request(() => ServiceSupportFactory.Create<ILogin>().UpdateExpiredDate(userId));
                    }
                }
            }
            ServiceSupportUser.Current.UpdateLoginName();
            DialogResult = DialogResult.OK;
        }

        private void ShowAccountDialog(AccountDialogBase dialog, string doneMessageKey)
        {
            using (dialog)
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ShowMessage(GetLocalText(doneMessageKey));
                }
            }
        }
    }
}
