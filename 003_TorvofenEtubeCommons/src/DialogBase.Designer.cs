namespace Torvofen.EtubeCommons
{
    partial class DialogBase
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        internal System.Windows.Forms.Label lalDialogTitle;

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

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogBase));
            this.lalDialogTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lalDialogTitle
            // 
            resources.ApplyResources(this.lalDialogTitle, "lalDialogTitle");
            this.lalDialogTitle.BackColor = System.Drawing.Color.Transparent;
            this.lalDialogTitle.Name = "lalDialogTitle";
            this.lalDialogTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DialogBase_MouseMove);
            this.lalDialogTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DialogBase_MouseDown);
            this.lalDialogTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DialogBase_MouseUp);
            // 
            // DialogBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lalDialogTitle);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogBase";
            this.ShowInTaskbar = false;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DialogBase_MouseUp);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DialogBase_MouseDoubleClick);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DialogBase_FormClosed);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DialogBase_MouseDown);
            this.Resize += new System.EventHandler(this.DialogBase_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DialogBase_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
