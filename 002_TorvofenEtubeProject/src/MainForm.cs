using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// メイン画面。左に自転車ビュー、右にウィザード、下にログを表示する。
    /// 自転車タイプや言語の変更では、MainFormRebootRequestでMainFormManagerに作り直しを求める。
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// メイン画面の作り直しを求めるイベントの型
        /// </summary>
        public delegate void MainFormRebootRequestEventHandler(MainFormManager.BootType nextBootType);

        /// <summary>
        /// メイン画面の作り直しを求めるイベント(MainFormManagerが受ける)
        /// </summary>
        public event MainFormRebootRequestEventHandler MainFormRebootRequest;

        private MenuStrip menuStrip;
        private Panel pnlBikeWindow;
        private LogControl logControl;

        public MainForm()
        {
            InitializeComponent();
            ApplicationCommons.MainForm = this;
            ChangeBikeWindow(BikeWindowType.ConnectingUnits);
        }

        /// <summary>
        /// 表示中の自転車ビュー
        /// </summary>
        public BikeControl BikeWindow { get; private set; }

        /// <summary>
        /// ウィザード
        /// </summary>
        public WizardPanel WizardControl { get; private set; }

        /// <summary>
        /// ログ表示
        /// </summary>
        public LogControl LogControl
        {
            get { return logControl; }
        }

        /// <summary>
        /// 自転車ビューを切り替える。接続中のユニットの表示は現在の自転車タイプのビュー、
        /// カテゴリー選択はユニットカテゴリーを選べるビュー。
        /// </summary>
        public BikeControl ChangeBikeWindow(BikeWindowType type)
        {
            BikeControl next = CreateBikeWindow(type);
            if (BikeWindow != null)
            {
                BikeWindow.DisconnectFromUnitManager();
                pnlBikeWindow.Controls.Remove(BikeWindow);
                BikeWindow.Dispose();
            }
            BikeWindow = next;
            pnlBikeWindow.Controls.Add(next);
            if (type == BikeWindowType.ConnectingUnits)
            {
                next.ConnectToUnitManager();
            }
            return next;
        }

        private BikeControl CreateBikeWindow(BikeWindowType type)
        {
            if (type != BikeWindowType.ConnectingUnits)
            {
                return new SelectionBikeControl<UnitCategory>();
            }
            switch (ApplicationCommons.CurrentBikeType.BikeType)
            {
                case BikeType.Road: return new RoadBikeControl();
                case BikeType.MTB: return new MTBBikeControl();
                case BikeType.UrbanCity: return new UrbanCityBikeControl();
                case BikeType.CityTrekking: return new CityTrekkingBikeControl();
                case BikeType.EMTB: return new EMTBBikeControl();
                case BikeType.OtherEBike: return new OtherEBikeBikeControl();
                case BikeType.Single: return new SingleBikeControl();
                case BikeType.Comfort: return new ComfortBikeControl();
                case BikeType.EBike: return new EBikeBikeControl();
                default: return new RoadBikeControl();
            }
        }

        /// <summary>
        /// 自転車ビューを、その中の位置が見えるところまでスクロールする。
        /// </summary>
        public void ScrollBikeWindowScrollMove(Point position)
        {
            pnlBikeWindow.AutoScrollPosition = position;
        }

        /// <summary>
        /// メイン画面の作り直しを求める。
        /// </summary>
        protected void OnMainFormRebootRequest(MainFormManager.BootType nextBootType)
        {
            if (MainFormRebootRequest != null)
            {
                MainFormRebootRequest(nextBootType);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            MainFormManager.CloseSplash();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            logControl.StopLogReceive();
            // 作り直しでなく本当に閉じたときだけ、メッセージループを終える。
            if (!MainFormManager.MainFormRebooting)
            {
                Application.Exit();
            }
        }

        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.pnlBikeWindow = new Panel();
            this.WizardControl = new WizardPanel();
            this.logControl = new LogControl();
            var split = new SplitContainer();
            this.SuspendLayout();
            this.menuStrip.Name = "menuStrip";
            this.pnlBikeWindow.Name = "pnlBikeWindow";
            this.pnlBikeWindow.AutoScroll = true;
            this.pnlBikeWindow.Dock = DockStyle.Fill;
            this.WizardControl.Name = "WizardControl";
            this.WizardControl.Dock = DockStyle.Fill;
            this.logControl.Name = "logControl";
            this.logControl.Dock = DockStyle.Bottom;
            this.logControl.Height = 180;
            split.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(this.pnlBikeWindow);
            split.Panel2.Controls.Add(this.WizardControl);
            split.SplitterDistance = 420;
            this.Controls.Add(split);
            this.Controls.Add(this.logControl);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = Application.ProductName;
            this.ClientSize = new Size(800, 640);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
