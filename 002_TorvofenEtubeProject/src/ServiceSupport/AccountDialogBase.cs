using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// Base of the service-support account dialogs: labelled fields one per row, a message line
    /// and the buttons. Texts come from the dialog's section of the text table: ":Text" is the
    /// title, "lbl" + field name each label, a button's name its text.
    /// </summary>
    public abstract class AccountDialogBase : DialogBase
    {
        private readonly TableLayoutPanel tableLayoutPanel1;
        private readonly FlowLayoutPanel buttons;
        private readonly Label lblMessage;
        private readonly LogButton btnOk;
        private readonly LogButton btnCancel;

        protected AccountDialogBase()
        {
            tableLayoutPanel1 = new TableLayoutPanel { Location = new Point(8, 30), AutoSize = true, ColumnCount = 2, BackColor = Color.White };
            lblMessage = new Label { Name = "lblMessage", AutoSize = true, ForeColor = Color.Red };
            buttons = new FlowLayoutPanel { AutoSize = true };
            btnOk = new LogButton { Name = "btnOk", OnClickLogTextFormat = "Button '{0}' is clicked." };
            btnCancel = new LogButton { Name = "btnCancel", OnClickLogTextFormat = "Button '{0}' is clicked.", DialogResult = DialogResult.Cancel };
            btnOk.Click += (sender, e) => OnOk();
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.Add(tableLayoutPanel1);
        }

        /// <summary>
        /// 入力欄を追加する
        /// </summary>
        /// <param name="name">項目名 (controls "lbl" + name and "txt" + name)</param>
        /// <param name="password">パスワード欄か</param>
        protected TextBox AddField(string name, bool password)
        {
            var textBox = new TextBox { Name = "txt" + name, Width = 220, UseSystemPasswordChar = password };
            AddRow(name, textBox);
            return textBox;
        }

        /// <summary>
        /// 選択欄を追加する (controls "lbl" + name and "cmb" + name)
        /// </summary>
        protected ComboBox AddChoice(string name)
        {
            var comboBox = new ComboBox { Name = "cmb" + name, Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
            AddRow(name, comboBox);
            return comboBox;
        }

        /// <summary>
        /// OK・キャンセルの後ろにボタンを追加する
        /// </summary>
        protected void AddButton(string name, EventHandler click)
        {
            var button = new LogButton { Name = name, AutoSize = true, OnClickLogTextFormat = "Button '{0}' is clicked." };
            button.Click += click;
            buttons.Controls.Add(button);
        }

        /// <summary>
        /// OKボタン押下時の処理
        /// </summary>
        protected abstract void OnOk();

        /// <summary>
        /// メッセージ欄に表示する
        /// </summary>
        protected void ShowMessage(string text)
        {
            lblMessage.Text = text;
        }

        /// <summary>
        /// Calls the API and returns its response when it succeeded; otherwise shows why in the
        /// message line (the text table's common text named as the result code in
        /// ServiceSupportResult.Code, else "ApiError"; "ApiNetworkError" when the call failed) and
        /// returns null.
        /// </summary>
        protected T Request<T>(Func<T> call) where T : ServiceSupportResponse
        {
            T response;
            try
            {
                response = call();
            }
            catch (Exception ex)
            {
                Log.ExceptionLog(ex);
                ShowMessage(GetCommonText("ApiNetworkError"));
                return null;
            }
            if (response.result.Success)
            {
                return response;
            }
            var code = typeof(ServiceSupportResult.Code).GetFields().FirstOrDefault(f => (string)f.GetValue(null) == response.result.code);
            ShowMessage((code == null ? null : GetCommonText(code.Name)) ?? GetCommonText("ApiError"));
            return null;
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = GetLocalText(":Text");
            foreach (Control control in tableLayoutPanel1.Controls.OfType<Label>().Concat<Control>(buttons.Controls.OfType<Button>()))
            {
                control.Text = GetLocalText(control.Name);
            }
            btnOk.Text = GetCommonText("OK");
            btnCancel.Text = GetCommonText("Cancel");
            tableLayoutPanel1.Controls.Add(lblMessage);
            tableLayoutPanel1.SetColumnSpan(lblMessage, 2);
            tableLayoutPanel1.Controls.Add(buttons);
            tableLayoutPanel1.SetColumnSpan(buttons, 2);
            base.OnLoad(e);
        }

        private void AddRow(string name, Control input)
        {
            tableLayoutPanel1.Controls.Add(new Label { Name = "lbl" + name, AutoSize = true, Anchor = AnchorStyles.Left });
            tableLayoutPanel1.Controls.Add(input);
        }
    }
}
