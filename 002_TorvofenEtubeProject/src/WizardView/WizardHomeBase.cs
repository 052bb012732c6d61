using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.ConnectionCheck;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// 自転車タイプごとのホーム画面の基底。メニューのボタンを表に並べ、ユニットの接続が変わるたびに更新する。
    /// </summary>
    public class WizardHomeBase : WizardContentPanel
    {
        /// <summary>
        /// メニューのボタンを並べる表
        /// </summary>
        protected TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// 派生したホーム画面がボタンを置ける行
        /// </summary>
        protected readonly IEnumerable<int> availableRowIndexes = new[] { 0, 2 };

        private LogButton btnPreset;

        private LogButton btnFirmwareUpdate;

        /// <summary>
        /// 自転車タイプの変更が求められたとき(メイン画面が自転車タイプ選択画面を開く)
        /// </summary>
        public event EventHandler BikeTypeChangeRequest;

        public WizardHomeBase()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Dock = DockStyle.Top;
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowCount = 9;
            for (int i = 0; i < tableLayoutPanel1.RowCount; i++)
            {
                tableLayoutPanel1.RowStyles.Add(new RowStyle());
            }
            btnPreset = CreateMenuButton("btnPreset", 200, 1);
            btnPreset.Click += (sender, e) => OnPresetButtonDown();
            btnFirmwareUpdate = CreateMenuButton("btnFirmwareUpdate", 300, 3);
            // SM-PCE1自身に新しいファームウェアがあれば、ユニットより先にその更新へ
            btnFirmwareUpdate.Click += (sender, e) => WizardControl.Next(FirmwareUpdate.SmPce1UpdateLandingPanel.IsNewerFirmwareExists
                ? (WizardContentPanel)new FirmwareUpdate.SmPce1UpdateLandingPanel() : new FirmwareUpdate.UpdatePanel());
            CreateMenuButton("btnConnectionCheck", 400, 4).Click += (sender, e) => OnConnectionCheckButtonDown();
            Controls.Add(tableLayoutPanel1);
            LeftButtonVisible = false;
            CenterButtonVisible = false;
            RightButtonVisible = false;
        }

        private LogButton CreateMenuButton(string name, int tabIndex, int row)
        {
            var button = new LogButton();
            button.Name = name;
            button.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            button.Margin = new Padding(5, 0, 5, 5);
            button.Size = new Size(311, 30);
            button.TabIndex = tabIndex;
            button.OnClickLogTextFormat = "Button '{0}' is clicked.";
            tableLayoutPanel1.Controls.Add(button, 0, row);
            return button;
        }

        /// <summary>
        /// ケーブル画像の最大高さ(nullなら制限なし)
        /// </summary>
        protected virtual int? CableImageMaximumHeight
        {
            get { return null; }
        }

        internal override void OnStart()
        {
            base.OnStart();
            UnitManager.UnitListUpdated += UnitManager_UnitListUpdated;
            UpdateMenu();
        }

        internal override void OnRestart(WizardContentInfo info)
        {
            base.OnRestart(info);
            UnitManager.UnitListUpdated += UnitManager_UnitListUpdated;
            UpdateMenu();
        }

        internal override void OnStop()
        {
            UnitManager.UnitListUpdated -= UnitManager_UnitListUpdated;
            base.OnStop();
        }

        private void UnitManager_UnitListUpdated(object sender, EventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(UnitManager_UnitListUpdated), sender, e);
                return;
            }
            if (UnitManager.AllConnectingUnitList.Any())
            {
                UpdateMenu();
            }
            else
            {
                OnDisconnectUnits();
            }
        }

        /// <summary>
        /// メニューを更新する。
        /// </summary>
        public void UpdateMenu()
        {
            SuspendLayout();
            UpdateMenuItems();
            ResumeLayout();
        }

        /// <summary>
        /// メニューの各ボタンの表示と有効を、接続中のユニットに合わせる。
        /// </summary>
        public virtual void UpdateMenuItems()
        {
            btnPreset.Enabled = UnitManager.ConnectedUnitList.Any();
            btnFirmwareUpdate.Enabled = btnPreset.Enabled;
        }

        /// <summary>
        /// ユニットの接続が全て解除されたときの処理
        /// </summary>
        protected virtual void OnDisconnectUnits()
        {
            UpdateMenu();
        }

        /// <summary>
        /// プリセットボタンが押されたときの処理
        /// </summary>
        protected virtual void OnPresetButtonDown()
        {
            WizardControl.Next(new PresetMenuPanel(false));
        }

        /// <summary>
        /// 結線チェックボタンが押されたときの処理(選んだカテゴリーと台数で結線チェックを行う)
        /// </summary>
        protected virtual void OnConnectionCheckButtonDown()
        {
            WizardControl.Next(new UnitCategorySelectionPanel());
        }

        /// <summary>
        /// 自転車タイプの変更を求める。
        /// </summary>
        protected virtual void OnBikeTypeChangeRequest(EventArgs e)
        {
            if (BikeTypeChangeRequest != null)
            {
                BikeTypeChangeRequest(this, e);
            }
        }

        /// <summary>
        /// ユニットを接続して再認識するよう知らせる。
        /// </summary>
        protected void showMessageDialog()
        {
            MessageDialog.ShowInformation(GetCommonText("ConnectUnitsAndRedetect"));
        }
    }
}
