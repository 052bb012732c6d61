using System;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// ユニットから設定を読み込んでから進む画面の共通部分。読み込み中の画面移動は読み込みを止めてから再開し、
    /// 読み込めなかったときはエラーの画面へ進む。
    /// </summary>
    public abstract class SettingLoadPanel : WizardContentPanel
    {
        private Worker loadWorker = null;

        /// <summary>
        /// 読み込みが止められているか
        /// </summary>
        protected bool IsWorkCanceling
        {
            get { return this.loadWorker.IsWorkCanceling; }
        }

        /// <summary>
        /// ワーカーで読み込みを始める。
        /// </summary>
        protected void StartLoading()
        {
            this.loadWorker = new Worker(this, (sender, e) => e.Result = LoadSettings());
            this.loadWorker.Completed += this.loadWorker_Completed;
            this.loadWorker.Start();
        }

        /// <summary>
        /// ワーカーで読み込む。すべて読めたらtrue。
        /// </summary>
        protected abstract bool LoadSettings();

        /// <summary>
        /// 読み込めたときの処理
        /// </summary>
        protected abstract void OnLoaded();

        /// <summary>
        /// 読み込めなかったときの、エラーの画面へ進む前の処理
        /// </summary>
        protected virtual void OnLoadFailed()
        {
        }

        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            if (this.loadWorker != null && this.loadWorker.IsWorking)
            {
                this.loadWorker.ShutDownAsync();
                return false;
            }
            return true;
        }

        private void loadWorker_Completed(object sender, WorkerEventArgs e)
        {
            bool isSuccess = e.Result != null && e.Result.GetType() == typeof(bool) && (bool)e.Result;
            if (isSuccess)
            {
                OnLoaded();
                return;
            }
            if (this.WizardControl.IsInterruptingTransition)
            {
                this.WizardControl.ResumeTransition();
                return;
            }
            OnLoadFailed();
            var mp = new MessagePanel();
            mp.IsErrorContent = true;
            mp.ContentTitle = GetLocalText(":Title");
            mp.Message = GetCommonText("Failure_SettingRetrieve") + Environment.NewLine
                + GetCommonText("Check condition of electric wires") + Environment.NewLine
                + GetCommonText("If some wires are wanting, press 'Complete Setup' and retry connection check") + Environment.NewLine
                + GetCommonText("Or else, check by diagnosis");
            mp.LeftButtonVisible = false;
            mp.RightButtonVisible = false;
            this.WizardControl.Next(mp);
        }
    }
}
