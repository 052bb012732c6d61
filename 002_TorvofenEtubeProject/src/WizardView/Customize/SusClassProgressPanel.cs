/*
 * Writes the chosen suspension class to each target unit whose new code differs from the code read
 * before, then opens a completion, battery-charge or error MessagePanel. The caller must set the
 * targets, the new codes and the before codes before Load, because setWorker_DoWork reads them.
 * The work step checks the battery, reads each changed unit's position, sets LOCK when the
 * position is FIRM and the battery allows, and writes the class. It then asks UnitDataManager to
 * acquire data for the units it wrote. isWeakBattery and isNeedMovePosition are set during the
 * work and read in setWorker_Completed to choose the next panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeCommons;
using System.Text;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// サスペンションクラス設定進捗画面のクラスです。
    /// </summary>
    public partial class SusClassProgressPanel : WizardContentPanel
    {
        #region プロパティ

        /// <summary>
        /// Backing field for TargetUnit_SmMu71; when it is null, that unit is neither written nor
        /// reported.
        /// </summary>
        private Torvofen.EtubeDataLinks.SmMu71Unit dlu = null;
        /// <summary>
        /// 対象コンポーネントのプロパティです。
        /// </summary>
        public Torvofen.EtubeDataLinks.SmMu71Unit TargetUnit_SmMu71
        {
            get
            {
                return dlu;
            }

            set
            {
                dlu = value;
            }
        }
        /// <summary>
        /// Backing field for TargetUnit_SmMu76, handled the same way.
        /// </summary>
        private Torvofen.EtubeDataLinks.SmMu76Unit dlv = null;
        /// <summary>
        /// 対象コンポーネントのプロパティです。
        /// </summary>
        public Torvofen.EtubeDataLinks.SmMu76Unit TargetUnit_SmMu76
        {
            get
            {
                return dlv;
            }

            set
            {
                dlv = value;
            }
        }


        /// <summary>
        /// New SmMu71 code; the completion message shows 1 as CD and any other value as CTD.
        /// </summary>
        private byte dlw;
        /// <summary>
        /// Sm-MU71モードを設定します。
        /// 0:CTD
        /// 1:CD
        /// </summary>
        public byte SmMu71Mode
        {
            get
            {
                return dlw;
            }

            set
            {
                dlw = value;
            }
        }

        /// <summary>
        /// New SmMu76 code; the completion message shows 1 as CD, 2 as CTD(DISH) or DPS, and any
        /// other value as CTD(BV).
        /// </summary>
        private byte dlx;
        /// <summary>
        /// Sm-MU76モードを設定します。
        /// 0:CTD(BV)
        /// 1:CD
        /// 2:CTD(DISH)
        /// </summary>
        public byte SmMu76Mode
        {
            get
            {
                return dlx;
            }

            set
            {
                dlx = value;
            }
        }

        /// <summary>
        /// SmMu71 code read before the change; when it equals SmMu71Mode, the unit is not touched.
        /// </summary>
        private byte dly;
        /// <summary>
        /// 変更前のSm-MU71モードを設定します。
        /// 0:CTD
        /// 1:CD
        /// </summary>
        public byte BeforeSmMu71Mode
        {
            get
            {
                return dly;
            }

            set
            {
                dly = value;
            }
        }

        /// <summary>
        /// SmMu76 code read before the change, compared the same way.
        /// </summary>
        private byte dlz;
        /// <summary>
        /// 変更前のSm-MU76モードを設定します。
        /// 0:CTD(BV)
        /// 1:CD
        /// 2:CTD(DISH)
        /// </summary>
        public byte BeforeSmMu76Mode
        {
            get
            {
                return dlz;
            }

            set
            {
                dlz = value;
            }
        }

        #endregion //プロパティ

        #region フィールド

        /// <summary>
        /// Created in DoLoad; it runs setWorker_DoWork and then setWorker_Completed.
        /// </summary>
        private Worker setWorker = null;
        /// <summary>
        /// Starts true and becomes false only when there is no battery or the residual read gives 6
        /// or more.
        /// </summary>
        private bool isWeakBattery = true;   
        /// <summary>
        /// Set when any changed unit was found at FIRM; together with isWeakBattery it sends the
        /// flow to the charge panel.
        /// </summary>
        private bool isNeedMovePosition = false; //ポジションがFIRMだったため、ポジション変更が必要
        #endregion //フィールド

        /// <summary>
        /// 画面初期化
        /// </summary>
        public SusClassProgressPanel()
        {
            //コンポーネント初期化
            this.InitializeComponent();

            //表示するボタンのセット
            this.LeftButtonVisible = false;
            // All buttons stay hidden while the worker runs; the next panel comes from
            // setWorker_Completed.
            this.CenterButtonVisible = false;
            this.RightButtonVisible = false;
        }

        /// <summary>
        /// フォームが表示されるときたいの処理
        /// </summary>
        private void DoLoad(object sender, EventArgs e)
        {
            //サスペンションクラス設定のワーカーする
            this.setWorker = new Worker(this, new WorkerEventHandler(this.setWorker_DoWork));
            // Subscribed before Start, so the handler is in place when the work ends.
            this.setWorker.Completed += new WorkerEventHandler(this.setWorker_Completed);
            this.setWorker.Start();
        }

        /// <summary>
        /// サスペンションクラスの設定を行う
        /// </summary>
        private void setWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // Collects only the units that were actually written; it is empty when no code
            // changed.
            List<Unit> updateUnits = new List<Unit>();
            
            // When a battery exists but there is no master unit, or its residual cannot be read,
            // the work stops as failed before any unit is written.
            if (UnitManager.IsBatteryExists)
            {
                if (UnitManager.Master == null)
                {
                    e.Result = false;
                    return;
                }
                byte[] batteryResidual = new byte[2];
                if (!(SmBmr1Unit.GetBatteryResidual(UnitManager.Master.SlotNo, out batteryResidual)))
                {
                    e.Result = false;
                    return;
                }
                // Only the first residual byte is checked. Example: 5 keeps isWeakBattery true and
                // 6 clears it.
                byte IntResidual = batteryResidual[0];
                if (IntResidual >= 6)
                    isWeakBattery = false;
            }
            else
                isWeakBattery = false;


            // Position value returned by GetPosition, compared with the Position enum.
            int pos;

            //SmMu71指定
            if ((this.TargetUnit_SmMu71 != null)
                && (this.SmMu71Mode != this.BeforeSmMu71Mode))
            {
                // Reset so that nothing from an earlier call carries over before the read.
                pos = 0; //ポジションの初期化

                //ポジションチェック
                if(!Torvofen.EtubeDataLinks.SmMu71Unit.GetPosition(this.TargetUnit_SmMu71.SlotNo, out pos))
                {
                    e.Result = false;
                    return;
                }

                //FIRMか否か
                if (pos == (int)Position.FIRM)
                {
                    //バッテリーが十分であれば,LOCK設定
                    if ((!isWeakBattery) && (UnitManager.IsBatteryExists))
                    {
                        // LOCK is sent only when a battery exists and is not weak. With a weak
                        // battery the unit stays at FIRM but isNeedMovePosition is still set; with
                        // no battery the flag is set, yet the completion panel still follows,
                        // because isWeakBattery is false.
                        if(!Torvofen.EtubeDataLinks.SmMu71Unit.SetPosition(this.TargetUnit_SmMu71.SlotNo, (byte)Position.LOCK))
                        {
                            e.Result = false;
                            return;
                        }
                    }

                    // Set whether or not LOCK was sent.
                    isNeedMovePosition = true;
                }

                //サスペンションクラス設定
                if(!Torvofen.EtubeDataLinks.MuBaseUnit.SetSuspensionClass(
                    this.TargetUnit_SmMu71.SlotNo, this.SmMu71Mode))
                {
                    e.Result = false;
                    return;
                }


                // Added only after its class was written.
                updateUnits.Add(this.TargetUnit_SmMu71);
            }

            //SmMu76指定
            if ((this.TargetUnit_SmMu76 != null)
                && (this.SmMu76Mode != this.BeforeSmMu76Mode))
            {
                // The SmMu76 branch repeats the SmMu71 steps with that unit's slot and code.
                pos = 0; //ポジションの初期化

                //ポジションチェック
                if (!Torvofen.EtubeDataLinks.SmMu76Unit.GetPosition(this.TargetUnit_SmMu76.SlotNo, out pos))
                {
                    e.Result = false;
                    return;
                }

                //FIRMか否か
                if (pos == (int)Position.FIRM)
                {
                    //バッテリーが十分であれば,LOCK設定
                    if ((!isWeakBattery) && (UnitManager.IsBatteryExists))
                    {
                        // The same battery condition as in the SmMu71 branch.
                        if (!Torvofen.EtubeDataLinks.SmMu76Unit.SetPosition(this.TargetUnit_SmMu76.SlotNo, (byte)Position.LOCK))
                        {
                            e.Result = false;
                            return;
                        }
                    }

                    // Set whether or not LOCK was sent.
                    isNeedMovePosition = true;
                }

                //サスペンションクラス設定
                if(!Torvofen.EtubeDataLinks.MuBaseUnit.SetSuspensionClass(
                    this.TargetUnit_SmMu76.SlotNo, this.SmMu76Mode))
                {
                    e.Result = false;
                    return;
                }


                // Added only after its class was written.
                updateUnits.Add(this.TargetUnit_SmMu76);
            }


            //取得開始
            UnitDataManager.OnCustomizeCompleted().AcquireUnitData(updateUnits);

            // Reached only when every attempted step succeeded; the acquire request above is made
            // even with an empty list.
            e.Result = true;
        }

        /// <summary>
        /// 設定処理が終了した
        /// </summary>
        private void setWorker_Completed(object sender, WorkerEventArgs e)
        {
            //べん別
            bool isCompleted = false;

            // A null or non-bool result counts as a failure.
            if (e.Result != null)
                if (e.Result.GetType() == typeof(bool))
                    isCompleted = (bool)e.Result;

            //失敗
            if (!isCompleted)
            {
                //エラー画面表示
                this.ViewErrorPanel();
                // On failure no other panel is considered.
                return;
            }
            //バッテリー少ない
            if ((isWeakBattery) && (isNeedMovePosition))
            {
                //バッテリーチャージ画面を表示
                ViewChargeBatteryPanel();
            }
            else
            {
                //完了を表示
                this.ViewCompleatePanel();
            }
        }

        /// <summary>
        /// 右ボタンクリック時のイベントを提供します．
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            //完了パネルに遷移
            this.ViewCompleatePanel();
        }

        /// <summary>
        /// 処理完了を表示する
        /// </summary>
        private void ViewCompleatePanel()
        {
            // Reached either straight from setWorker_Completed or through the charge panel's Next
            // button.
            MessagePanel mPanel = new MessagePanel();

            //左ボタンをなくす
            mPanel.LeftButtonVisible = false;

            //ステータス変更(ステータス：完了)
            if (this.TargetUnit_SmMu71 != null)
            {
                // Present units are marked SUCCESSED, including a unit whose code did not change.
                this.TargetUnit_SmMu71.Status = UnitStatus.SUCCESSED;
            }

            if (this.TargetUnit_SmMu76 != null)
            {
                this.TargetUnit_SmMu76.Status = UnitStatus.SUCCESSED;
            }

            //タイトル
            mPanel.ContentTitle = this.GetLocalText(":Title");

            StringBuilder msg = new StringBuilder();
            msg.AppendLine(GetCommonText("SettingsFinishNormally"));
            string str;
            if (this.TargetUnit_SmMu71 != null)
            {
                // Example: SmMu71Mode 1 prints "CD", and 0 prints "CTD".
                str = this.SmMu71Mode == 1 ? "CD" : "CTD";
                msg.AppendLine();
                msg.AppendLine(this.TargetUnit_SmMu71.UnitSpec.ModelNo);
                msg.AppendLine("    " + GetCommonText("SettingValue") + ":  " + str);
            }
            if (this.TargetUnit_SmMu76 != null)
            {
                // Example: 2 prints "CTD(DISH) or DPS", and 0 prints "CTD(BV)".
                str = this.SmMu76Mode == 1 ? "CD" : this.SmMu76Mode == 2 ? "CTD(DISH) or DPS" : "CTD(BV)";
                msg.AppendLine();
                msg.AppendLine(this.TargetUnit_SmMu76.UnitSpec.ModelNo);
                msg.AppendLine("    " + GetCommonText("SettingValue") + ":  " + str);
            }
            mPanel.Message = msg.ToString();

            // The center button is labelled Finish; the left button is hidden above.
            mPanel.SetCenterButtonText(
                       base.GetCommonText("Finish"),
                       base.GetCommonEnglishText("Finish"));

            // This opens the completion page in place of the progress page.
            this.WizardControl.Next(mPanel);
        }

        /// <summary>
        /// チャージの必要性を表示する
        /// </summary>
        private void ViewChargeBatteryPanel()
        {
            // Shown only when the battery is weak and a unit was found at FIRM; its single Next
            // button leads to ViewCompleatePanel.
            MessagePanel mPanel = new MessagePanel();

            //左，中ボタンをなくす
            mPanel.LeftButtonVisible = false;
            mPanel.CenterButtonVisible = false;
            mPanel.RightButtonVisible = true;

            //タイトル
            mPanel.ContentTitle = this.GetLocalText(":Title");
            //メッセージ
            mPanel.Message = this.GetLocalText("Msg1");
            //右ボタン
            mPanel.SetRightButtonText(base.GetCommonText("NextStr"),
                           base.GetCommonEnglishText("NextStr"));
            // The units are marked SUCCESSED only when this handler runs.
            mPanel.SetRightButtonClickedHandler(
                new Action(() =>
                {
                    ViewCompleatePanel();
                })
                );

            this.WizardControl.Next(mPanel);
        }

        /// <summary>
        /// 処理エラーを表示する
        /// </summary>
        private void ViewErrorPanel()
        {
            // Failure page: the units are marked ERROR, the panel is flagged as error content, and
            // its center button is labelled Stop.
            MessagePanel mPanel = new MessagePanel();

            //左ボタンをなくす
            mPanel.LeftButtonVisible = false;

            //ステータス変更(ステータス：エラー)
            if (this.TargetUnit_SmMu71 != null)
            {
                this.TargetUnit_SmMu71.Status = UnitStatus.ERROR;
            }

            if (this.TargetUnit_SmMu76 != null)
            {
                this.TargetUnit_SmMu76.Status = UnitStatus.ERROR;
            }

            mPanel.IsErrorContent = true;

            //タイトル
            mPanel.ContentTitle = this.GetLocalText(":Title");

            //メッセージ
            mPanel.Message = this.GetCommonText("ErrorOccurdDuringSetting")
                + Environment.NewLine + this.GetCommonText("Check condition of electric wires")
                + Environment.NewLine + this.GetCommonText("If some wires are wanting, press 'Complete Setup' and retry connection check")
                + Environment.NewLine + this.GetCommonText("Or else, check by diagnosis");

            mPanel.SetCenterButtonText(base.GetCommonText("StopStr"),
                base.GetCommonEnglishText("StopStr"));

            // The same failure text is also written to the exception log under "CST".
            Log.ExceptionLog("CST", GetCommonText("ErrorOccurdDuringSetting"));

            // This opens the error page in place of the progress page.
            this.WizardControl.Next(mPanel);
        }

        /// <summary>
        /// Codes for the unit position. GetPosition returns an int that is compared with FIRM, and
        /// LOCK is sent to SetPosition as a byte.
        /// </summary>
        enum Position
        {
            UNLOCK = 0,
            LOCK = 1,
            FIRM = 2
        }
    }
}
