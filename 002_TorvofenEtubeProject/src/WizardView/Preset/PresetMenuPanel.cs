using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// プリセットメニュー。ユニットの設定の読み込み、新しい設定の作成、プリセットファイルを開いて
    /// ユニットへの書き込みを選ぶ。
    /// </summary>
    public partial class PresetMenuPanel : WizardContentPanel
    {
        /// <summary>
        /// オフラインメニューから開いたか(プリセットファイルはオフライン入出力フォルダに置く)
        /// </summary>
        private readonly bool isOffline;

        /// <summary>
        /// シングルユニットのホームから開いたときの、接続しているユニット
        /// </summary>
        public Unit SingleConnectedUnit { get; set; }

        /// <summary>
        /// SingleConnectedUnitの接続を確かめてから、メニューを使えるようにするか
        /// </summary>
        public bool blConnectCheck;

        public PresetMenuPanel(bool isOffline)
        {
            InitializeComponent();

            this.isOffline = isOffline;
            this.LeftButtonVisible = false;
            this.RightButtonVisible = false;
        }

        internal override void OnStart()
        {
            base.OnStart();
            this.UpdateMenu();
        }

        internal override void OnRestart(WizardContentInfo info)
        {
            base.OnRestart(info);
            this.UpdateMenu();
        }

        /// <summary>
        /// 作業データを初期化し、接続しているユニットに合わせてボタンを有効にする。
        /// </summary>
        private void UpdateMenu()
        {
            WorkingData.IsOffline = this.isOffline;
            WorkingData.OriginalPresetData = null;
            WorkingData.PresetData = null;
            MainFormManager.MainForm.BikeWindow.ConnectToUnitManager();

            if (this.blConnectCheck)
            {
                // シングルユニットでは、ホームから渡されたユニットがプリセットの対象
                UnitManager.PresetConnectingUnitList = this.SingleConnectedUnit == null ? Enumerable.Empty<Unit>() : new[] { this.SingleConnectedUnit };
            }
            bool isUnitConnected = !this.blConnectCheck || this.SingleConnectedUnit != null;
            this.btnRead.Enabled = isUnitConnected && UnitManager.ConnectedUnitList.Any(u => u.UnitSpec.Preset != null);
            this.btnNew.Enabled = isUnitConnected;
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            this.WizardControl.Next(new UnitReadProgressPanel());
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            this.WizardControl.Next(new UnitSelectionPanel());
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = string.Format(GetCommonText("PresetFileFilter"), PresetCommons.FileExtension);
                dialog.InitialDirectory = PresetCommons.PresetFolderPath;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.LoadPresetFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// プリセットファイルを開き、書き込む前の確認へ進む。プリセットファイルでなければ知らせる。
        /// </summary>
        internal void LoadPresetFile(string path)
        {
            try
            {
                WorkingData.OriginalPresetData = PresetCommons.LoadPresetFile(path);
            }
            catch (InvalidDataException e)
            {
                Log.ExceptionLog(e);
                MessageDialog.ShowWarning(GetLocalText("Msg1"));
                return;
            }
            this.WizardControl.Next(new UnitReadCompletePanel() { IsWriteMode = true });
        }
    }
}
