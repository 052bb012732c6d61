namespace Torvofen.EtubeProject
{
    partial class ApplicationSettingsForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationSettingsForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cbxSendingData = new System.Windows.Forms.CheckBox();
            this.cbxPresetFirmwareUpdateConfirmation = new System.Windows.Forms.CheckBox();
            this.cbxCancelingEBikeLimitation = new System.Windows.Forms.CheckBox();
            this.cbxUseSuperFast = new System.Windows.Forms.CheckBox();
            this.cbxExitConfirmation = new System.Windows.Forms.CheckBox();
            this.btnOk = new Torvofen.EtubeCommons.LogButton();
            this.btnCancel = new Torvofen.EtubeCommons.LogButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cbxProxyServer = new System.Windows.Forms.CheckBox();
            this.grpServerSettings = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.rdoSystemWebProxy = new System.Windows.Forms.RadioButton();
            this.rdoCustomProxy = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.lblServerUrl = new System.Windows.Forms.Label();
            this.txtServerUrl = new System.Windows.Forms.TextBox();
            this.lblServerPort = new System.Windows.Forms.Label();
            this.numServerPort = new System.Windows.Forms.NumericUpDown();
            this.grpUserSettings = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.cbxAutoSetTimer = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.grpServerSettings.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numServerPort)).BeginInit();
            this.grpUserSettings.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.Controls.Add(this.cbxSendingData, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbxPresetFirmwareUpdateConfirmation, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cbxCancelingEBikeLimitation, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.cbxUseSuperFast, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.cbxExitConfirmation, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 3, 8);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 4, 8);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.cbxAutoSetTimer, 0, 3);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(0, 80);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // cbxSendingData
            // 
            resources.ApplyResources(this.cbxSendingData, "cbxSendingData");
            this.cbxSendingData.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.cbxSendingData, 5);
            this.cbxSendingData.Name = "cbxSendingData";
            this.cbxSendingData.UseVisualStyleBackColor = false;
            // 
            // cbxPresetFirmwareUpdateConfirmation
            // 
            resources.ApplyResources(this.cbxPresetFirmwareUpdateConfirmation, "cbxPresetFirmwareUpdateConfirmation");
            this.cbxPresetFirmwareUpdateConfirmation.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.cbxPresetFirmwareUpdateConfirmation, 5);
            this.cbxPresetFirmwareUpdateConfirmation.Name = "cbxPresetFirmwareUpdateConfirmation";
            this.cbxPresetFirmwareUpdateConfirmation.UseVisualStyleBackColor = false;
            // 
            // cbxCancelingEBikeLimitation
            // 
            resources.ApplyResources(this.cbxCancelingEBikeLimitation, "cbxCancelingEBikeLimitation");
            this.cbxCancelingEBikeLimitation.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.cbxCancelingEBikeLimitation, 5);
            this.cbxCancelingEBikeLimitation.Name = "cbxCancelingEBikeLimitation";
            this.cbxCancelingEBikeLimitation.UseVisualStyleBackColor = false;
            // 
            // cbxUseSuperFast
            // 
            resources.ApplyResources(this.cbxUseSuperFast, "cbxUseSuperFast");
            this.cbxUseSuperFast.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.cbxUseSuperFast, 5);
            this.cbxUseSuperFast.Name = "cbxUseSuperFast";
            this.cbxUseSuperFast.UseVisualStyleBackColor = false;
            // 
            // cbxExitConfirmation
            // 
            resources.ApplyResources(this.cbxExitConfirmation, "cbxExitConfirmation");
            this.cbxExitConfirmation.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.cbxExitConfirmation, 5);
            this.cbxExitConfirmation.Name = "cbxExitConfirmation";
            this.cbxExitConfirmation.UseVisualStyleBackColor = false;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.MinimumSize = new System.Drawing.Size(80, 22);
            this.btnOk.Name = "btnOk";
            this.btnOk.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.MinimumSize = new System.Drawing.Size(80, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 5);
            this.tableLayoutPanel2.Controls.Add(this.cbxProxyServer, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.grpServerSettings, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.grpUserSettings, 1, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // cbxProxyServer
            // 
            resources.ApplyResources(this.cbxProxyServer, "cbxProxyServer");
            this.cbxProxyServer.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.SetColumnSpan(this.cbxProxyServer, 5);
            this.cbxProxyServer.Name = "cbxProxyServer";
            this.cbxProxyServer.UseVisualStyleBackColor = false;
            this.cbxProxyServer.CheckedChanged += new System.EventHandler(this.cbxProxyServer_CheckedChanged);
            // 
            // grpServerSettings
            // 
            resources.ApplyResources(this.grpServerSettings, "grpServerSettings");
            this.grpServerSettings.Controls.Add(this.tableLayoutPanel3);
            this.grpServerSettings.Name = "grpServerSettings";
            this.grpServerSettings.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.rdoSystemWebProxy, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.rdoCustomProxy, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 1, 2);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // rdoSystemWebProxy
            // 
            resources.ApplyResources(this.rdoSystemWebProxy, "rdoSystemWebProxy");
            this.tableLayoutPanel3.SetColumnSpan(this.rdoSystemWebProxy, 2);
            this.rdoSystemWebProxy.Name = "rdoSystemWebProxy";
            this.rdoSystemWebProxy.TabStop = true;
            this.rdoSystemWebProxy.UseVisualStyleBackColor = true;
            // 
            // rdoCustomProxy
            // 
            resources.ApplyResources(this.rdoCustomProxy, "rdoCustomProxy");
            this.tableLayoutPanel3.SetColumnSpan(this.rdoCustomProxy, 2);
            this.rdoCustomProxy.Name = "rdoCustomProxy";
            this.rdoCustomProxy.TabStop = true;
            this.rdoCustomProxy.UseVisualStyleBackColor = true;
            this.rdoCustomProxy.CheckedChanged += new System.EventHandler(this.rdoCustomProxy_CheckedChanged);
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.lblServerUrl, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.txtServerUrl, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblServerPort, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.numServerPort, 1, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // lblServerUrl
            // 
            resources.ApplyResources(this.lblServerUrl, "lblServerUrl");
            this.lblServerUrl.Name = "lblServerUrl";
            // 
            // txtServerUrl
            // 
            resources.ApplyResources(this.txtServerUrl, "txtServerUrl");
            this.txtServerUrl.Name = "txtServerUrl";
            // 
            // lblServerPort
            // 
            resources.ApplyResources(this.lblServerPort, "lblServerPort");
            this.lblServerPort.Name = "lblServerPort";
            // 
            // numServerPort
            // 
            resources.ApplyResources(this.numServerPort, "numServerPort");
            this.numServerPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numServerPort.Name = "numServerPort";
            // 
            // grpUserSettings
            // 
            resources.ApplyResources(this.grpUserSettings, "grpUserSettings");
            this.grpUserSettings.Controls.Add(this.tableLayoutPanel5);
            this.grpUserSettings.Name = "grpUserSettings";
            this.grpUserSettings.TabStop = false;
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.lblUserName, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.txtUserName, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.lblPassword, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.txtPassword, 1, 1);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // cbxAutoSetTimer
            // 
            resources.ApplyResources(this.cbxAutoSetTimer, "cbxAutoSetTimer");
            this.cbxAutoSetTimer.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.cbxAutoSetTimer, 5);
            this.cbxAutoSetTimer.Name = "cbxAutoSetTimer";
            this.cbxAutoSetTimer.UseVisualStyleBackColor = false;
            // 
            // ApplicationSettingsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel1);
            this.KeyPreview = true;
            this.Name = "ApplicationSettingsForm";
            this.Load += new System.EventHandler(this.ApplicationSettingsForm_Load);
            this.Shown += new System.EventHandler(this.ApplicationSettingsForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ApplicationSettingsForm_KeyUp);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.grpServerSettings.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numServerPort)).EndInit();
            this.grpUserSettings.ResumeLayout(false);
            this.grpUserSettings.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox cbxPresetFirmwareUpdateConfirmation;
        private System.Windows.Forms.CheckBox cbxCancelingEBikeLimitation;
        private System.Windows.Forms.CheckBox cbxUseSuperFast;
        private System.Windows.Forms.CheckBox cbxExitConfirmation;
        private Torvofen.EtubeCommons.LogButton btnOk;
        private Torvofen.EtubeCommons.LogButton btnCancel;
        private System.Windows.Forms.CheckBox cbxSendingData;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.CheckBox cbxProxyServer;
        private System.Windows.Forms.GroupBox grpServerSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.RadioButton rdoSystemWebProxy;
        private System.Windows.Forms.GroupBox grpUserSettings;
        private System.Windows.Forms.RadioButton rdoCustomProxy;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label lblServerUrl;
        private System.Windows.Forms.TextBox txtServerUrl;
        private System.Windows.Forms.Label lblServerPort;
        private System.Windows.Forms.NumericUpDown numServerPort;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.CheckBox cbxAutoSetTimer;
    }
}
