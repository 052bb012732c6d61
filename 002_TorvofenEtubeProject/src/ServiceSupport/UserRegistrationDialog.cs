using System;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// ユーザ登録画面: the account is made with a temporary password mailed to the address.
    /// </summary>
    public class UserRegistrationDialog : AccountDialogBase
    {
        private readonly TextBox txtUserId;
        private readonly ComboBox cmbUserType;
        private readonly TextBox txtMailAddress;
        private readonly ComboBox cmbCountry;
        private readonly TextBox txtCompanyName;
        private readonly TextBox txtZipCode;
        private readonly TextBox txtAddress1;
        private readonly TextBox txtAddress2;
        private readonly TextBox txtContactPerson;
        private readonly TextBox txtTelefon;

        public UserRegistrationDialog()
        {
            txtUserId = AddField("UserId", false);
            cmbUserType = AddChoice("UserType");
            txtMailAddress = AddField("MailAddress", false);
            cmbCountry = AddChoice("Country");
            txtCompanyName = AddField("CompanyName", false);
            txtZipCode = AddField("ZipCode", false);
            txtAddress1 = AddField("Address1", false);
            txtAddress2 = AddField("Address2", false);
            txtContactPerson = AddField("ContactPerson", false);
            txtTelefon = AddField("Telefon", false);
        }

        protected override void OnLoad(EventArgs e)
        {
            // ユーザ種別 "1", "2" (texts UserType1, UserType2)
            cmbUserType.Items.AddRange(new object[] { GetLocalText("UserType1"), GetLocalText("UserType2") });
            cmbUserType.SelectedIndex = 0;

            // 国名は表示順(数値)に並べる
            GetCountryResponse countries = Request(() => ServiceSupportFactory.Create<ICountry>().GetCountry());
            if (countries != null)
            {
                cmbCountry.Items.AddRange(countries.data.OrderBy(c => int.Parse(c.order)).Select(c => c.country).ToArray());
            }
            base.OnLoad(e);
        }

        protected override void OnOk()
        {
            RegistUserResponse response = Request(() => ServiceSupportFactory.Create<IUser>().RegistUser(txtUserId.Text, (cmbUserType.SelectedIndex + 1).ToString(), txtMailAddress.Text,
                (string)cmbCountry.SelectedItem, txtCompanyName.Text, txtZipCode.Text, txtAddress1.Text, txtAddress2.Text, txtContactPerson.Text, txtTelefon.Text));
            if (response != null)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
