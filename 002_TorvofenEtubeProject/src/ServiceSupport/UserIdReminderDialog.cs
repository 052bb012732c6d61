using System.Windows.Forms;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// ユーザID通知画面: the user id registered with the mail address is mailed to it.
    /// </summary>
    public class UserIdReminderDialog : AccountDialogBase
    {
        private readonly TextBox txtMailAddress;

        public UserIdReminderDialog()
        {
            txtMailAddress = AddField("MailAddress", false);
        }

        protected override void OnOk()
        {
            if (Request(() => ServiceSupportFactory.Create<IUser>().SendUserId(txtMailAddress.Text)) != null)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
