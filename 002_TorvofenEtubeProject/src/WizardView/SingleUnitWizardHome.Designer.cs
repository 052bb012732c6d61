namespace Torvofen.EtubeProject.WizardView
{
    partial class SingleUnitWizardHome
    {
        /// <summary>
        /// 必要なデザイナ変数です。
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMessage2 = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnCustomize = new Torvofen.EtubeCommons.LogButton();
            this.btnUnitLog = new Torvofen.EtubeCommons.LogButton();
            this.btnOperationCounter = new Torvofen.EtubeCommons.LogButton();
            this.btnWarranty = new Torvofen.EtubeCommons.LogButton();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.lblMessage2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(5, 5);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(341, 300);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // lblMessage2
            // 
            this.lblMessage2.AutoSize = true;
            this.lblMessage2.Location = new System.Drawing.Point(3, 12);
            this.lblMessage2.Name = "lblMessage2";
            this.lblMessage2.Size = new System.Drawing.Size(35, 12);
            this.lblMessage2.TabIndex = 1;
            this.lblMessage2.Text = "label1";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(3, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(35, 12);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "label1";
            // 
            // btnCustomize
            // 
            this.btnCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomize.Enabled = false;
            this.btnCustomize.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnCustomize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCustomize.Location = new System.Drawing.Point(201, 211);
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
            this.btnUnitLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUnitLog.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnUnitLog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUnitLog.Location = new System.Drawing.Point(20, 140);
            this.btnUnitLog.Margin = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.btnUnitLog.Name = "btnUnitLog";
            this.btnUnitLog.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnUnitLog.Size = new System.Drawing.Size(311, 30);
            this.btnUnitLog.TabIndex = 700;
            this.btnUnitLog.Text = "ユニットログ取得";
            this.btnUnitLog.UseVisualStyleBackColor = true;
            this.btnUnitLog.Click += new System.EventHandler(this.btnUnitLog_Click);
            // 
            // btnOperationCounter
            // 
            this.btnOperationCounter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOperationCounter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnOperationCounter.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnOperationCounter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOperationCounter.Location = new System.Drawing.Point(28, 148);
            this.btnOperationCounter.Margin = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.btnOperationCounter.Name = "btnOperationCounter";
            this.btnOperationCounter.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnOperationCounter.Size = new System.Drawing.Size(311, 30);
            this.btnOperationCounter.TabIndex = 730;
            this.btnOperationCounter.Text = "動作回数表示";
            this.btnOperationCounter.UseVisualStyleBackColor = true;
            this.btnOperationCounter.Click += new System.EventHandler(this.btnOperationCounter_Click);
            // 
            // btnWarranty
            // 
            this.btnWarranty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWarranty.Enabled = false;
            this.btnWarranty.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnWarranty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnWarranty.Location = new System.Drawing.Point(10, 140);
            this.btnWarranty.Margin = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.btnWarranty.Name = "btnWarranty";
            this.btnWarranty.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnWarranty.Size = new System.Drawing.Size(311, 30);
            this.btnWarranty.TabIndex = 760;
            this.btnWarranty.Text = "ワランティ(&W)";
            this.btnWarranty.UseVisualStyleBackColor = true;
            this.btnWarranty.Visible = false;
            this.btnWarranty.Click += new System.EventHandler(this.btnWarranty_Click);
            // 
            // SingleUnitWizardHome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnWarranty);
            this.Controls.Add(this.btnOperationCounter);
            this.Controls.Add(this.btnCustomize);
            this.Controls.Add(this.btnUnitLog);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "SingleUnitWizardHome";
            this.Size = new System.Drawing.Size(351, 310);
            this.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            this.Controls.SetChildIndex(this.btnUnitLog, 0);
            this.Controls.SetChildIndex(this.btnCustomize, 0);
            this.Controls.SetChildIndex(this.btnOperationCounter, 0);
            this.Controls.SetChildIndex(this.btnWarranty, 0);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblMessage;
        private Torvofen.EtubeCommons.LogButton btnCustomize;
        private System.Windows.Forms.Label lblMessage2;
        private Torvofen.EtubeCommons.LogButton btnUnitLog;
        private Torvofen.EtubeCommons.LogButton btnOperationCounter;
        private Torvofen.EtubeCommons.LogButton btnWarranty;
    }
}
