/*
 * Edits application-wide settings in a dialog. Load fills the controls with localized captions and
 * the stored values, and btnOk_Click copies them back through SetParameter, then saves and applies
 * the option settings. Values are read and written through the ApplicationSettingsDataOperation
 * singleton, the static SuperFastOptionSettings and ApplicationSettingsPresetBorder, and the
 * EBikeCancelingLimitationSetting instance. The super-fast checkbox starts hidden unless
 * super-fast is already enabled. Typing its key sequence on the form reveals it through
 * secretKeyHandler, and checking it then asks for a password before the tick is kept.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// Form to set application settings.
    /// </summary>
    public partial class ApplicationSettingsForm : DialogBase
    {
        /// <summary>
        /// The secret key handler.
        /// </summary>
        private SecretKeyHandler secretKeyHandler;

        #region コンストラクタ

        /// <summary>
        /// Constructor.
        /// </summary>
        public ApplicationSettingsForm()
        {
            // InitializeComponent must run first because it creates every control that the rest of
            // the class touches.
            InitializeComponent();

            // 言語設定に従ってリソースから文言を設定
            this.Text = GetLocalText(":Text");
        }

        #endregion
            
        #region イベントメソッド

        /// <summary>
        /// フォームロード時に実行するイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ApplicationSettingsForm_Load(object sender, EventArgs e)
        {
            // 言語設定に従ってリソースから文言を設定
            cbxExitConfirmation.Text = GetLocalText(cbxExitConfirmation.Name);
            cbxSendingData.Text = GetLocalText(cbxSendingData.Name);
            cbxUseSuperFast.Text = GetLocalText(cbxUseSuperFast.Name);
            cbxPresetFirmwareUpdateConfirmation.Text = GetLocalText(cbxPresetFirmwareUpdateConfirmation.Name);
            cbxAutoSetTimer.Text = GetLocalText(cbxAutoSetTimer.Name);
            cbxProxyServer.Text = GetLocalText(cbxProxyServer.Name);
            rdoSystemWebProxy.Text = GetLocalText(rdoSystemWebProxy.Name);
            rdoCustomProxy.Text = GetLocalText(rdoCustomProxy.Name);
            lblServerUrl.Text = GetLocalText(lblServerUrl.Name);
            lblServerPort.Text = GetLocalText(lblServerPort.Name);
            lblUserName.Text = GetLocalText(lblUserName.Name);
            lblPassword.Text = GetLocalText(lblPassword.Name);
            cbxCancelingEBikeLimitation.Text = GetLocalText(cbxCancelingEBikeLimitation.Name);
            // The OK and Cancel captions come from the common text table, not from this form's own
            // resources.
            btnOk.Text = GetCommonText("OK");
            btnCancel.Text = GetCommonText("Cancel");

            // 超高速化設定欄を隠し設定
            cbxUseSuperFast.Visible = SuperFastOptionSettings.Datas.UseSuperFast;

            // 超高速が利用できる場合は最初からチェックを付けておく
            if (SuperFastOptionSettings.Datas.UseSuperFast)
            {
                // The box is ticked before the CheckedChanged handlers are attached at the end of
                // Load, so this assignment does not open the password dialog.
                cbxUseSuperFast.Checked = true;
            }

            // 制限解除の設定欄を隠し設定
            cbxCancelingEBikeLimitation.Visible = cbxCancelingEBikeLimitation.Checked =
                EBikeCancelingLimitationSetting.Instance.IsOptionAvailable;

            // 保存されているこの画面の値をセットする
            cbxExitConfirmation.Checked = ApplicationSettingsDataOperation.GetInstance().Data.ExitConfirmationFlg;
            // These stored values are set after the secret-control visibility, and still before
            // any password handler exists.
            cbxSendingData.Checked = ApplicationSettingsDataOperation.GetInstance().Data.SendingData;
            cbxPresetFirmwareUpdateConfirmation.Checked = ApplicationSettingsPresetBorder.HiddenDialogFlag;
            cbxAutoSetTimer.Checked = ApplicationSettingsDataOperation.GetInstance().Data.IsAutoSetTimer;
            cbxProxyServer.Checked = ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.Enabled;
            rdoSystemWebProxy.Checked = ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.UseSystemWebProxy;
            // The two radio buttons are set as opposites of UseSystemWebProxy, so exactly one of
            // them starts selected.
            rdoCustomProxy.Checked = !ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.UseSystemWebProxy;
            txtServerUrl.Text = ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.ServerUrl;
            // The designer limits numServerPort to a Maximum of 65535; assigning a stored port
            // outside the control's range raises ArgumentOutOfRangeException.
            numServerPort.Value = ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.ServerPort;
            txtUserName.Text = ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.UserName;
            txtPassword.Text = ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.Password;

            // The form starts at its minimum size; ApplicationSettingsForm_Shown later copies the
            // size at that point into MaximumSize.
            this.Size = this.MinimumSize;

            // 秘蔵の機能を扱うコントロールを作成。
            IEnumerable<SecretKeyHandler.SecretControlInfo> secretControlInfos = CreateSecretControlInfos();

            // 秘蔵の機能を扱うハンドラを作成。
            this.secretKeyHandler = SecretKeyHandler.Of(secretControlInfos);
            
            // 秘密のキーを扱うコントロール群からCheck状態が変更された際のイベント登録を行う。
            foreach (var ctrlInfo in secretControlInfos)
            {
                // Only CheckBox targets get a handler here, so other control types are skipped
                // instead of reaching the ArgumentException in CreateCheckedChangedEventHandler.
                CheckBox chk = ctrlInfo.TargetControl as CheckBox;
                if (chk != null)
                {
                    Action<object, EventArgs> checkedChangedEventHandler 
                        = this.CreateCheckedChangedEventHandler(ctrlInfo);
                    // An Action<object, EventArgs> is not an EventHandler, so its Invoke method is
                    // wrapped in a new EventHandler delegate.
                    chk.CheckedChanged += new EventHandler(checkedChangedEventHandler.Invoke);
                }
            }
        }

        #region CreateCheckedChangedEventHandler メソッド

        /// <summary>
        /// チェック状態が変更された際のイベントハンドラを作成します。
        /// </summary>
        /// <param name="ctrlInfo"> 秘密のキーを扱うコントロール情報を指定します。</param>
        /// <returns>作成したイベントハンドラ</returns>
        private Action<object, EventArgs> CreateCheckedChangedEventHandler(SecretKeyHandler.SecretControlInfo ctrlInfo)
        {
            // 対象のコントロールをCheckBox型にキャスト。
            CheckBox chk = ctrlInfo.TargetControl as CheckBox;

            // The handler reads and resets Checked, so any target that is not a CheckBox is
            // rejected with an ArgumentException.
            if (chk == null)
            {
                throw new ArgumentException("TargetControl must be CheckBox.", "ctrlInfo");
            }

            // The lambda captures ctrlInfo and chk, so an IsAlreadyPasswordInput value set inside
            // it persists across later clicks for the life of the form.
            Action<object, EventArgs> action = (sender, e) =>
                {
                    // 隠しコマンドの入力済みの場合は終了
                    if (ctrlInfo.IsAlreadyPasswordInput)
                    {
                        return;
                    }

                    // Unchecking never prompts; only a change to the checked state asks for the
                    // password.
                    if (chk.Checked)
                    {
                        using (PasswordInputDialog passwordInputDialog = new PasswordInputDialog())
                        {
                            passwordInputDialog.PasswordUserID = ctrlInfo.PasswordUserID;
                            // The dialog is shown modally, with this form as its owner.
                            DialogResult res = passwordInputDialog.ShowDialog(this);
                            // On any result other than OK the tick is removed. That assignment
                            // raises CheckedChanged again, and with Checked now false the handler
                            // does nothing.
                            if (res == DialogResult.OK)
                            {
                                // Once this is set, later toggles return at the top of the handler
                                // without prompting again.
                                ctrlInfo.IsAlreadyPasswordInput = true;
                            }
                            else
                            {
                                // パスワード入力が完了しなかったときはチェックを外しなおす
                                chk.Checked = false;
                            }
                        }
                    }
                };

            return action;

        }
        #endregion
        
        /// <summary>
        /// フォーム表示後のイベント<br />
        /// 現在の画面サイズを固定する
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ApplicationSettingsForm_Shown(object sender, EventArgs e)
        {
            // This fixes the upper bound at the size the form has after it is first shown.
            this.MaximumSize = this.Size;
        }

        /// <summary>
        /// OKボタンを押したときのイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // 現在のデータを残しておく
            bool oldDialogHiddenValue = ApplicationSettingsDataOperation.GetInstance().Data.ExitConfirmationFlg;
            // Both old values are captured before SetParameter overwrites them; the super-fast one
            // decides whether Msg1 is shown.
            bool oldSuperFastValue = SuperFastOptionSettings.Datas.UseSuperFast;

            // 画面で設定された値で保存用のデータをセットする
            SetParameter();

            // The settings file is saved first. If that throws, the option saves and the
            // DialogResult assignment are skipped, and the dialog stays open.
            try
            {
                // ファイルに保存
                ApplicationSettingsDataOperation.GetInstance().Save();

                // Msg1 is shown only when super-fast goes from off to on. With an old value of
                // false and the box checked it is shown; with an old value of true it is not.
                if (cbxUseSuperFast.Checked && !oldSuperFastValue)
                {
                    // 超高速化FWも書き込めるようになるメッセージ
                    MessageDialog.ShowWarning(GetLocalText("Msg1"));
                }

                // IsOptionAvailable still holds the state from before the dialog, because
                // UpdateSetting runs below. Msg2 therefore appears only when the option is newly
                // turned on.
                if (cbxCancelingEBikeLimitation.Checked && !EBikeCancelingLimitationSetting.Instance.IsOptionAvailable)
                {
                    // 制限解除のメッセージ
                    MessageDialog.ShowWarning(GetLocalText("Msg2"));
                }

                // 超高速化設定の保存
                SuperFastOptionSettings.Save();

                // 制限解除設定
                EBikeCancelingLimitationSetting.Instance.UpdateSetting(cbxCancelingEBikeLimitation.Checked);

                // 画面はOK状態
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // ExitConfirmationFlg is put back to the value captured before SetParameter.
                // DialogResult stays unset, so the form remains open after the warning.
                Log.ExceptionLog(ex);

                // ファイル保存に失敗した場合は元の値に戻す
                ApplicationSettingsDataOperation.GetInstance().Data.ExitConfirmationFlg = oldDialogHiddenValue;

                // 保存に失敗したことを画面表示
                MessageDialog.Show(this,
                                   GetCommonText("SaveApplicationSettingsErrorMessage"),
                                   GetCommonText("Warning"),
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 画面で設定された値で保存用データをセットする
        /// </summary>
        private void SetParameter()
        {
            // These assignments change only the shared in-memory data; btnOk_Click persists them
            // by calling Save.
            ApplicationSettingsDataOperation.GetInstance().Data.ExitConfirmationFlg = cbxExitConfirmation.Checked;
            ApplicationSettingsDataOperation.GetInstance().Data.SendingData = cbxSendingData.Checked;

            // 超高速化設定
            SuperFastOptionSettings.Datas.UseSuperFast = cbxUseSuperFast.Checked;

            // ファームウェアアップデート時の確認表示<br />
            // ダイアログ非表示の設定をする前に、確認ダイアログの出力選択を初期化する
            if (!ApplicationSettingsPresetBorder.HiddenDialogFlag && cbxPresetFirmwareUpdateConfirmation.Checked)
            {
                // The selection is reset only when the hide flag goes from false to true. With the
                // previous flag false and the box checked, the state becomes None; if the flag was
                // already true, the stored selection is kept.
                ApplicationSettingsPresetBorder.PresetConfirmUpdateSelect = PresetConfirmUpdateSelectState.None;
            }
            ApplicationSettingsPresetBorder.HiddenDialogFlag = cbxPresetFirmwareUpdateConfirmation.Checked;

            ApplicationSettingsDataOperation.GetInstance().Data.IsAutoSetTimer = cbxAutoSetTimer.Checked;

            ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.Enabled = cbxProxyServer.Checked;
            // When the proxy is disabled, only Enabled is written; the stored URL, port, user name
            // and password keep their earlier values.
            if (cbxProxyServer.Checked)
            {
                // URL and port are written only for a custom proxy. Choosing the system proxy
                // leaves the previous custom values in the data.
                ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.UseSystemWebProxy = rdoSystemWebProxy.Checked;
                if (rdoCustomProxy.Checked)
                {
                    ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.ServerUrl = txtServerUrl.Text;
                    // The control's Maximum of 65535 keeps the value inside int range for
                    // Decimal.ToInt32.
                    ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.ServerPort = Decimal.ToInt32(numServerPort.Value);
                }
                ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.UserName = txtUserName.Text;
                ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.Password = txtPassword.Text;
            }
        }

        #region CreateSecretControlInfos メソッド
        
        /// <summary>
        /// 秘蔵の機能を扱うコントロール情報を作成します。
        /// </summary>
        /// <returns>作成した情報</returns>
        private IEnumerable<SecretKeyHandler.SecretControlInfo> CreateSecretControlInfos()
        {
            // A single entry covers the super-fast checkbox. It holds the key sequence that
            // reveals the box, the ID passed to PasswordInputDialog, and whether the password step
            // already counts as done, which is true when super-fast is enabled.
            var ctrlInfos = new[]
                               {
                                   new SecretKeyHandler.SecretControlInfo
                                       {
                                           TargetControl = this.cbxUseSuperFast,
                                           SecretKeys 
                                               = new[] { Keys.Q, Keys.U, Keys.R, Keys.H, Keys.X },
                                           PasswordUserID = "torvofen2000",
                                           IsAlreadyPasswordInput = SuperFastOptionSettings.Datas.UseSuperFast,
                                       }
                               };

            return ctrlInfos;
        }

        #endregion

        /// <summary>
        /// KeyUp イベントハンドラ
        /// </summary>
        /// <param name="sender"> 送信元オブジェクト</param>
        /// <param name="e"> イベントパラメータを指定します。</param>
        private void ApplicationSettingsForm_KeyUp(object sender, KeyEventArgs e)
        {
            // 秘蔵機能を扱うコントロールが非表示の場合は、隠しキーの入力を処理して表示する。
            if (!(this.cbxUseSuperFast.Visible) || !(this.cbxCancelingEBikeLimitation.Visible))
            {
                // KeyPreview is set in the designer, so the form receives keys even when a child
                // control has focus. The callback receives the control whose key sequence matched,
                // shows it and resizes the dialog.
                this.secretKeyHandler.Handle(e, (targetContorl) =>
                {
                    targetContorl.Visible = true;
                    this.AdjustDialogSize();
                });
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the cbxProxyServer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void cbxProxyServer_CheckedChanged(object sender, EventArgs e)
        {
            // Both groups follow the proxy checkbox; tableLayoutPanel4 inside the server group is
            // also toggled by rdoCustomProxy_CheckedChanged.
            grpServerSettings.Enabled = cbxProxyServer.Checked;
            grpUserSettings.Enabled = cbxProxyServer.Checked;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rdoCustomProxy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void rdoCustomProxy_CheckedChanged(object sender, EventArgs e)
        {
            // The URL and port inputs stay usable only while a custom proxy is selected.
            tableLayoutPanel4.Enabled = rdoCustomProxy.Checked;
        }

        #endregion
    }
}
