using System.Windows.Forms;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// パスワード再発行画面: a temporary password is mailed to the user's address.
    /// </summary>
    public class PasswordResetDialog : AccountDialogBase
    {
        private readonly TextBox txtUserId;
        private readonly TextBox txtMailAddress;

        public PasswordResetDialog()
        {
            txtUserId = AddField("UserId", false);
            txtMailAddress = AddField("MailAddress", false);
        }

        protected override void OnOk()
        {
            if (Request(() => ServiceSupportFactory.Create<IUser>().InitPassword(txtUserId.Text, txtMailAddress.Text)) != null)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
