using System;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.UnitLog;
using Torvofen.EtubeProject.WizardView.Customize;
using Torvofen.EtubeProject.ServiceSupport.Warranty;
using Torvofen.EtubeProject.WizardView.Offline;
using static Torvofen.EtubeData.Constants;
using Torvofen.EtubeProject.ServiceSupport;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    ///  E-トレインホーム画面
    /// </summary>
    public class EMTBWizardHome : WizardHomeBase
    {
        /// <summary>
        /// カスタマイズボタン
        /// </summary>
        private LogButton btnCustomize;
        /// <summary>
        /// ユニットログ取得ボタン
        /// </summary>
        private LogButton btnUnitLog;
        /// <summary>
        /// Warrantyボタン
        /// </summary>
        private LogButton btnWarranty;
        /// <summary>
        /// OffLineボタン
        /// </summary>
        private LogButton btnOffLine;

        /// <summary>
        /// Designer container; Dispose releases it only when disposing and it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// ケーブル画像の高さ
        /// </summary>
        protected override int? CableImageMaximumHeight
        {
            get { return 294; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EMTBWizardHome()
        {
            // Must run first: it creates the buttons that the following lines add. Without it,
            // Controls.Add would receive null references.
            this.InitializeComponent();

            // All buttons go in column 0, at rows taken from availableRowIndexes. Warranty and
            // OffLine sit 5 and 6 rows after the last available row; for example, a last index of
            // 3 puts them in rows 8 and 9. First() and Last() throw if the sequence is empty.
            this.tableLayoutPanel1.Controls.Add(this.btnCustomize, 0, this.availableRowIndexes.First());
            this.tableLayoutPanel1.Controls.Add(this.btnUnitLog, 0, this.availableRowIndexes.Last());
            this.tableLayoutPanel1.Controls.Add(this.btnWarranty, 0, this.availableRowIndexes.Last() + 5);
            this.tableLayoutPanel1.Controls.Add(this.btnOffLine, 0, this.availableRowIndexes.Last() + 6);
            // The height cap of 256 is below the designer height of 310, so the lower buttons are
            // reached by scrolling. The width is fixed at the current Width.
            this.AutoScroll = true;
            this.MaximumSize = new System.Drawing.Size(this.Width, 256);

            // One handler serves setting updates, login and logout. All three are unsubscribed in
            // DoDisposed so that these shared instances stop calling into a disposed panel.
            EBikeCancelingLimitationSetting.Instance.Updated += this.EBikeCancelingLimitationSetting_Updated;
            ServiceSupportUser.Current.LoggedIn += EBikeCancelingLimitationSetting_Updated;
            ServiceSupportUser.Current.LoggedOut += EBikeCancelingLimitationSetting_Updated;
            this.Disposed += this.DoDisposed;
        }

        /// <summary>
        /// Disposed
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">引数</param>
        private void DoDisposed(object sender, EventArgs e)
        {
            EBikeCancelingLimitationSetting.Instance.Updated -= this.EBikeCancelingLimitationSetting_Updated;
            ServiceSupportUser.Current.LoggedIn -= EBikeCancelingLimitationSetting_Updated;
            ServiceSupportUser.Current.LoggedOut -= EBikeCancelingLimitationSetting_Updated;
        }

        /// <summary>
        /// EBikeキャンセル制限設定の更新時
        /// </summary>
        /// <param name="sender">イベント発生原因</param>
        /// <param name="e">イベント引数</param>
        private void EBikeCancelingLimitationSetting_Updated(object sender, EventArgs e)
        {
            // The menu is rebuilt only while the panel is Running. Events in any other state are
            // ignored.
            if (this.CurrentCondition == WizardContentPanel.Condition.Running)
            {
                this.UpdateMenu();
            }
        }

        /// <summary>
        /// ホーム画面の項目を更新します。
        /// </summary>
        public override void UpdateMenuItems()
        {
            base.UpdateMenuItems();

            // Variable switches, minus those listed as unavailable for settings.
            var enableSws = Torvofen.EtubeData.Constants.Units.SwitchGroups.VariableSwitches.Except(Torvofen.EtubeData.Constants.Units.SwitchGroups.SettingUnAvailableSwitches);
            // Enabled if any connected unit is one of the four unit types, has a model number in
            // enableSws, or is in category SW, FD or SC. With no connected units it is disabled.
            this.btnCustomize.Enabled = UnitManager.ConnectedUnitList.Any(u => (u is SwS705Unit) || (u is SwE6010RUnit) || (u is SwM8050RUnit) || (u is SwM9050RUnit)
                || enableSws.Contains(u.UnitSpec.ModelNo) || (u.UnitSpec.Category.In(UnitCategory.SW, UnitCategory.FD, UnitCategory.SC))
                );
            // Unlike Customize, EW units also enable log reading.
            this.btnUnitLog.Enabled = UnitManager.IsAnyUnitCategoryConnected(UnitCategory.SW, UnitCategory.FD, UnitCategory.EW, UnitCategory.SC);

            if (ServiceSupportUser.Current.IsLogin)
            {
                bool authSuccess = false;
                // Any exception, such as a communication failure, leaves authSuccess false, so
                // Warranty stays hidden instead of raising an error.
                try
                {
                    GetScreenAuthorityResponse response = ServiceSupportUser.Current.authCheck(ServiceSupportUser.authType.WarrantyAvailable);
                    // After an access-key error the user is logged out, but authSuccess is still
                    // read from the same response.
                    if (response.result.AccessKeyAuthenticationError == true)
                    {
                        MessageDialog.ShowAccessKeyAuthenticationError();
                        ServiceSupportUser.Current.Logout();
                    }
                    authSuccess = response.authSuccess;
                }
                catch
                {  //通信エラー、未ログイン等では表示しない様に
                }
                finally
                {
                    // Runs on success, failure and exception alike, so the shown name also
                    // reflects a Logout done above.
                    ServiceSupportUser.Current.UpdateLoginName();
                }
                this.btnWarranty.Visible = authSuccess;
            }
            else
            {
                this.btnWarranty.Visible = false;
            }
            // Depends only on the setting, not on login state.
            this.btnOffLine.Visible = EBikeCancelingLimitationSetting.Instance.IsOptionAvailable;
        }

        /// <summary>
        /// カスタマイズボタン押下
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">引数</param>
        private void btnCustomize_Click(object sender, EventArgs e)
        {
            WizardControl.Next(new CustomizeMenuPanel());
        }
        
        /// <summary>
        /// ユニットログ取得ボタン押下
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">引数</param>
        private void btnUnitLog_Click(object sender, EventArgs e)
        {
            var nextPanel = new UnitLogReadingPanel();
            // Computed at click time, so the list matches the units connected at that moment.
            nextPanel.NotConnectedUnits = new RequiredUnitManager().GetNonConnectedRequiredUnits();
            WizardControl.Next(nextPanel);
        }

        /// <summary> 
        /// Warrantyボタン
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">引数</param>
        private void btnWarranty_Click(object sender, EventArgs e)
        {
            WizardControl.Next(new WarrantyMenuPanel());
        }

        /// <summary>
        /// OffLine
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">引数</param>
        private void btnOffLine_Click(object sender, EventArgs e)
        {
            WizardControl.Next(new OfflineMenuPanel());
        }

        /// <summary>
        /// 使用されているリソースに、後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCustomize = new LogButton();
            this.btnUnitLog = new LogButton();
            this.btnWarranty = new LogButton();
            this.btnOffLine = new LogButton();
            this.SuspendLayout();
            // 
            // btnCustomize
            // 
            this.btnCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomize.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnCustomize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCustomize.Location = new System.Drawing.Point(10, 255);
            this.btnCustomize.Margin = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.btnCustomize.Name = "btnCustomize";
            this.btnCustomize.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnCustomize.Size = new System.Drawing.Size(311, 30);
            this.btnCustomize.TabIndex = 100;
            this.btnCustomize.Text = "カスタマイズ(&C)";
            this.btnCustomize.UseVisualStyleBackColor = true;
            this.btnCustomize.Click += new System.EventHandler(this.btnCustomize_Click);
            // 
            // btnUnitLog
            // 
            this.btnUnitLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUnitLog.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnUnitLog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUnitLog.Location = new System.Drawing.Point(18, 270);
            this.btnUnitLog.Margin = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.btnUnitLog.Name = "btnUnitLog";
            this.btnUnitLog.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnUnitLog.Size = new System.Drawing.Size(311, 30);
            this.btnUnitLog.TabIndex = 700;
            this.btnUnitLog.Text = "ユニットログ取得";
            this.btnUnitLog.UseVisualStyleBackColor = true;
            this.btnUnitLog.Click += new System.EventHandler(this.btnUnitLog_Click);
            // 
            // btnWarranty
            // 
            this.btnWarranty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWarranty.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnWarranty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnWarranty.Location = new System.Drawing.Point(40, 280);
            this.btnWarranty.Margin = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.btnWarranty.Name = "btnWarranty";
            this.btnWarranty.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnWarranty.Size = new System.Drawing.Size(311, 30);
            this.btnWarranty.TabIndex = 760;
            this.btnWarranty.Text = "Warranty";
            this.btnWarranty.UseVisualStyleBackColor = true;
            this.btnWarranty.Click += new System.EventHandler(this.btnWarranty_Click);
            // 
            // btnOffLine
            // 
            this.btnOffLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOffLine.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnOffLine.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOffLine.Location = new System.Drawing.Point(30, 280);
            this.btnOffLine.Margin = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.btnOffLine.Name = "btnOffLine";
            this.btnOffLine.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnOffLine.Size = new System.Drawing.Size(311, 30);
            this.btnOffLine.TabIndex = 770;
            this.btnOffLine.Text = "OffLine";
            this.btnOffLine.UseVisualStyleBackColor = true;
            this.btnOffLine.Click += new System.EventHandler(this.btnOffLine_Click);
            // 
            // EMTBWizardHome
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.btnWarranty);
            this.Controls.Add(this.btnOffLine);
            this.Controls.Add(this.btnUnitLog);
            this.Controls.Add(this.btnCustomize);
            this.Name = "EMTBWizardHome";
            this.Size = new System.Drawing.Size(351, 310);
            this.Controls.SetChildIndex(this.btnCustomize, 0);
            this.Controls.SetChildIndex(this.btnUnitLog, 0);
            this.Controls.SetChildIndex(this.btnOffLine, 0);
            this.Controls.SetChildIndex(this.btnWarranty, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
