/*
 * A wizard page that asks the user to run an update check, then routes the wizard according to the
 * result. On load it hides the left and right buttons and picks its message from
 * isFunctionThreshold, so that flag must be set before the panel loads. The check button runs an
 * application, firmware and threshold update check. On cancel or error it goes home; otherwise it
 * decides whether writing may go on and either returns to an earlier read or write-check page or
 * moves to a warning page. The center button resets unit connection state before returning to the
 * preset menu.
 */
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Service.Download;
using Torvofen.EtubeProject.WizardView.UnusualSequences;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Torvofen.EtubeProject.WizardView.Preset {
    public partial class VersionCheckInfoPanel : WizardContentPanel {
        /// <summary>
        /// 機能上限値情報を書き込む場合
        /// </summary>
        public bool IsFunctionThreshold { set { isFunctionThreshold = value; } }

        /// <summary>
        /// Write-only through IsFunctionThreshold; both DoLoad and the click handler read it to
        /// choose the threshold path or the application-version path.
        /// </summary>
        private bool isFunctionThreshold = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VersionCheckInfoPanel() {
            InitializeComponent();
        }

        /// <summary>
        /// ロードイベント
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント</param>
        private void DoLoad(object sender, EventArgs e) {
            // LeftButton,RightButtonを非表示にする
            LeftButtonVisible = false;
            RightButtonVisible = false;

            // Msg3 and Msg1 are format strings whose {0} receives the localized caption of the
            // check button.
            if(isFunctionThreshold) {
                // 機能上限値用
                lblMsg1.Text = string.Format(GetLocalText("Msg3"), GetLocalText("btnVersionCheck"));
            } else {
                // ローカル文言のセット
                lblMsg1.Text = string.Format(GetLocalText("Msg1"), GetLocalText("btnVersionCheck"));
            }
        }

        /// <summary>
        /// 最新アプリを探すクリック
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント</param>
        private void btnVersionCheck_Click(object sender, EventArgs e) {
            // 更新確認実行
            var result = MainFormManager.MainForm.DoUpdateCheck(UpdateCheckItems.Application | UpdateCheckItems.Firmware | UpdateCheckItems.Threshold);

            // A null first tuple item counts the same as a status other than Finished, so the
            // wizard goes home in both cases.
            if (result.Item1 == null || result.Item1.Status != DownloadStatus.Finished) {
                // 更新確認処理がキャンセルorエラーだった場合はホームに戻る
                WizardControl.BackHome();

            } else {
                // 書き込み可否挙動フラグ(falseの場合は何らかの警告ページへ移行)
                var isWritable = true;
                
                // In threshold mode, UpdateThreshold alone decides writability, and it is given
                // only the connected units whose spec has a Preset.
                if (isFunctionThreshold) {
                    // 機能上限書き込み可能かどうかのチェック
                    isWritable = CheckUpdateSettings.Instance.UpdateThreshold(UnitManager.ConnectedUnitList.Where((Unit r) => r.UnitSpec.Preset != null).ToArray());

                } else {
                    // アプリバージョンチェック
                    // 必要なアプリケーションバージョンを取得
                    var appVer = new System.Version(ApplicationCommons.ApplicationVersion);
                    
                    // 適応のないユニットがあるかチェック用の変数(プリセットのユニットで、リミットバージョンを満たしていない場合＝アプリケーション更新を促す)
                    var unsuitableUnitList = from @group in (from u in UnitManager.ConnectedUnitList group u by u.UnitSpec)
                                             where @group.Any(u => u.UnitSpec.Preset != null && u.IsFutureFirmwareUnit)
                                             select @group;

                    // 対象アプリのユニットがなかったら
                    var unsuitableUnits = UnitManager.ConnectedUnitList.Where(u => u.UnitSpec.Preset != null && appVer < u.RequiredAppVersion);
                    // Writing is blocked if any preset unit needs a newer application than the
                    // running one, or if a unit group contains a preset unit flagged
                    // IsFutureFirmwareUnit. For example, a running version of 1.2.0 against a
                    // required 1.3.0 blocks writing.
                    if (unsuitableUnits.Any() || unsuitableUnitList.Any(g => g.Any())) {
                        // 通常のフローとは別に挙動する
                        isWritable = false;
                    }
                }

                if (!isWritable) {
                    // ClearConnectedUnitList always runs because it sits on the left of &&. If it
                    // returns false and a battery exists, the no-response sequence is shown
                    // instead of the warning message.
                    if(!UnitManager.ClearConnectedUnitList() && UnitManager.IsBatteryExists) {
                        WizardControl.Next(new PcConnectModeNoResponseSequencePanel());
                    } else {
                        var panel = new MessagePanel {
                            ContentTitle = ContentTitle,
                            Message = GetLocalText("Msg2"),
                            LeftButtonVisible = false,
                            RightButtonVisible = false,
                        };
                        // The warning page's center button returns to the preset menu.
                        panel.SetCenterButtonClickedHandler(() => {
                            WizardControl.BackTo(typeof(PresetMenuPanel).FullName);
                        });

                        // 次のフローに遷移
                        // ユニット情報をクリアした上で(上のメソッドで実施)
                        WizardControl.Next(panel);
                    }

                } else {
                    // The read progress page is preferred when it is in the wizard history;
                    // otherwise the wizard goes back to the write-check page.
                    if (WizardControl.Contains(typeof(UnitReadProgressPanel).FullName)) {
                        WizardControl.BackTo(typeof(UnitReadProgressPanel).FullName);
                    } else {
                        WizardControl.BackTo(typeof(UnitWriteCheckPanel).FullName);
                    }
                }
            }
        }

        /// <summary>
        /// 読込に戻るクリック
        /// </summary>
        public override void CenterButtonClickedHandler() {
            // The unit manager is reconnected, and the preset and connected unit lists are
            // cleared, before the wizard navigates back.
            MainFormManager.MainForm.BikeWindow.ConnectToUnitManager();
            UnitManager.PresetConnectingUnitList = null;
            UnitManager.ClearConnectedUnitList();
            WizardControl.BackTo(typeof(PresetMenuPanel).FullName);
        }
    }
}
