using System.Drawing;
using System.Windows.Forms;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// 起動中に表示するスプラッシュ画面(MainFormManagerが表示し、メイン画面の表示で閉じる)
    /// </summary>
    public class SplashForm : Form
    {
        private Label lblProductName;
        private Label lblVersion;

        public SplashForm()
        {
            InitializeComponent();
            this.lblProductName.Text = Application.ProductName;
            this.lblVersion.Text = "Version " + ApplicationCommons.ApplicationVersion;
        }

        private void InitializeComponent()
        {
            this.lblProductName = new Label();
            this.lblVersion = new Label();
            this.SuspendLayout();
            this.lblProductName.Dock = DockStyle.Fill;
            this.lblProductName.Font = new Font(this.Font.FontFamily, 20f, FontStyle.Bold);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.TextAlign = ContentAlignment.MiddleCenter;
            this.lblVersion.Dock = DockStyle.Bottom;
            this.lblVersion.Height = 30;
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            this.BackColor = Color.White;
            this.ClientSize = new Size(400, 200);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.lblVersion);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.Name = "SplashForm";
            this.ResumeLayout(false);
        }
    }
}
