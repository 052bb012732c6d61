using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Service;
using Torvofen.EtubeProject.Service.Download;
using Torvofen.EtubeProject.ServiceSupport;
using Torvofen.EtubeProject.WizardView.ConnectionCheck;
using Torvofen.EtubeProject.WizardView;
using static Torvofen.EtubeData.Constants;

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

        /// <summary>
        /// 言語メニューに並べる言語
        /// </summary>
        private static readonly Languages[] menuLanguages = new[]
        {
            Languages.English,
            Languages.French,
            Languages.German,
            Languages.Dutch,
            Languages.Spanish,
            Languages.Italian,
            Languages.Japanese,
            Languages.SimplifiedChinese,
        };

        private MenuStrip menuStrip;
        private ToolStripMenuItem tsmiFile;
        private ToolStripMenuItem tsmiSaveLog;
        private ToolStripMenuItem tsmiExit;
        private ToolStripMenuItem tsmiSettings;
        private ToolStripMenuItem tsmiBikeType;
        private ToolStripMenuItem tsmiLanguage;
        private ToolStripMenuItem tsmiApplicationSettings;
        private ToolStripMenuItem tsmiServiceSupport;
        private ToolStripMenuItem tsmiLogin;
        private ToolStripMenuItem tsmiLogout;
        private ToolStripMenuItem tsmiHelp;
        private ToolStripMenuItem tsmiManual;
        private ToolStripMenuItem tsmiCompatibilityChart;
        private ToolStripMenuItem tsmiSmPce1Manual;
        private ToolStripMenuItem tsmiUpdateCheck;
        private ToolStripLabel tslLoginName;
        private Panel pnlBikeWindow;
        private LogControl logControl;

        public MainForm()
        {
            InitializeComponent();
            ApplicationCommons.MainForm = this;
            ChangeBikeWindow(BikeWindowType.ConnectingUnits);
            // ログイン中のユーザーIDをメニューの右に表示する。
            ServiceSupportUser.Current.LoggedIn += ServiceSupportUser_LoginChanged;
            ServiceSupportUser.Current.LoggedOut += ServiceSupportUser_LoginChanged;
            ServiceSupportUser.Current.LoginNameUpdated += ServiceSupportUser_LoginChanged;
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
                return new SelectionBikeControl<UnitCategory>(UnitCategorySelectionPanel.CreateCategorySelectionManager(), spec => spec.Category);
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

        /// <summary>
        /// 作り直しは、いま処理中のイベントを終えてから行う(作り直しでこの画面は破棄される)。
        /// </summary>
        private void RequestReboot(MainFormManager.BootType nextBootType)
        {
            BeginInvoke(new Action(() => OnMainFormRebootRequest(nextBootType)));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // ニーモニックの対象はメイン画面(画面のパネルがボタンを登録する)
            MnemonicControl.SetTargetForm(this);
            SetMenuTexts();
        }

        /// <summary>
        /// 起動時の接続の後に最初の画面を開く。単体ユニットのホームはユニットが無いと接続を促すため。
        /// 自転車タイプ選択で起動したとき、または自転車タイプが未定のときは選択画面、それ以外は現在の自転車タイプのホーム画面を開く。
        /// </summary>
        private void OpenFirstContent()
        {
            if (MainFormManager.MainFormBootType == MainFormManager.BootType.BikeTypeSelect
                || ApplicationCommons.CurrentBikeType.BikeType == BikeType.Unknown)
            {
                var panel = new BikeTypeSelectPanel();
                panel.BikeTypeSelected += new EventHandler(BikeTypeSelectPanel_BikeTypeSelected);
                WizardControl.Next(panel);
            }
            else
            {
                // 単体ユニットの自転車タイプは単体ユニットのホーム、それ以外はE-トレインのホーム
                WizardHomeBase home = ApplicationCommons.CurrentBikeType.BikeType == BikeType.Single
                    ? (WizardHomeBase)new SingleUnitWizardHome() : new EMTBWizardHome();
                home.BikeTypeChangeRequest += new EventHandler(Home_BikeTypeChangeRequest);
                WizardControl.Next(home);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            MainFormManager.CloseSplash();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // 作り直しでなく、利用者が閉じるときは、設定に従って終了を確かめる。
            if (!MainFormManager.MainFormRebooting && e.CloseReason == CloseReason.UserClosing
                && ApplicationSettingsDataOperation.GetInstance().Data.ExitConfirmationFlg)
            {
                if (MessageDialog.ShowConfirm(GetText("ExitConfirmMessage")) != DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // ServiceSupportUser.Currentはこの画面より長く生きるので、購読を外す。
            ServiceSupportUser.Current.LoggedIn -= ServiceSupportUser_LoginChanged;
            ServiceSupportUser.Current.LoggedOut -= ServiceSupportUser_LoginChanged;
            ServiceSupportUser.Current.LoginNameUpdated -= ServiceSupportUser_LoginChanged;
            logControl.Clean(true);
            // 作り直しでなく本当に閉じたときだけ、メッセージループを終える。
            if (!MainFormManager.MainFormRebooting)
            {
                Application.Exit();
            }
        }

        private void BikeTypeSelectPanel_BikeTypeSelected(object sender, EventArgs e)
        {
            RequestReboot(MainFormManager.BootType.AfterBikeTypeChanged);
        }

        /// <summary>
        /// ホーム画面や自転車タイプのメニューから自転車タイプの変更を求められたとき: 選択画面で作り直す。
        /// </summary>
        private void Home_BikeTypeChangeRequest(object sender, EventArgs e)
        {
            RequestReboot(MainFormManager.BootType.BikeTypeSelect);
        }

        #region メニュー

        private string GetText(string key)
        {
            return TextTableManager.GetText(GetType().FullName, key);
        }

        private void SetMenuTexts()
        {
            foreach (ToolStripMenuItem top in menuStrip.Items.OfType<ToolStripMenuItem>())
            {
                top.Text = GetText(top.Name);
                foreach (ToolStripMenuItem item in top.DropDownItems.OfType<ToolStripMenuItem>())
                {
                    item.Text = GetText(item.Name);
                }
            }
            tsmiLanguage.DropDownItems.Clear();
            foreach (Languages language in menuLanguages)
            {
                var item = new ToolStripMenuItem(GetText("tsmi" + language));
                item.Name = "tsmi" + language;
                item.Tag = language;
                item.Checked = language == ApplicationSettingsDataOperation.GetInstance().Data.Language;
                item.Click += new EventHandler(tsmiLanguageItem_Click);
                tsmiLanguage.DropDownItems.Add(item);
            }
            UpdateLoginName();
        }

        private void ServiceSupportUser_LoginChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(ServiceSupportUser_LoginChanged), sender, e);
                return;
            }
            UpdateLoginName();
        }

        private void UpdateLoginName()
        {
            tslLoginName.Text = ServiceSupportUser.Current.IsLogin
                ? string.Format(GetText("LoginNameFormat"), ServiceSupportUser.Current.UserId)
                : string.Empty;
        }

        private void tsmiSaveLog_Click(object sender, EventArgs e)
        {
            try
            {
                logControl.SaveLog();
            }
            catch (IOException)
            {
                MessageDialog.ShowWarning(GetText("LogSaveErrorMessage"));
            }
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tsmiBikeType_Click(object sender, EventArgs e)
        {
            Home_BikeTypeChangeRequest(sender, e);
        }

        /// <summary>
        /// 言語を変えて保存し、その言語でメイン画面を作り直す。
        /// </summary>
        private void tsmiLanguageItem_Click(object sender, EventArgs e)
        {
            var language = (Languages)((ToolStripMenuItem)sender).Tag;
            ApplicationSettingsData data = ApplicationSettingsDataOperation.GetInstance().Data;
            if (language == data.Language)
            {
                return;
            }
            Languages oldLanguage = data.Language;
            data.Language = language;
            try
            {
                ApplicationSettingsDataOperation.GetInstance().Save();
            }
            catch (Exception ex)
            {
                Log.ExceptionLog(ex);
                data.Language = oldLanguage;
                MessageDialog.ShowWarning(TextTableManager.GetCommonText("SaveApplicationSettingsErrorMessage"));
                return;
            }
            RequestReboot(MainFormManager.BootType.AfterLanguageChanged);
        }

        private void tsmiApplicationSettings_Click(object sender, EventArgs e)
        {
            using (var form = new ApplicationSettingsForm())
            {
                form.ShowDialog(this);
            }
        }

        private void tsmiServiceSupport_DropDownOpening(object sender, EventArgs e)
        {
            tsmiLogin.Enabled = !ServiceSupportUser.Current.IsLogin;
            tsmiLogout.Enabled = ServiceSupportUser.Current.IsLogin;
        }

        private void tsmiLogin_Click(object sender, EventArgs e)
        {
            using (var dialog = new LoginDialog())
            {
                dialog.ShowDialog(this);
            }
        }

        private void tsmiLogout_Click(object sender, EventArgs e)
        {
            ServiceSupportUser.Current.Logout();
        }

        private void tsmiManual_Click(object sender, EventArgs e)
        {
            OpenManual(ManualService.ManualType.Application);
        }

        private void tsmiCompatibilityChart_Click(object sender, EventArgs e)
        {
            OpenManual(ManualService.ManualType.CompatiblityChart);
        }

        private void tsmiSmPce1Manual_Click(object sender, EventArgs e)
        {
            OpenManual(ManualService.ManualType.SmPce1);
        }

        /// <summary>
        /// マニュアルをその置き場所(Web/ローカル)に応じて開く。
        /// </summary>
        private void OpenManual(ManualService.ManualType type)
        {
            var manual = ManualService.GetManualFilePath(type);
            if (manual.Item1 == ManualService.ManualPlaceType.WEB)
            {
                ManualService.WebOpen(manual.Item2);
            }
            else if (manual.Item2 != null)
            {
                ManualService.Open(manual.Item2);
            }
            else
            {
                MessageDialog.ShowWarning(GetText("ManualNotFoundMessage"));
            }
        }

        private void tsmiUpdateCheck_Click(object sender, EventArgs e)
        {
            DoUpdateCheck(UpdateCheckItems.Application | UpdateCheckItems.Firmware | UpdateCheckItems.Threshold | UpdateCheckItems.Manual);
        }

        #endregion

        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.tsmiFile = new ToolStripMenuItem();
            this.tsmiSaveLog = new ToolStripMenuItem();
            this.tsmiExit = new ToolStripMenuItem();
            this.tsmiSettings = new ToolStripMenuItem();
            this.tsmiBikeType = new ToolStripMenuItem();
            this.tsmiLanguage = new ToolStripMenuItem();
            this.tsmiApplicationSettings = new ToolStripMenuItem();
            this.tsmiServiceSupport = new ToolStripMenuItem();
            this.tsmiLogin = new ToolStripMenuItem();
            this.tsmiLogout = new ToolStripMenuItem();
            this.tsmiHelp = new ToolStripMenuItem();
            this.tsmiManual = new ToolStripMenuItem();
            this.tsmiCompatibilityChart = new ToolStripMenuItem();
            this.tsmiSmPce1Manual = new ToolStripMenuItem();
            this.tsmiUpdateCheck = new ToolStripMenuItem();
            this.tslLoginName = new ToolStripLabel();
            this.pnlBikeWindow = new Panel();
            this.WizardControl = new WizardPanel();
            this.logControl = new LogControl();
            var split = new SplitContainer();
            this.SuspendLayout();
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Items.AddRange(new ToolStripItem[] { this.tsmiFile, this.tsmiSettings, this.tsmiServiceSupport, this.tsmiHelp, this.tslLoginName });
            this.tslLoginName.Alignment = ToolStripItemAlignment.Right;
            this.tslLoginName.Name = "tslLoginName";
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.DropDownItems.AddRange(new ToolStripItem[] { this.tsmiSaveLog, new ToolStripSeparator(), this.tsmiExit });
            this.tsmiSaveLog.Name = "tsmiSaveLog";
            this.tsmiSaveLog.Click += new EventHandler(this.tsmiSaveLog_Click);
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Click += new EventHandler(this.tsmiExit_Click);
            this.tsmiSettings.Name = "tsmiSettings";
            this.tsmiSettings.DropDownItems.AddRange(new ToolStripItem[] { this.tsmiBikeType, this.tsmiLanguage, this.tsmiApplicationSettings });
            this.tsmiBikeType.Name = "tsmiBikeType";
            this.tsmiBikeType.Click += new EventHandler(this.tsmiBikeType_Click);
            this.tsmiLanguage.Name = "tsmiLanguage";
            this.tsmiApplicationSettings.Name = "tsmiApplicationSettings";
            this.tsmiApplicationSettings.Click += new EventHandler(this.tsmiApplicationSettings_Click);
            this.tsmiServiceSupport.Name = "tsmiServiceSupport";
            this.tsmiServiceSupport.DropDownItems.AddRange(new ToolStripItem[] { this.tsmiLogin, this.tsmiLogout });
            this.tsmiServiceSupport.DropDownOpening += new EventHandler(this.tsmiServiceSupport_DropDownOpening);
            this.tsmiLogin.Name = "tsmiLogin";
            this.tsmiLogin.Click += new EventHandler(this.tsmiLogin_Click);
            this.tsmiLogout.Name = "tsmiLogout";
            this.tsmiLogout.Click += new EventHandler(this.tsmiLogout_Click);
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.DropDownItems.AddRange(new ToolStripItem[] { this.tsmiManual, this.tsmiCompatibilityChart, this.tsmiSmPce1Manual, new ToolStripSeparator(), this.tsmiUpdateCheck });
            this.tsmiManual.Name = "tsmiManual";
            this.tsmiManual.Click += new EventHandler(this.tsmiManual_Click);
            this.tsmiCompatibilityChart.Name = "tsmiCompatibilityChart";
            this.tsmiCompatibilityChart.Click += new EventHandler(this.tsmiCompatibilityChart_Click);
            this.tsmiSmPce1Manual.Name = "tsmiSmPce1Manual";
            this.tsmiSmPce1Manual.Click += new EventHandler(this.tsmiSmPce1Manual_Click);
            this.tsmiUpdateCheck.Name = "tsmiUpdateCheck";
            this.tsmiUpdateCheck.Click += new EventHandler(this.tsmiUpdateCheck_Click);
            this.pnlBikeWindow.Name = "pnlBikeWindow";
            this.pnlBikeWindow.AutoScroll = true;
            this.pnlBikeWindow.Dock = DockStyle.Fill;
            this.WizardControl.Name = "WizardControl";
            this.WizardControl.Dock = DockStyle.Fill;
            this.logControl.Name = "logControl";
            this.logControl.Dock = DockStyle.Bottom;
            this.logControl.Height = 180;
            split.Size = new Size(800, 460);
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
