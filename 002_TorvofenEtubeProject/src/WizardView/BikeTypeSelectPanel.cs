using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// 自転車タイプ選択画面。選んだ自転車タイプをApplicationCommons.CurrentBikeTypeにして、
    /// BikeTypeSelectedで知らせる(メイン画面がその自転車タイプで作り直される)。
    /// </summary>
    public class BikeTypeSelectPanel : WizardContentPanel
    {
        /// <summary>
        /// 選べる自転車タイプ(メイン画面に自転車ビューがあるもの)
        /// </summary>
        private static readonly BikeType[] selectableBikeTypes = new[]
        {
            BikeType.Road,
            BikeType.MTB,
            BikeType.UrbanCity,
            BikeType.CityTrekking,
            BikeType.EMTB,
            BikeType.OtherEBike,
            BikeType.Single,
        };

        private Label lblMessage;
        private FlowLayoutPanel pnlBikeTypes;

        /// <summary>
        /// 自転車タイプが選ばれたとき
        /// </summary>
        public event EventHandler BikeTypeSelected;

        public BikeTypeSelectPanel()
        {
            InitializeComponent();
            this.LeftButtonVisible = false;
            this.CenterButtonVisible = false;
            this.RightButtonVisible = true;
            this.RightButtonEnable = false;
            base.SetRightButtonText(base.GetCommonText("NextStr"), base.GetCommonEnglishText("NextStr"));
        }

        /// <summary>
        /// 選択中の自転車タイプ(未選択はnull)
        /// </summary>
        public BikeType? SelectedBikeType
        {
            get
            {
                var checkedButton = pnlBikeTypes.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);
                return checkedButton == null ? (BikeType?)null : (BikeType)checkedButton.Tag;
            }
            set
            {
                foreach (RadioButton button in pnlBikeTypes.Controls.OfType<RadioButton>())
                {
                    button.Checked = value.HasValue && (BikeType)button.Tag == value.Value;
                }
            }
        }

        /// <summary>
        /// 次へ: 選んだ自転車タイプにする。
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            BikeType? selected = SelectedBikeType;
            if (!selected.HasValue)
            {
                return;
            }
            ApplicationCommons.CurrentBikeType = new BikeTypeWrapper(selected.Value);
            if (BikeTypeSelected != null)
            {
                BikeTypeSelected(this, EventArgs.Empty);
            }
        }

        private void rdoBikeType_CheckedChanged(object sender, EventArgs e)
        {
            this.RightButtonEnable = SelectedBikeType.HasValue;
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.pnlBikeTypes = new FlowLayoutPanel();
            this.SuspendLayout();
            this.lblMessage.AutoSize = true;
            this.lblMessage.Dock = DockStyle.Top;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new Padding(5);
            this.pnlBikeTypes.Dock = DockStyle.Fill;
            this.pnlBikeTypes.FlowDirection = FlowDirection.TopDown;
            this.pnlBikeTypes.Name = "pnlBikeTypes";
            this.pnlBikeTypes.Padding = new Padding(10, 5, 5, 5);
            foreach (BikeType bikeType in selectableBikeTypes)
            {
                var button = new RadioButton();
                button.AutoSize = true;
                button.Margin = new Padding(3, 6, 3, 3);
                button.Name = "rdo" + bikeType;
                button.Tag = bikeType;
                button.CheckedChanged += new EventHandler(this.rdoBikeType_CheckedChanged);
                this.pnlBikeTypes.Controls.Add(button);
            }
            this.Controls.Add(this.pnlBikeTypes);
            this.Controls.Add(this.lblMessage);
            this.Name = "BikeTypeSelectPanel";
            this.Size = new Size(351, 320);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
