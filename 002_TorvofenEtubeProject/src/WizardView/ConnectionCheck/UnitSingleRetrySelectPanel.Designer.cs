namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    partial class UnitSingleRetrySelectPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMessage2 = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pnlUnitSelection = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlUnitSelection, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(341, 309);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblMessage2
            // 
            this.lblMessage2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage2.AutoSize = true;
            this.lblMessage2.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.lblMessage2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMessage2.Location = new System.Drawing.Point(5, 27);
            this.lblMessage2.Margin = new System.Windows.Forms.Padding(5);
            this.lblMessage2.MaximumSize = new System.Drawing.Size(331, 0);
            this.lblMessage2.Name = "lblMessage2";
            this.lblMessage2.Size = new System.Drawing.Size(331, 12);
            this.lblMessage2.TabIndex = 1;
            this.lblMessage2.Text = "Message...";
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.lblMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMessage.Location = new System.Drawing.Point(5, 5);
            this.lblMessage.Margin = new System.Windows.Forms.Padding(5);
            this.lblMessage.MaximumSize = new System.Drawing.Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(331, 12);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Message...";
            // 
            // pnlUnitSelection
            // 
            this.pnlUnitSelection.AutoSize = true;
            this.pnlUnitSelection.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUnitSelection.Location = new System.Drawing.Point(15, 47);
            this.pnlUnitSelection.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.pnlUnitSelection.Name = "pnlUnitSelection";
            this.pnlUnitSelection.Size = new System.Drawing.Size(323, 0);
            this.pnlUnitSelection.TabIndex = 5;
            this.pnlUnitSelection.Visible = false;
            // 
            // UnitSingleRetrySelectPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.Name = "UnitSingleRetrySelectPanel";
            this.Size = new System.Drawing.Size(351, 319);
            this.Load += new System.EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblMessage2;
        private System.Windows.Forms.Panel pnlUnitSelection;
    }
}
