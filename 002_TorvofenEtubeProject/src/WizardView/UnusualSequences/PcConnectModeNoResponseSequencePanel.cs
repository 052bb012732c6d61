/*
 * Guides the user through recovering from a PC-connect mode that could not be ended. DoLoad builds
 * a step-by-step coroutine from PcConnectModeResetTask, and every later step is one MoveNext call.
 * That call comes from the right button, from the center button once stage is Finished, or from
 * the worker's progress report. Slow communication runs on a worker thread: SetWorkerTask stores a
 * delegate and signals an AutoResetEvent, and the worker runs the delegate and reports progress,
 * which resumes the coroutine. The sequence ends by going home or by jumping to
 * PrepareRestorationPanel. From the center button, after a confirmation, the user can instead drop
 * the connected state and reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.FirmwareWriting;
using Torvofen.EtubeProject.CommonSequences;

namespace Torvofen.EtubeProject.WizardView.UnusualSequences
{
    public class PcConnectModeNoResponseSequencePanel : WizardContentPanel
    {
        /// <summary>
        /// Began lasts until a final message is shown. Once stage is Finished,
        /// CenterButtonClickedHandler resumes the coroutine instead of asking Msg6 and resetting.
        /// </summary>
        private enum ReleaseStage
        {
            Began,
            Finished,
        }

        /// <summary>
        /// PC接続途中で失敗した時の最後の接続だったマスタのモデル名
        /// </summary>
        /// 
        private string prevConnectedMasterModelNo;
        /// <summary>
        /// 残りの処理を処理するタスク
        /// </summary>
        private IEnumerator<int> restTask;

        /// <summary>
        /// 重い通信系の処理を行うワーカー
        /// </summary>
        Worker communicationWorker = null;
        /// <summary>
        /// 実行する処理の内容
        /// </summary>
        private Action workerTask = null;
        /// <summary>
        /// The worker thread blocks on this event between tasks. It auto-resets, so each Set wakes
        /// the worker for a single pass.
        /// </summary>
        private System.Threading.AutoResetEvent workTaskPushedEvent = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// 中断されたファームウェア情報
        /// </summary>
        private FirmwareWorkingSaveData terminatedFirmupInfo;
        /// <summary>
        /// 「説明メッセージ１」を省略するかどうかを表す
        /// </summary>
	    public bool IsSkipFirstDescriptionMessage { get; set; }

        /// <summary>
        /// この中断処理の段階
        /// </summary>
        private ReleaseStage stage;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ProgressBar progressBar;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// The left button stays hidden and the right button starts as "Next", which advances the
        /// coroutine through RightButtonClickedHandler.
        /// </summary>
        public PcConnectModeNoResponseSequencePanel()
        {
            // Besides building the controls, this wires the Load event to DoLoad, so the coroutine
            // and the worker are created on load rather than in the constructor.
            InitializeComponent();

            //基本はこの画面の中で完結させる。従って、中止ボタンは隠す。
            LeftButtonVisible = false;
            SetRightButtonText(GetCommonText("NextStr"), GetCommonEnglishText("NextStr"));
        }

        private void DoLoad(object sender, EventArgs e)
        {
            // The model number is taken before any reconnection because Msg3 needs it after
            // UnitManager.Master may have become null. It falls back first to a failed master
            // unit, then to the bike type's first master spec.
            if (UnitManager.Master != null)
            {
                prevConnectedMasterModelNo = UnitManager.Master.UnitSpec.ModelNo;
            }
            else
            {
                var failedMaster = UnitManager.PcConnectionEndFailedUnitList.FirstOrDefault(u => u.UnitSpec.IsMaster);
                if (failedMaster != null)
                {
                    prevConnectedMasterModelNo = failedMaster.UnitSpec.ModelNo;
                }
                else
                {
                    prevConnectedMasterModelNo = ApplicationCommons.CurrentBikeType.MasterUnitSpecs.First().ModelNo;
                }
            }

            //↓のタスク系も再レイアウトされる度に呼ばれてしまうのを防ぐため、起動ロジックをここに書く。
            restTask = PcConnectModeResetTask();
            // This first MoveNext runs up to the first yield, setting stage to Began and putting
            // the removal/charging message into lblMessage.
            restTask.MoveNext();

            // Skipping moves straight to Msg1 (the "Yes" step) before the user has clicked
            // anything.
            if (IsSkipFirstDescriptionMessage)
            {
                //メッセージ１をスキップする場合は、残りのタスクの最初を実行して、次のメッセージの画面が表示されるようにする。
                restTask.MoveNext();
            }

            // The worker is created after the coroutine, and its DoWork only waits on the event
            // until SetWorkerTask is called.
            this.communicationWorker = new Torvofen.EtubeCommons.Worker(
                this,
                new WorkerEventHandler(communicationWorker_DoWork));
            this.communicationWorker.ProgressChanged +=
                new WorkerProgressEventHandler(communicationWorker_ProgressChanged);
            this.communicationWorker.WorkerSupportsCompleted = false;
            this.communicationWorker.Start();
        }

        /// <summary>
        /// 戻るボタンを押したときの処理をオーバーライドしています。
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        internal override Boolean OnStopRequested(ContentMoveEventArgs e)
        {
            //中止ボタンを押して終了したことにするタスクを渡す
            this.SetWorkerTask(null);

            return base.OnStopRequested(e);
        }

        public override void CenterButtonClickedHandler()
        {
            // The port is closed only in the finished case with no interrupted firmware update.
            // When such an update exists, the coroutine may still open PrepareRestorationPanel.
            if (this.stage == ReleaseStage.Finished && this.terminatedFirmupInfo == null)
            {
                EtubeDataLinksPort.Close(MainFormManager.MainForm.CloseChargeDialog);
            }

            if (this.stage == ReleaseStage.Finished)
            {
                //終了処理の続きが無ければ、本処理を終わる。
                restTask.MoveNext();
            }
            else if (this.terminatedFirmupInfo != null)
            {
                // An interrupted firmware update is already known here, so the confirm-and-reset
                // path is skipped and the base handler goes home.
                base.CenterButtonClickedHandler();
            }
            else if (MessageDialog.ShowConfirm(GetLocalText("Msg6")) == DialogResult.Yes)
            {
                //接続済みだったと誤認識した場合、復旧するように動かす。

                //コネクト中な場合を狙うと認識に失敗しやすいので、切断してから開始する。
                MainFormManager.MainForm.BikeWindow.ConnectToUnitManager();

                //接続済みという状態を解除する。
                UnitManager.IsNeedPcConnectModeEndOnNextConnection = false;
                // Together with the flag above, this clears the record of the failed end, so the
                // coroutine's BT check and DoLoad's fallback no longer see old units.
                UnitManager.PcConnectionEndFailedUnitList = Enumerable.Empty<Unit>();

                //ファームアップを一つでも終了しているかどうかでリセットして良いかどうかを決める。

                this.terminatedFirmupInfo = ApplicationSettingsDataOperation.GetInstance()
                    .Data.GetTerminatedFirmwareUpdateInfo();

                // The jump happens only when the interrupted update's model differs from the PC
                // interface unit's model. Otherwise the connection is reset with an unlock and the
                // user goes home.
                if (this.terminatedFirmupInfo != null
                    && this.terminatedFirmupInfo.ModelNo != UnitManager.PcInterfaceInfo.Unit.UnitSpec.ModelNo)
                {
                    //対象モデルが異なることが確実に判別できる場合はファームアップ待ち受け画面にジャンプさせる。
                    var prepareRestorationPanel = new PrepareRestorationPanel();
                    prepareRestorationPanel.TerminatedFirmupInfo = terminatedFirmupInfo;

                    this.WizardControl.Next(prepareRestorationPanel);
                }
                else
                {
                    //接続済みのユニットリストは消去して復帰できる画面へ移動させる。
                    UnitManager.ClearConnectedUnitList(false);
                    EtubeDataLinksPce.SendResetAndPowerLimitUnlock();
                    EtubeDataLinksPort.Close(MainFormManager.MainForm.CloseChargeDialog);
                    base.CenterButtonClickedHandler();
                }
            }
        }

        /// <summary>
        /// Advances the coroutine one step. This only matters while the right button is visible,
        /// that is at the first message, at Msg1 and after Msg3.
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            //ボタンを押した後に左矢印ボタンにフォーカスが移っていることがあり、以後操作を受け付けなくなるのでここでフォーカスを外す。
            this.Select();

            //残りのタスクを処理する。
            restTask.MoveNext();
        }

        /// <summary>
        /// 重い通信系の処理が完了したイベントを捕まえ、残りのタスクを処理する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void communicationWorker_ProgressChanged(object sender, WorkerProgressEventArgs e)
        {
            // Fires after the worker finishes a delegate, resuming the coroutine past the yield
            // that follows SetWorkerTask.
            restTask.MoveNext();
        }


        /// <summary>
        /// Runs as a coroutine: each yield waits for a button click or for the worker to finish,
        /// and the yielded 0 carries no meaning. The loop repeats only when no master is found
        /// after the connection check. Every path ends with BackHome or a jump to
        /// PrepareRestorationPanel.
        /// </summary>
        private IEnumerator<int> PcConnectModeResetTask()
        {
            this.stage = ReleaseStage.Began;

            //「ユニットorバッテリーの抜き差しorバッテリーのコネクト中」を意味する。
            string message = ApplicationCommons.CombineText(
                GetCommonText("unit or battery may have been removed"),
                GetCommonText("If the battery remains connected"));

            // True when any unit whose PC-connect end failed is in the BT category. An empty list
            // gives false.
            var unconnected = (from u in UnitManager.PcConnectionEndFailedUnitList
                               where u.UnitSpec.Category == UnitCategory.BT
                               select u).Any();

            // For example, a non-SPEED_ELECTRIC bike whose failed list holds one BT unit still
            // gets the charging hint appended.
            if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.SPEED_ELECTRIC
                || unconnected)
            {
                message = ApplicationCommons.CombineText(
                    message,
                    GetCommonText("Confirm battery charging"));
            }

            this.lblMessage.Text = message;

            //残りのタスクが実行されると、次のタスクに移る。
            yield return 0;

            while (true)
            {
                {//「PC接続が終了できなかったみたいです」
                    // The center button is visible at this step while stage is Began, so clicking
                    // it leads to the Msg6 confirm-and-reset path instead.
                    CenterButtonVisible = true;
                    lblMessage.Text = GetLocalText("Msg1");
                    SetRightButtonText(GetCommonText("YesStr"), GetCommonEnglishText("YesStr"));

                    yield return 0;
                }

                {//「駆動用バッテリーのランプが残るバッテリーの充電容量を表示している間に」
                    lblMessage.Text = GetLocalText("Msg2");
                    this.progressBar.Visible = true;

                    // Both buttons are hidden while the worker runs, so the user cannot advance
                    // the coroutine. It resumes only through ProgressChanged.
                    CenterButtonVisible = false;
                    RightButtonVisible = false;

                    // These locals are captured by the delegate, written on the worker thread, and
                    // read here after the coroutine resumes.
                    int powerInfo = 0;
                    ChargeResult chargeResult = ChargeResult.OK;

                    //ワーカースレッドで通信を行う。
                    SetWorkerTask(
                         delegate()
                         {
                             string dialogText = GetCommonText("The battery charge canceled and abort current processing, ok?");
                             // A failed check skips the unit-list update, and powerInfo and
                             // chargeResult then decide the outcome below.
                             if (EtubeDataLinksMain.Instance.CheckSMPCE1RunMode(out powerInfo, out chargeResult, dialogText, false))
                             {
                                 //接続情報の再確認、自動切断動作を行う。
                                 UnitManager.UpdateConnectedUnitList(/*sendPceStartWhenEnd*/ false);
                             }
                         }
                         );

                    yield return 0;

                    // A negative powerInfo shows Msg5 with a Stop button. The next center click
                    // closes the port, provided no interrupted update was loaded, and goes home.
                    if (powerInfo < 0)
                    {//失敗していた場合はメッセージを表示する。
                        stage = ReleaseStage.Finished;

                        this.progressBar.Visible = false;
                        SetCenterButtonText(GetCommonText("StopStr"), GetCommonEnglishText("StopStr"));

                        CenterButtonVisible = true;
                        lblMessage.Text = GetLocalText("Msg5");

                        yield return 0;

                        this.WizardControl.BackHome();
                        yield break;
                    }

                    // Either no-matching-unit result clears the PC-connect-end state, disconnects
                    // and goes home without any further messages.
                    if (chargeResult == ChargeResult.NO_MATCHING_UNIT_CONNECTED
                        || chargeResult == ChargeResult.NO_MATCHING_UNIT_CONNECTED_IN_PC_CONNECT)
                    {//正しいコネクト状態でなければ本処理を終了
                        UnitManager.IsNeedPcConnectModeEndOnNextConnection = false;
                        UnitManager.PcConnectionEndFailedUnitList = Enumerable.Empty<Unit>();
                        MainFormManager.MainForm.OnDisconnect();

                        this.WizardControl.BackHome();
                        yield break;
                    }
                }


                //MasterのModelNameは、処理を完了するのに必要なので処理前に取る。

                if (UnitManager.Master == null)
                {
                    //マスターが見つからない場合、「No."+ＭｏｄｅｌＮａｍｅ+"以外のマスターユニットを接続したため、駆動系をロックすることができませんでした。
                    lblMessage.Text = String.Format(GetLocalText("Msg3"),
                                                    prevConnectedMasterModelNo);

                    // The list is cleared before returning to Msg1 so the next pass reconnects
                    // from scratch. Right-clicking "Next" at this step restarts the loop.
                    UnitManager.ClearConnectedUnitList();

                    this.progressBar.Visible = false;

                    SetRightButtonText(GetCommonText("NextStr"), GetCommonEnglishText("NextStr"));
                    this.RightButtonVisible = true;

                    yield return 0;
                }
                else
                {
                    // From here on, the center button resumes the coroutine instead of offering a
                    // reset.
                    stage = ReleaseStage.Finished;

                    //接続済みユニットを正しいものに再接続
                    bool result = UnitManager.ClearConnectedUnitList();
                    // This is read after the reconnection because the transition after the loop
                    // compares its model with the PC interface unit.
                    this.terminatedFirmupInfo = ApplicationSettingsDataOperation.GetInstance()
                        .Data.GetTerminatedFirmwareUpdateInfo();

                    // The result of clearing the list picks the message: true shows Msg4 with
                    // "Finish", false shows Msg5 with "Stop".
                    if (result)
                    {//マスターが見つかって、駆動系のユニットロックまで出来た場合、正常終了した表示
                        lblMessage.Text = GetLocalText("Msg4");
                        SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
                    }
                    else
                    {//遅い可能性異があるユニットの検索を途中で破棄したときのメッセージに戻す
                        lblMessage.Text = GetLocalText("Msg5");
                        SetCenterButtonText(GetCommonText("StopStr"), GetCommonEnglishText("StopStr"));
                    }

                    // These reset the same two values as the confirm path, marking the PC-connect
                    // end as handled.
                    UnitManager.IsNeedPcConnectModeEndOnNextConnection = false;
                    UnitManager.PcConnectionEndFailedUnitList = Enumerable.Empty<Unit>();

                    this.progressBar.Visible = false;

                    CenterButtonVisible = true;

                    yield return 0;
                    // The center click that resumes here leaves the loop and falls through to the
                    // transition choice below.
                    break;
                }
            }

            //この時点ではファームアップのキャンセル操作は「接続済」前提なので、
            //ラベル更新後に実行する。

            //ファームアップが中途で中断していたら、復帰作業を行うか聞く画面へ遷移する。
            //ファームの対象モデル判定が成功した場合のみ、遷移を許可する。
            if (this.terminatedFirmupInfo != null
                && this.terminatedFirmupInfo.ModelNo != UnitManager.PcInterfaceInfo.Unit.UnitSpec.ModelNo)
            {
                // Only an interrupted update for a model other than the PC interface unit's model
                // leads to the restoration panel. Every other case goes home.
                var prepareRestorationPanel = new PrepareRestorationPanel();
                prepareRestorationPanel.TerminatedFirmupInfo = terminatedFirmupInfo;

                this.WizardControl.Next(prepareRestorationPanel);
            }
            else
            {
                this.WizardControl.BackHome();
            }
        }

        /// <summary>
        /// 実行する処理を設定する。
        /// 他のタスクが走っている場合は、上書きされて消えるので要注意
        /// </summary>
        /// <param name="task"></param>
        private void SetWorkerTask(Action task)
        {
            // A task set again before the worker wakes replaces the earlier one, and both Sets
            // lead to a single run. Passing null makes the worker loop return.
            workerTask = task;
            workTaskPushedEvent.Set();
        }

        /// <summary>
        /// ワーカースレッド上で処理するやつ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void communicationWorker_DoWork(object sender, WorkerEventArgs e)
        {
            //処理が送られてきたら待機状態を解除する。
            while (workTaskPushedEvent.WaitOne() == true)
            {
                // The field is read once into a local, so the check and the call use the same
                // delegate even if SetWorkerTask runs meanwhile.
                Action _task = workerTask;

                if (_task != null)
                {
                    //処理を実行し、完了を通知する
                    _task();
                    // Each completed task reports progress once, which advances the coroutine by
                    // one MoveNext.
                    communicationWorker.ReportProgress(null);
                }
                else
                {
                    //止めた時の処理
                    return;
                }
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed here. The worker and the event
            // are not touched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(341, 300);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.lblMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMessage.Location = new System.Drawing.Point(5, 5);
            this.lblMessage.Margin = new System.Windows.Forms.Padding(5);
            this.lblMessage.MaximumSize = new System.Drawing.Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(331, 48);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "途中でユニットやバッテリーの抜き差しが行われた可能性があります。そのままにしておくと、ユニットが正常に動作しなかったり、バッテリーが早く消耗してしまう可能性があります。先程接続していたユニットを再度PCと接続してください。";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.progressBar.Location = new System.Drawing.Point(5, 125);
            this.progressBar.Margin = new System.Windows.Forms.Padding(5);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(331, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 2;
            this.progressBar.Visible = false;
            // 
            // PcConnectModeNoResponseSequencePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.Name = "PcConnectModeNoResponseSequencePanel";
            this.Size = new System.Drawing.Size(351, 310);
            this.Load += new System.EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
