/*
 * Reads the current suspension class of up to two units, an SmMu71Unit and an SmMu76Unit, shows
 * it, lets the user choose new values with radio buttons, and then hands both the chosen and the
 * read values to SusClassProgressPanel. The panel steps through three stages in AdvanceStage
 * order: it reads values while a progress bar shows, then shows the values it read, then shows the
 * radio groups. The right button moves forward a stage and the left button moves back a stage or
 * leaves the wizard page. The two target properties must be set before Load, because DoLoad and
 * the read worker use them; a null target is skipped everywhere. smMu71Mode and smMu76Mode are
 * written by the worker and read by SetViweItem and RightButtonClickedHandler.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Torvofen.EtubeDataLinks;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// サスペンションクラス設定画面のクラスです。
    /// </summary>
    public partial class SusClassCustomizePanel : WizardContentPanel
    {
        #region プロパティ

        /// <summary>
        /// Backing field for TargetUnit_SmMu71; when it is null, the SmMu71 group stays hidden and
        /// that unit is never read or passed on with a value.
        /// </summary>
        private Torvofen.EtubeDataLinks.SmMu71Unit dls = null;
        /// <summary>
        /// 対象コンポーネントのプロパティです。
        /// </summary>
        public Torvofen.EtubeDataLinks.SmMu71Unit TargetUnit_SmMu71
        {
            get
            {
                return dls;
            }

            set
            {
                dls = value;
            }
        }

        /// <summary>
        /// Backing field for TargetUnit_SmMu76, handled the same way as the SmMu71 target.
        /// </summary>
        private Torvofen.EtubeDataLinks.SmMu76Unit dlt = null;
        /// <summary>
        /// 対象コンポーネントのプロパティです。
        /// </summary>
        public Torvofen.EtubeDataLinks.SmMu76Unit TargetUnit_SmMu76
        {
            get
            {
                return dlt;
            }

            set
            {
                dlt = value;
            }
        }

        #endregion //プロパティ

        #region フィールド

        /// <summary>
        /// Class code read from the SmMu71 unit; it keeps its default of 0 until the read succeeds.
        /// The view stage shows 0 as CTD and any other value as CD.
        /// </summary>
        private byte smMu71Mode;
        /// <summary>
        /// Class code read from the SmMu76 unit. The view stage shows 0 as CTD(BV), 1 as CD and any
        /// other value as CTD(DISH) or DPS.
        /// </summary>
        private byte smMu76Mode;
        /// <summary>
        /// Decides what SetViweItem shows and what the left and right buttons do.
        /// </summary>
        private AdvanceStage CurrentStage; 
        /// <summary>
        /// Created and started in DoLoad; it runs settingReadWorker_DoWork and then
        /// settingReadWorker_Completed.
        /// </summary>
        private Worker settingReadWorker = null;

        #endregion //フィールド

        /// <summary>
        /// 画面初期化
        /// </summary>
        public SusClassCustomizePanel()
        {
            //コンポーネント初期化
            this.InitializeComponent();

			//開始ステージ
            this.CurrentStage = AdvanceStage.ReferenceProgress; 
			
            // With the stage at ReferenceProgress, this hides every wizard button and shows the
            // progress bar, so the user cannot move on before the read ends.
            this.SetViweItem();
        }

    
        /// <summary>
        /// フォームが表示されるときたいの処理
        /// </summary>
        private void DoLoad(object sender, EventArgs e)
        {
            // These labels match the strings that SetViweItem and the progress panel print for the
            // same codes.
            this.rdo71CD.Text = "CD";
            this.rdo71CTD.Text = "CTD";
            this.rdo76CD.Text = "CD";
            this.rdo76CTDBV.Text = "CTD(BV)";
            this.rdo76CTDDISH.Text = "CTD(DISH) or DPS";

            // Both present units are marked WORKING before the read; GotoErrorResult later sets
            // them to ERROR if it fails.
            if (this.TargetUnit_SmMu71 != null)
            {
                this.TargetUnit_SmMu71.Status = UnitStatus.WORKING;	//ステータス変更（作業中）
            }

            if (this.TargetUnit_SmMu76 != null)
            {
                this.TargetUnit_SmMu76.Status = UnitStatus.WORKING;	//ステータス変更（作業中）
            }

            // Completed is subscribed before Start, so the handler is already in place when the
            // work finishes.
            this.settingReadWorker = new Worker(this, new WorkerEventHandler(this.settingReadWorker_DoWork));
            this.settingReadWorker.Completed += new WorkerEventHandler(this.settingReadWorker_Completed);
            this.settingReadWorker.Start();
        }

        /// <summary>
        /// 開始時の処理
        /// </summary>
        internal override void OnStart()
        {
            // Adds nothing to the base start behaviour.
            base.OnStart();
        }

        /// <summary>
        /// 右ボタンクリック時のイベントを提供します。
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            //進みボタン処理１の場合
            if (this.CurrentStage == AdvanceStage.ReferenceView)
            {
				//ステージを詳細変更に移行させる
                this.CurrentStage = AdvanceStage.Setting; 
				//画面の変更
                this.SetViweItem(); 
            }
            else //進むボタン処理2の場合
            {
                // Converts the SmMu71 radios back to a code: CTD gives 0 and anything else,
                // including no checked radio, gives 1 (CD).
                byte cst = this.rdo71CTD.Checked ? (byte)0 : (byte)1;
                // Converts the SmMu76 radios to a code: CTD(BV) gives 0 and CD gives 1. Any other
                // state gives 2, whether DISH is checked or none is.
                byte cst76 = this.rdo76CTDBV.Checked ? (byte)0 : this.rdo76CD.Checked ? (byte)1 : (byte)2;

                //進捗状況画面に遷移
                SusClassProgressPanel su = new SusClassProgressPanel();
                // Null targets are passed as they are; the progress panel writes a unit only when
                // its target is non-null and its new code differs from the code read here.
                su.TargetUnit_SmMu71 = this.TargetUnit_SmMu71;
				
				//SmMu71用でセッティングした値を入れる
                su.SmMu71Mode = cst;
				//SmMu71用で読み込んだ値を入れる
                su.BeforeSmMu71Mode = this.smMu71Mode;
                
                su.TargetUnit_SmMu76 = this.TargetUnit_SmMu76;
				
				//SmMu76用でセッティングした値を入れる
                su.SmMu76Mode = cst76;
				//SmMu76用で読み込んだ値を入れる
                su.BeforeSmMu76Mode = this.smMu76Mode;


                // Leaves this panel; the progress panel does the writing.
                this.WizardControl.Next(su);
            }
        }

        /// <summary>
        /// 左ボタンクリック時のイベントを提供します。
        /// </summary>
        public override void LeftButtonClickedHandler()
        {
			//ガイドを閉じる
            GuideViewControl.GuideCloseAll();
            //ステージが詳細設定なら戻る
            if (this.CurrentStage == AdvanceStage.Setting)
            {
				//ステージを設定値表示に移行させる
                this.CurrentStage = AdvanceStage.ReferenceView; 
				//画面の変更
                this.SetViweItem();
            }
            else
            {
				//ステージが詳細設定でなければ単に戻る
                this.WizardControl.Back();
            }
        }

        /// <summary>
        /// パネル表示を制御します。
        /// </summary>
        private void SetViweItem()
        {
            //ステージが1ならデータを読み込む
            if (this.CurrentStage == AdvanceStage.ReferenceProgress)
            {
                // Shown while settingReadWorker runs; all three buttons are hidden until
                // settingReadWorker_Completed changes the stage.
                this.lblCaption.Text = base.GetCommonText("RetrievingProgressMessage");
    			
                this.RightButtonVisible = false;
                this.CenterButtonVisible = false;
                this.LeftButtonVisible = false;

                this.grpSmMu71.Visible = false;
                this.grpSmMu76.Visible = false;
                this.progressBar1.Visible = true;
			} else if (CurrentStage == AdvanceStage.ReferenceView) //ステージが2なら設定値表示
            {
                //右ボタンの設定
                this.SetRightButtonText(
                    base.GetLocalText(":RightButton1"),
                    base.GetLocalEnglishText(":RightButton1"));

                // The message holds Msg1, then one block per present unit with its model number
                // and current value, each block after a blank line.
                StringBuilder refMessage = new StringBuilder();
                refMessage.AppendLine(GetLocalText("Msg1"));

                string str;
                if (this.TargetUnit_SmMu71 != null)
                {
                    // Example: a code of 0 read from the device prints "CTD", and 1 prints "CD".
                    str = this.smMu71Mode == 0 ? "CTD" : "CD";
                    refMessage.AppendLine();
                    refMessage.AppendLine(this.TargetUnit_SmMu71.UnitSpec.ModelNo);
                    refMessage.AppendLine("    " + GetCommonText("SettingValue") + ":  " + str);
                }
                if (this.TargetUnit_SmMu76 != null)
                {
                    // Example: 0 prints "CTD(BV)", 1 prints "CD", and 2 or any higher value prints
                    // "CTD(DISH) or DPS".
                    str = this.smMu76Mode == 0 ? "CTD(BV)" : this.smMu76Mode == 1 ? "CD" : "CTD(DISH) or DPS";
                    refMessage.AppendLine();
                    refMessage.AppendLine(this.TargetUnit_SmMu76.UnitSpec.ModelNo);
                    refMessage.AppendLine("    " + GetCommonText("SettingValue") + ":  " + str);
                }
                this.lblCaption.Text = refMessage.ToString();
                // The groups are hidden here so that going back from the Setting stage shows only
                // the text again.
                this.grpSmMu71.Visible = false;
                this.grpSmMu76.Visible = false;

                this.RightButtonVisible = true;
                this.RightButtonEnable = true;
                this.CenterButtonVisible = true;
                this.LeftButtonVisible = true;

                this.progressBar1.Visible = false;
            }
			 else //ステージが3なら詳細設定
            {

 
                //右ボタンの設定
                base.SetRightButtonText(
                    base.GetLocalText(":RightButton2"),
                    base.GetLocalEnglishText(":RightButton2"));
                // Only the group of a present unit is shown, titled with its model number. The
                // radio for the read code is preselected, so the user starts from the device's
                // current value.
                if (this.TargetUnit_SmMu71 != null)
                {
                    this.grpSmMu71.Visible = true;
                    this.grpSmMu71.Text = this.TargetUnit_SmMu71.UnitSpec.ModelNo;
                    // Example: a code of 1 checks CD; 0 or any other value checks CTD.
                    if (this.smMu71Mode == 1)
                    {
                        this.rdo71CD.Checked = true;
                    }
                    else
                    {
                        this.rdo71CTD.Checked = true;
                    }
                }
                if (this.TargetUnit_SmMu76 != null)
                {
                    this.grpSmMu76.Visible = true;
                    this.grpSmMu76.Text = this.TargetUnit_SmMu76.UnitSpec.ModelNo;
                    // 1 checks CD, 2 checks CTD(DISH), and any other value, 0 included, checks
                    // CTD(BV).
                    if (this.smMu76Mode == 1)
                    {
                        this.rdo76CD.Checked = true;
                    }
                    else if (this.smMu76Mode == 2)
                    {
                        this.rdo76CTDDISH.Checked = true;
                    }
                    else
                    {
                        this.rdo76CTDBV.Checked = true;
                    }
                }
                this.lblCaption.Text = base.GetLocalText("Msg2");

                this.RightButtonVisible = true;
                // This comes after the radios are checked. Checking them can run
                // radioShiftCnt_CheckedChanged, which would enable the button, so the right button
                // stays disabled until the user changes a selection.
                this.RightButtonEnable = false;
                this.CenterButtonVisible = true;
                this.LeftButtonVisible = true;
            }
        }

        /// <summary>
        /// サスペンションクラスの情報を読み込む
        /// </summary>
        private void settingReadWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // Shared out buffer for both reads; each mode field changes only after its own read
            // succeeds.
            byte b = 0;

            if (this.TargetUnit_SmMu71 != null)
            {
                // When a read fails, the result is false and the method returns at once, so the
                // SmMu76 unit is not read either.
                if (!Torvofen.EtubeDataLinks.MuBaseUnit.GetSuspensionClass(this.TargetUnit_SmMu71.SlotNo, out b))
                {
                    e.Result = false;
                    return;
                }
                this.smMu71Mode = b;
            }

            // Read only after any SmMu71 read has succeeded.
            if (this.TargetUnit_SmMu76 != null)
            {
                if (!Torvofen.EtubeDataLinks.MuBaseUnit.GetSuspensionClass(this.TargetUnit_SmMu76.SlotNo, out b))
                {
                    e.Result = false;
                    return;
                }
                this.smMu76Mode = b;
            }

            // True is reached only when every present unit was read; with no targets at all it is
            // still true.
            e.Result = true;
        }

        /// <summary>
        /// サスペンションクラス取得処理が終了した
        /// </summary>
        private void settingReadWorker_Completed(object sender, WorkerEventArgs e)
        {
            //べん別
            bool isCompleted = false;

            // A null or non-bool result counts as a failure.
            if (e.Result != null)
                if (e.Result.GetType() == typeof(bool))
                    isCompleted = (bool)e.Result;

            //成功
            if (isCompleted)
            {
				//ステージを設定値表示に移行させる
                this.CurrentStage = AdvanceStage.ReferenceView; 

				//画面の変更
                this.SetViweItem();
            }
            else //失敗した
            {
                //ワーニング画面へ
                this.GotoErrorResult(
                    base.GetCommonText("Failure_SettingRetrieve") + Environment.NewLine
                    + base.GetCommonText("Check condition of electric wires") + Environment.NewLine
                    + base.GetCommonText("If some wires are wanting, press 'Complete Setup' and retry connection check") + Environment.NewLine
                    + base.GetCommonText("Or else, check by diagnosis"));
            }
        }

        /// <summary>
        /// 設定エラー時のWarnigメッセージを表示する
        /// </summary>
        private void GotoErrorResult(string errorMessage)
        {
            //明示的複数スレッド
            if ((this.IsHandleCreated) && (base.InvokeRequired))
            {
                // When the handle exists and the call comes from another thread, it is posted
                // again to the control's thread with the same message, and this call returns.
                Action<string> sdel = new Action<string>(GotoErrorResult);
                base.Invoke(sdel, new object[] { errorMessage });
                return;
            }


            // Both present units are marked ERROR, replacing the WORKING status set in DoLoad.
            if (this.TargetUnit_SmMu71 != null)
            {
                this.TargetUnit_SmMu71.Status = UnitStatus.ERROR;	//ステータス変更
            }

            if (this.TargetUnit_SmMu76 != null)
            {
                this.TargetUnit_SmMu76.Status = UnitStatus.ERROR;	//ステータス変更
            }

			//ガイド閉じる
            GuideViewControl.GuideCloseAll();

            // The error page hides its left button and labels its center button Stop; the text
            // built by the completion handler becomes its message.
            MessagePanel mPanel = new MessagePanel();
            mPanel.IsErrorContent = true;
            mPanel.ContentTitle = base.GetCommonText("Error");
            mPanel.Message = errorMessage;
            mPanel.LeftButtonVisible = false;
            mPanel.SetCenterButtonText(
                   base.GetCommonText("StopStr"),
                   base.GetCommonEnglishText("StopStr"));

            this.WizardControl.Next(mPanel);
        }
        #region RadioStatusチェック

        /// <summary>
        /// 戻りや途中でのRadioの状態が変わるときに
        /// まだ処理が続いているのに不正な操作をされるのを防止する
        /// </summary>
        private void radioShiftCnt_CheckedChanged(object sender, EventArgs e)
        {
			//表示が設定詳細変更の間だけ
            if ((this.CurrentStage == AdvanceStage.Setting) && (this.RightButtonVisible))
            {
                // This has an effect only in the Setting stage while the right button is visible,
                // so radio changes made in code during the earlier stages do not enable it.
                this.RightButtonEnable = true;
            }
        }

        #endregion //Radio情報チェック

        /// <summary>
        /// ステージを指定します。
        /// </summary>
        private enum AdvanceStage
        {
            /// <summary>
            /// The read is running and all buttons are hidden.
            /// </summary>
            ReferenceProgress,
            /// <summary>
            /// Shows the read values; the right button goes on to Setting.
            /// </summary>
            ReferenceView,
            /// <summary>
            /// Shows the radio groups; the right button opens the progress panel and the left
            /// button returns to ReferenceView.
            /// </summary>
            Setting
        }
    }
}
