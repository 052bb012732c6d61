using System.Windows.Forms;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// パスワード変更画面 (opened by the login dialog after a login with a temporary or expired password).
    /// The new password comes with a new access key, with which the user is logged in.
    /// </summary>
    public class PasswordChangeDialog : AccountDialogBase
    {
        private readonly string userId;
        private readonly TextBox txtCurrentPassword;
        private readonly TextBox txtNewPassword;
        private readonly TextBox txtConfirmPassword;

        public PasswordChangeDialog(string userId, string currentPassword)
        {
            this.userId = userId;
            txtCurrentPassword = AddField("CurrentPassword", true);
            txtCurrentPassword.Text = currentPassword;
            txtNewPassword = AddField("NewPassword", true);
            txtConfirmPassword = AddField("ConfirmPassword", true);
        }

        protected override void OnOk()
        {
            if (txtNewPassword.Text != txtConfirmPassword.Text)
            {
                ShowMessage(GetLocalText("PasswordMismatch"));
                return;
            }
            UpdatePasswordResponse response = Request(() => ServiceSupportFactory.Create<IUser>().UpdatePassword(userId, txtCurrentPassword.Text, txtNewPassword.Text));
            if (response == null)
            {
                return;
            }
            ServiceSupportUser.Current.Login(userId, response.data[0].access_key);
            ServiceSupportUser.Current.UpdateLoginName();
            DialogResult = DialogResult.OK;
        }
    }
}
