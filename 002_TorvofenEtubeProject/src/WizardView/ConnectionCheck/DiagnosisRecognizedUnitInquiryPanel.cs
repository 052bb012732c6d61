/*
 * Asks the user to confirm that the recognized unit's model number is correct, then routes the
 * diagnosis wizard based on the yes/no answer. The RecognizedUnit property must be set before the
 * panel loads, because DoLoad reads its spec and name right away. On load, the message text and
 * the yes/no buttons are built, and the click handlers are attached. "No" returns to
 * DiagnosisPanel with the DiagnosisError step. "Yes" either returns there with the
 * FirmwareRestoreFinished step or starts a fresh diagnosis in DiagnosisUnitPanel. The center
 * button restarts the flow and clears the bike category window.
 */
using System;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using static Torvofen.EtubeProject.WizardView.ConnectionCheck.WorkingData;
using Torvofen.EtubeProject.WizardView.FailureDiagnosis;

namespace Torvofen.EtubeProject.WizardView.ConnectionCheck {
    /// <summary>
    /// ユニット種別確認画面
    /// </summary>
    public class DiagnosisRecognizedUnitInquiryPanel : InquiryPanel {

        /// <summary>認識中ユニット</summary>
        Unit recognizedUnit;

        /// <summary>コンストラクタ</summary>
        public DiagnosisRecognizedUnitInquiryPanel() {
            //----------------------------------------------------------------------
            //表示するボタンの設定
            //----------------------------------------------------------------------
            //戻る・すすむ・キャンセルボタン
            LeftButtonVisible = false;
            // Only the center button stays visible; the back and forward buttons are hidden, and
            // their labels are blanked.
            CenterButtonVisible = true;
            RightButtonVisible = false;
            SetLeftButtonText(string.Empty, string.Empty);
            SetRightButtonText(string.Empty, string.Empty);

            //画面の読み込みイベントの追加
            this.Load += new EventHandler(DoLoad);
        }

        /// <summary>認識中ユニット</summary>
        public Unit RecognizedUnit {
            get { return this.recognizedUnit; }
            set { this.recognizedUnit = value; }
        }

        /// <summary>
        /// 画面の読み込み時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DoLoad(object sender, EventArgs e) {
            //----------------------------------------------------------------------
            //メッセージ欄の設定
            //----------------------------------------------------------------------
            //LRモデルはLRまでが型式なので、-[LR]の箇所は空文字にします
            string modelNo = this.RecognizedUnit.UnitSpec.ModelNo.ReplaceRegex("-[LR]$", "");
            // The stripped model number fills the {0} placeholder in the combined Msg1/Msg2 text;
            // for example "XX-100-L" is shown as "XX-100", while "XX-L100" is left unchanged
            // because the pattern only matches at the end.
            this.Message = string.Format(ApplicationCommons.CombineText(GetLocalText("Msg1"), GetLocalText("Msg2")), modelNo);

            //----------------------------------------------------------------------
            //正誤ボタンの表示と設定 
            //----------------------------------------------------------------------
            //操作ボタン
            MnemonicControl.ClearControls();

            TopLeftButton.Text = GetCommonText("YesStr"); //"はい";
            // Registering the English text lets SetControlMnemonic assign the shortcut key from
            // it, alongside the localized label.
            MnemonicControl.AddEnglishItem(TopLeftButton, GetCommonEnglishText("YesStr")); //"はい
            MnemonicControl.SetControlMnemonic(TopLeftButton);

            TopRightButton.Text = GetCommonText("NoStr"); //"いいえ";
            MnemonicControl.AddEnglishItem(TopRightButton, GetCommonEnglishText("NoStr")); //"いいえ";
            MnemonicControl.SetControlMnemonic(TopRightButton);

            SetFocusForDummyButton();

            //----------------------------------------------------------------------
            //ボタンイベントの追加
            //----------------------------------------------------------------------
            //正誤ボタンのクリックイベントを追加

            //間違いを選択(再確認画面へ戻る)
            TopRightButton.Click += delegate(object _, EventArgs __) {
                // Rejecting the model sends the wizard back to DiagnosisPanel at its
                // DiagnosisError step.
                WizardControl.BackTo(typeof(DiagnosisPanel).FullName, "DiagnosisError");
            };

            //正解を選択(診断開始)
            TopLeftButton.Click += delegate(object _, EventArgs __) {

                // This is a substring test on the unit name, so any name containing either string
                // takes this branch. That branch skips the status reset and the working-data
                // initialization done below.
                if( this.RecognizedUnit.Name.Contains("SM-RD79A") ||
                    this.RecognizedUnit.Name.Contains("RD-7970-A") ){
                    //700Aのファームウエア復元モードにする。
                    WizardControl.BackTo(typeof(DiagnosisPanel).FullName, "FirmwareRestoreFinished");
                }

                else{

                    //ユニットを新規未接続扱いにして強制的に合致性チェックを行う
                    RecognizedUnit.Status = UnitStatus.Insert;

                    //診断作業データ初期化
                    DiagnosisWorkingData.Initialize();

                    //診断進捗画面を開く
                    DiagnosisUnitPanel nextPanel = new DiagnosisUnitPanel();
                    // With the back button hidden, the user cannot return to this confirmation
                    // from the progress panel.
                    nextPanel.LeftButtonVisible = false; //戻るボタンは表示しない
                    WizardControl.Next(nextPanel);
                }
            };
        }

        /// <summary>
        /// 中央ボタンのデフォルトのクリック時のイベントハンドラ
        /// </summary>
        public override void CenterButtonClickedHandler() {

            //ボタン押下時に初めから始める画面に飛ぶようにする
            base.CenterButtonClickedHandler();
            
            //この接続を開始しなおす
            SelectionBikeControl<UnitCategory> bikeCategories = MainFormManager.MainForm.ChangeBikeWindow(BikeWindowType.Categories) as SelectionBikeControl<UnitCategory>;
            // The window switched to is cast to the category selection control, and its contents
            // are cleared so unit selection starts over.
            bikeCategories.Clear();
        }
    }
}
