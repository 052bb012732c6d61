/*
 * Shows a marquee progress panel that, once loaded, writes synchro shift settings to two units on
 * a background worker and then moves the wizard on to a result message. On load both units are
 * marked Processing, and a Worker runs loadWorker_DoWork. That method applies the two synchro
 * lists and the shift limit. If both units report teeth patterns, it also writes those patterns
 * and the gear position data. It stops at the first write that fails. The worker stores true or
 * false as its result, and loadWorker_Completed reads it on the UI side. That handler then resumes
 * an interrupted wizard move, shows an error panel and marks both units failed, or shows a success
 * panel. Both units and all synchro properties must be set before the panel loads, because the
 * handlers dereference them without checks.
 */
using System;
using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// SyncromapSetのシフトポイント設定進捗状況表示を行うパネル
    /// </summary>
    public class SynchromapSetProgressPanel : WizardContentPanel
    {
        #region コントロール

        /// <summary>
        /// Set to Marquee style in InitializeComponent and never given a value, so it only shows
        /// that work is running.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblMessage;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region プロパティ

        /// <summary>
        /// 変速ユニット
        /// </summary>
        private Unit _targetFDUnit;

        /// <summary>
        /// 変速ユニット
        /// </summary>
        public Unit TargetFDUnit
        {
            get { return _targetFDUnit; }
            set { _targetFDUnit = value; }
        }

        /// <summary>
        /// 変速ユニット
        /// </summary>
        private Unit _targetRDUnit;

        /// <summary>
        /// 変速ユニット
        /// </summary>
        public Unit TargetRDUnit
        {
            get { return _targetRDUnit; }
            set { _targetRDUnit = value; }
        }

        /// <summary>
        /// Comp/Hiシンクロ情報
        /// </summary>
        public List<SynchroItemInfo> SynchroItem1 { get; set; }

        /// <summary>
        /// Tour/Loシンクロ情報
        /// </summary>
        public List<SynchroItemInfo> SynchroItem2 { get; set; }

        /// <summary>
        /// ロード情報
        /// </summary>
        public SynchroItemRoadInfo SynchroItemRoad { get; set; }

        /// <summary>
        /// Comp/Hiシンクロ情報(変更前)
        /// </summary>
        public List<SynchroItemInfo> BeforSynchroItem1 { get; set; }

        /// <summary>
        /// Tour/Loシンクロ情報(変更前)
        /// </summary>
        public List<SynchroItemInfo> BeforSynchroItem2 { get; set; }

        /// <summary>
        /// ロード情報(変更前)
        /// </summary>
        public SynchroItemRoadInfo BeforSynchroItemRoad { get; set; }

        /// <summary>
        /// フロント歯数パターン
        /// </summary>
        public int fcTeethPtn { get; set; }

        /// <summary>
        /// リア歯数パターン
        /// </summary>
        public int csTeethPtn { get; set; }

        #endregion

        #region 処理結果

        /// <summary>
        /// データロード用ワーカーです。
        /// </summary>
        private Worker loadWorker = null;

        #endregion

        #region コンストラクタ

        public SynchromapSetProgressPanel()
        {
            // Hides the left, center and right buttons, so the panel offers no action while the
            // write runs; leaving the panel is governed by OnStopRequested instead.
            InitializeComponent();

            // ボタン部の設定.
            this.RightButtonVisible = false;
            this.CenterButtonVisible = false;
            this.LeftButtonVisible = false;
            this.EnabledBackStack = false;
        }

        #endregion

        #region Workerハンドラ

        /// <summary>
        /// Load handler wired in InitializeComponent. The worker is kept in loadWorker so that
        /// OnStopRequested can tell whether it is still running.
        /// </summary>
        private void DoLoad(object sender, EventArgs e)
        {
            // ユニット状態が取得できない場合があるため処理中に設定.
            this.TargetFDUnit.Status = UnitStatus.Processing;
            this.TargetRDUnit.Status = UnitStatus.Processing;

            // データロード開始.
            loadWorker = new Worker(this, new WorkerEventHandler(loadWorker_DoWork));
            // Completed is attached before Start so the result handler is in place before the work
            // can finish.
            loadWorker.Completed += new WorkerEventHandler(loadWorker_Completed);
            loadWorker.Start();
        }

        /// <summary>
        /// このパネルの終了の可否に関する判断処理です。
        /// ワーカースレッド処理中はキャンセル処理を行います。
        /// </summary>
        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            // ワーカー処理中はキャンセル.
            if (loadWorker != null && loadWorker.IsWorking)
            {
                // A move requested while writing is refused and the worker is asked to stop. If
                // the result then comes back false, loadWorker_Completed sees
                // IsInterruptingTransition and resumes that move.
                loadWorker.ShutDownAsync();
                return false;
            }
            // No worker, or a finished one, lets the wizard leave the panel.
            return true;
        }

        /// <summary>
        /// データロード処理
        /// ※ ワーカースレッド側で処理する事.
        /// </summary>
        private void loadWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // Comp/Hiシンクロ設定
            if (!SynchroCommons.SetSynchroData(TargetFDUnit, 0, SynchroItem1, BeforSynchroItem1))
            {
                // Each step returns false at its first failure. Later steps are skipped, and
                // writes already made by earlier steps are not undone here.
                e.Result = false;
                return;
            }

            // Tour/Loシンクロ設定
            if (!SynchroCommons.SetSynchroData(TargetFDUnit, 16, SynchroItem2, BeforSynchroItem2))
            {
                // Same call as the previous step with the second list pair, passing 16 where that
                // step passes 0.
                e.Result = false;
                return;
            }

            // ロード設定
            if (!SynchroCommons.SetShiftLimitData(TargetFDUnit, SynchroItemRoad.SynchroShiftLimit))
            {
                // SynchroItemRoad must be non-null here; its shift limit is written to the same
                // unit as both synchro lists.
                e.Result = false;
                return;
            }

            // 歯数パターンが設定値で存在している場合はリア・フロント歯数パターン設定を行う
            if (MUUnitDataLink.IsFcTeethPtn(TargetFDUnit)
                    && MUUnitDataLink.IsCsTeethPtn(TargetRDUnit))
            {
                // フロント歯数パターン設定
                if (!MUUnitDataLink.SetFcTeethPtn(TargetFDUnit.SlotNo, fcTeethPtn))
                {
                    // This block runs only when both units report a teeth pattern. Otherwise the
                    // patterns and gear position are not written, yet the method still reaches a
                    // true result.
                    e.Result = false;
                    return;
                }

                // リア歯数パターン設定
                if (!MUUnitDataLink.SetCsTeethPtn(TargetRDUnit.SlotNo, csTeethPtn))
                {
                    e.Result = false;
                    return;
                }

                // ギヤポジション
                if (!SynchroCommons.SetProhibitionData(TargetRDUnit, TargetFDUnit, SynchroItemRoad.GearPositionControl))
                {
                    // Gear position data takes the rear-list unit first and the front-list unit
                    // second, the reverse of the order used elsewhere in this method.
                    e.Result = false;
                    return;
                }
            }

            // アプリからのユニットデータ読み込み要求
            UnitDataManager.OnCustomizeCompleted().AcquireUnitData(new List<Unit> { this.TargetFDUnit, this.TargetRDUnit });

            // True is set only after every write that applied has succeeded and the reload request
            // for both units has been made.
            e.Result = true;
        }

        /// <summary>
        /// データロード完了時の処理
        /// ※ コントロールに対する表示の変更はこのスレッド側で行わなければいけません.
        /// </summary>
        private void loadWorker_Completed(object sender, WorkerEventArgs e)
        {
            // 設定可否
            bool setFlg = false;

            // 設定処理結果
            if (e.Result != null && e.Result.GetType() == typeof(bool))
            {
                // A null or non-bool result leaves setFlg false and is handled as a failure.
                setFlg = (bool)e.Result;
            }

            if (!setFlg)
            {
                // 前画面に遷移が要求されfalse(保存できない)場合は、遷移を継続する
                if (this.WizardControl.IsInterruptingTransition)
                {
                    // A failure during an interrupted move shows no error. The paused move
                    // resumes, and the units keep their Processing status because this return
                    // comes before the Failure assignment.
                    this.WizardControl.ResumeTransition();
                    return;
                }

                // ユニット状態を失敗に設定
                this.TargetFDUnit.Status = UnitStatus.Failure;
                this.TargetRDUnit.Status = UnitStatus.Failure;

                // Error panel text is four common messages joined by newlines; only the first is
                // also written to the exception log.
                MessagePanel messageErrorPanel = new MessagePanel();
                messageErrorPanel.IsErrorContent = true;
                messageErrorPanel.ContentTitle = GetLocalText(":Title");
                messageErrorPanel.Message =
                        GetCommonText("ErrorOccurdDuringSetting") + Environment.NewLine
                        + GetCommonText("Check condition of electric wires") + Environment.NewLine
                        + GetCommonText("If some wires are wanting, press 'Complete Setup' and retry connection check") + Environment.NewLine
                        + GetCommonText("Or else, check by diagnosis");

                messageErrorPanel.LeftButtonVisible = false;

                EtubeCommons.Log.ExceptionLog("CST", GetCommonText("ErrorOccurdDuringSetting"));

                // 遷移
                this.WizardControl.Next(messageErrorPanel);
            }
            else
            {
                // メッセージパネルの作成
                MessagePanel messagePanel = new MessagePanel();
                messagePanel.ContentTitle = GetLocalText(":Title");
                messagePanel.Message = GetCommonText("SettingsFinishNormally");
                // The center button gets the localized Finish text along with its English form.
                messagePanel.SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));

                messagePanel.LeftButtonVisible = false;

                // 遷移
                this.WizardControl.Next(messagePanel);
            }
        }

        #endregion

        #region 破棄

        /// <summary>
        /// このインスタンスが使用しているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true。それ以外の場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            // Frees designer components only on explicit disposal, then lets the base class
            // release its own resources.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchromapSetProgressPanel));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.lblMessage.MaximumSize = new System.Drawing.Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // SynchromapSetProgressPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progressBar1);
            resources.ApplyResources(this, "$this");
            this.Name = "SynchromapSetProgressPanel";
            this.Load += new System.EventHandler(this.DoLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
