/*
 * Runs a caller-supplied DoWork handler on a new background thread and reports back through
 * Completed and ProgressChanged, which are marshalled onto the thread that owns invokeReceiver
 * when one is given. Start creates the thread with the creator's captured cultures. Work runs
 * DoWork, turns abort and interrupt exceptions into WorkerEventArgs.Aborted, and then raises
 * Completed with the same event args. Stopping has three levels: Cancel only raises
 * IsWorkCanceling for DoWork to poll, ShutDown also interrupts the thread, and Kill aborts it. The
 * volatile flags are the state shared between the caller's thread and the worker thread, and
 * WaitStopping waits on them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// バックグラウンド処理を行う機能を提供します。
    /// </summary>
    public class Worker : IDisposable
    {
        /// <summary>
        /// バックグラウンド スレッドを取得または設定します。
        /// </summary>
        private Thread workerThread = null;

        /// <summary>
        /// バックグラウンド スレッドのスケジューリング プライオリティ レベルを取得または設定します。スケジューリングプライオリティレベルは、
        /// スレッドの実行をスケジュール設定する場合にオペレーティングシステムで考慮される要因の 1 つです。 
        /// </summary>
        private ThreadPriority workerPriority = ThreadPriority.Normal;

        /// <summary>
        /// バックグラウンド スレッドの実行に使用するカルチャ情報を取得または設定します。
        /// </summary>
        private CultureInfo workerCulture = null;

        /// <summary>
        /// バックグラウンド スレッドの実行に使用する UI カルチャ情報を取得または設定します。
        /// </summary>
        private CultureInfo workerUICulture = null;

        /// <summary>
        /// 完了通知イベント の処理を可能とするかどうかを取得または設定する値。
        /// </summary>
        private volatile bool workerSupportsCompleted = false;

        /// <summary>
        /// バックグラウンド処理のキャンセルを要求しているかどうかを取得する値。
        /// </summary>
        private volatile bool isWorkCanceling = false;

        /// <summary>
        /// バックグラウンド処理を停止しているかどうかを取得する値。
        /// </summary>
        private volatile bool isWorkStopped = false;

        /// <summary>
        /// 完了通知イベント を発生したかどうかを取得する値。
        /// </summary>
        private volatile bool isCompleted = false;

        /// <summary>
        /// バックグラウンド処理を破棄したかどうかを取得する値。
        /// </summary>
        private volatile bool isDisposed = false;

        /// <summary>
        /// 排他制御の lock 用オブジェクトを取得する値。
        /// </summary>
        private readonly object syncObject = new object();

        /// <summary>
        /// Invokeメソッドを呼び出したいコントロール（invokeメソッドを持つクラスのインスタンスの場合は何でもよい）
        /// </summary>
        private readonly Control invokeReceiver;

        /// <summary>
        /// バックグラウンド処理の本体です。
        /// </summary>
        public event WorkerEventHandler DoWork;

        /// <summary>
        /// 完了通知イベントのデリゲートです。
        /// </summary>
        public event WorkerEventHandler Completed;  // WorkerSupportsCompleted が true であることを前提にしています。

        /// <summary>
        /// 進捗状況通知イベントのデリゲートです。
        /// </summary>
        public event WorkerProgressEventHandler ProgressChanged;

        /// <summary>
        /// BackgroundWorkerクラスのインスタンスを生成します。
        /// </summary>
        /// <param name="doWorkHandler">バックグラウンド処理です。</param>
        public Worker(Control invokeReceiver, WorkerEventHandler doWorkHandler)
        {
            // With a null receiver, Work raises Completed directly on the worker thread.
            this.invokeReceiver = invokeReceiver;

            this.Initialize();

            // The handler is added after the empty delegate set in Initialize, so both run, the
            // empty one first.
            this.DoWork += doWorkHandler;
        }

        /// <summary>
        /// プロパティの設定、イベントハンドラの初期化処理を行います。
        /// </summary>
        private void Initialize()
        {
            // Completed is raised by default. Clearing WorkerSupportsCompleted before the work
            // ends skips it.
            this.workerSupportsCompleted = true;

            this.isWorkCanceling = false;

            // A new Worker starts stopped, so IsWorking is false until Start is called.
            this.isWorkStopped = true;

            if (System.Threading.Thread.CurrentThread.CurrentCulture != null)
            {
                // The constructing thread's cultures are captured here and applied to each worker
                // thread in Start, so the worker formats values the same way as its creator.
                this.workerCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            }

            if (System.Threading.Thread.CurrentThread.CurrentUICulture != null)
            {
                this.workerUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            }

            // どれか 1 つでも null だと実行時エラーを回避するため (デザイナでイベントハンドラを追加している場合はいらないけど)
            // デゲードに空のメソッドを設定しておく。
            this.DoWork += delegate { };
            this.Completed += delegate { };
            this.ProgressChanged += delegate { };
        }

        /// <summary>
        /// 完了通知イベント の処理を可能とするかどうかを取得または設定する値。
        /// trueならば 完了通知イベント を実行する。
        /// </summary>
        public bool WorkerSupportsCompleted
        {
            get
            {
                lock (this.syncObject)
                {
                    // Work reads the flag through this property just before it would raise
                    // Completed.
                    return this.workerSupportsCompleted;
                }
            }
            set
            {
                lock (this.syncObject)
                {
                    this.workerSupportsCompleted = value;
                }
            }
        }
            

        /// <summary>
        /// バックグラウンド処理のキャンセルを要求しているかどうかを取得する値。
        /// </summary>
        public bool IsWorkCanceling
        {
            get { return this.isWorkCanceling; }
        }

        /// <summary>
        /// バックグラウンド処理の実行中かどうかを取得する値。
        /// </summary>
        public bool IsWorking
        {
            get { return !this.isWorkStopped; }
        }

        /// <summary>
        /// 完了通知イベント を発生したかどうかを取得する値。
        /// </summary>
        public bool IsCompleted
        {
            get { return this.isCompleted; }
        }

        /// <summary>
        /// バックグラウンド処理を破棄したかどうかを取得する値。
        /// </summary>
        public bool IsDisposed
        {
            get { return this.isDisposed; }
        }

        /// <summary>
        /// バックグラウンド処理を開始します。
        /// </summary>
        public void Start()
        {
            // Argument is null in DoWork.
            this.Start(null);
        }

        /// <summary>
        /// バックグラウンド処理を開始します。
        /// </summary>
        /// <param name="arg">DoWork で利用する引数。</param>
        /// <exception cref="System.InvalidOperationException">バックグラウンド処理が既に実行中の場合。</exception>
        public void Start(object arg)
        {
            // A run counts as finished once Work sets isWorkStopped. That happens before Completed
            // is raised, so a Completed handler may call Start again.
            if (!this.isWorkStopped)
            {
                throw new InvalidOperationException("Background thread is already running.");
            }

            // The flags are reset before the thread exists, so IsWorking is already true when
            // Start returns.
            this.isWorkStopped = false;
            this.isCompleted = false;
            this.isWorkCanceling = false;

            // Each run gets a fresh thread. Work's finally block compares against workerThread to
            // tell whether a newer run has replaced it.
            this.workerThread = new Thread(Work);
            // A background thread does not keep the process alive once the foreground threads have
            // ended.
            this.workerThread.IsBackground = true;
            this.workerThread.Priority = this.workerPriority;
            if (this.workerCulture != null)
            {
                this.workerThread.CurrentCulture = this.workerCulture;
            }
            if (this.workerUICulture != null)
            {
                this.workerThread.CurrentUICulture = this.workerUICulture;
            }
            this.workerThread.Start(arg);
        }

        /// <summary>
        /// バックグラウンド処理です。
        /// </summary>
        /// <remarks>スレッド起動時に呼び出されるメソッドです。</remarks>
        /// <param name="arg"></param>
        private void Work(object arg)
        {
            try
            {
                // DoWork and Completed share this one instance, so a Result or Canceled value set
                // in DoWork reaches the Completed handler.
                var e = new WorkerEventArgs(arg);
                try
                {
                    DoWork(this, e);
                }
                catch (ThreadAbortException)  // リソースの解放
                { 
                    e.Aborted = true; 
                    // ResetAbort cancels the abort raised by Kill, so the thread goes on to raise
                    // Completed with Aborted set.
                    Thread.ResetAbort();
                }
                catch (ThreadInterruptedException)  // アプリケーションの終了。
                { 
                    // Raised when ShutDown interrupts the thread while DoWork is blocked in Sleep,
                    // Wait or Join.
                    e.Aborted = true; 
                }
                catch (TargetInvocationException ex)
                {
                    // An interrupt wrapped by reflection-based invocation also counts as an abort.
                    // Any other wrapped exception propagates out of Work without Completed, and
                    // the finally block still resets the flags.
                    if (ex.InnerException is ThreadInterruptedException)
                    {
                        e.Aborted = true;
                    }
                    else
                    {
                        throw;
                    }
                }

                try
                {
                    // The worker is marked stopped before Completed runs, so a Completed handler
                    // sees IsWorking as false.
                    this.isWorkStopped = true;
                    if (WorkerSupportsCompleted)
                    {
                        if (invokeReceiver != null)
                        {
                            // Invoke blocks the worker until the UI thread has run Completed, so
                            // WaitStopping pumps messages on the UI thread instead of a Join.
                            invokeReceiver.Invoke(new Action(() => Completed(this, e)));
                        }
                        else
                        {
                            Completed(this, e);
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    // ここでは何もしない
                    Thread.ResetAbort();
                }
                catch (ThreadInterruptedException)
                {
                    ;
                }
                catch (InvalidOperationException)
                {
                    // Control.Invoke throws InvalidOperationException when the receiver has no
                    // window handle, and in that case only the Completed notification is lost.
                    ;
                }
                catch (TargetInvocationException ex)
                {
                    if (ex.InnerException is ThreadInterruptedException)
                    {
                        e.Aborted = true;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            finally
            {
                // Only the current run's thread resets the flags. This keeps an old thread that
                // finishes after a Completed handler started a new run from marking the new run
                // stopped.
                if (this.workerThread == Thread.CurrentThread)
                {
                    this.isWorkCanceling = false;
                    this.isWorkStopped = true;
                    // isCompleted is set even when Completed was skipped or failed.
                    this.isCompleted = true;
                }
            }
        }

        /// <summary>
        ///  進捗状況を報告します。
        /// </summary>
        /// <param name="state">進捗状況を表す状態です。</param>
        public void ReportProgress(object state)
        {
            // A report made after the receiver is disposed is silently dropped.
            try
            {
                // From another thread, Invoke runs the handler synchronously on the receiver's
                // thread, so ReportProgress blocks until ProgressChanged has finished. On the
                // receiver's thread the handler is called directly.
                if (invokeReceiver.InvokeRequired)
                {
                    // 引数のないデリゲートを作成
                    // Actionは引数がなくて戻り値は何もないデリゲートのことです。
                    invokeReceiver.Invoke(new Action(() => ProgressChanged(this, new WorkerProgressEventArgs(state))));
                }
                else
                {
                    ProgressChanged(this, new WorkerProgressEventArgs(state));
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// バックグラウンド処理のキャンセルを同期的にを要請します。
        /// </summary>
        /// <remarks>バックグラウンド処理を停止するまで処理を戻さない。</remarks>
        public void Cancel()
        {
            // This blocks and pumps messages until the worker stops, which happens only when
            // DoWork checks IsWorkCanceling and returns.
            this.Cancel(true, true);
        }

        /// <summary>
        /// バックグラウンドのキャンセルを非同期的に要求します。
        /// </summary>
        public void CancelAsync()
        {
            // Only sets the flag and returns at once.
            this.Cancel(false, false);
        }

        /// <summary>
        /// バックグラウンドのキャンセルを要求します。
        /// </summary>
        /// <param name="waitStopping">バックグラウンド処理が終了するまで待つかどうか。</param>
        /// <param name="handleFormEvent">フォームイベントを必要に応じて処理するかどうか。</param>
        private void Cancel(bool waitStopping, bool handleFormEvent)
        {
            // A stopped worker ignores the request. Start clears the flag in any case.
            if (this.IsWorking)
            {
                this.isWorkCanceling = true;
                if (waitStopping)
                {
                    this.WaitStopping(handleFormEvent);
                }
            }
        }

        public void ShutDown()
        {
            this.ShutDown(true, true);
        }

        public void ShutDownAsync()
        {
            this.ShutDown(false, false);
        }

        public void ShutDown(bool waitStopping, bool handleFormEvent)
        {
            // Besides setting the cancel flag, this interrupts the thread. A DoWork blocked in
            // Sleep, Wait or Join gets ThreadInterruptedException, which Work records as Aborted;
            // if DoWork is not blocked, the interrupt fires at its next blocking call.
            if (this.IsWorking)
            {
                // Cancel
                this.CancelAsync();

                // Notify
                this.workerThread.Interrupt();

                if (waitStopping)
                {
                    this.WaitStopping(handleFormEvent);
                }
            }
        }

        /// <summary>
        /// バックグラウンド処理を強制的に終了（スレッドアボート）します。
        /// </summary>
        public void Kill()
        {
            if (this.IsWorking)
            {
                // Thread.Abort raises ThreadAbortException inside DoWork. Work resets it, marks
                // the run Aborted and still raises Completed.
                workerThread.Abort();
            }
        }

        /// <summary>
        /// バックグラウンドが停止するまで待ちます。
        /// </summary>
        /// <param name="handleFormEvent">フォームイベントを必要に応じて処理するかどうか。</param>
        public void WaitStopping(bool handleFormEvent)
        {
            // On the receiver's own thread a plain Join would block Completed's Invoke, so the
            // messages are pumped there whatever handleFormEvent says.
            if (handleFormEvent || (invokeReceiver != null && !invokeReceiver.InvokeRequired))
            {
                // This loop spins until Work sets isWorkStopped, which happens just before
                // Completed is raised.
                while (this.IsWorking)
                {
                    Application.DoEvents(); // バックグラウンド処理の終了を待つ間、アプリケーションのイベント (ウィンドウのアクティブ化、ボタンのクリックなど) を処理します。
                }
            }
            else
            {
                // A worker that was never started has no thread to join, so the call returns at
                // once.
                if (this.workerThread != null)
                {
                    // Join without pumping messages, off the receiver's thread only.
                    this.workerThread.Join();
                }
            }
        }

        /// <summary>
        /// 破棄します。
        /// </summary>
        public void Dispose()
        {
            // 参照をはずすことによってガベージコレクションの対象にしたりして、GCの負荷を減らします。
            // 完了通知イベント にメソッドを設定すると BackgroundWorker クラスのメソッドが GC のルートの参照先となって GC の対象外となるので注意すること。
            this.DoWork = delegate { };
            // Each event is replaced with an empty delegate, never null, so a run still in
            // progress can raise it safely. The thread itself keeps running.
            this.ProgressChanged = delegate { };
            this.Completed = delegate { };

            // 破棄した状態にする
            this.isDisposed = true;
        }
    }


    /// <summary>
    /// Worker のイベントデータを提供します。
    /// </summary>
    public class WorkerEventArgs : EventArgs
    {
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public WorkerEventArgs() { }

        /// <summary>
        /// work イベントを処理するクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="argument">作業イベントで使用される引数</param>
        public WorkerEventArgs(object argument)
        {
            // Argument is fixed at construction, while Result, Canceled and Aborted are written
            // during the run.
            this.argument = argument;
        }

        private object argument = null; 
        /// <summary>
        /// 実行時にイベントハンドラが使用する引数を取得します。 
        /// </summary>
        public object Argument
        {
            get { return argument; }
        }

        private object result;
        /// <summary>
        /// イベントハンドラの実行結果を取得または設定します。
        /// </summary>
        public object Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// Worker itself never writes Canceled; a DoWork handler that honours IsWorkCanceling can
        /// set it for Completed to read.
        /// </summary>
        private bool canceled;
        /// <summary>
        ///  実行中に作業がキャンセルされたかを示す値を取得または設定します。
        /// </summary>
        public bool Canceled
        {
            get { return canceled; }
            set { canceled = value; }
        }

        /// <summary>
        /// Work sets this when the thread was aborted or interrupted.
        /// </summary>
        private bool aborted;
        /// <summary>
        /// 作業が中断されたかどうかを示す値を取得または設定します。
        /// </summary>
        public bool Aborted
        {
            get { return aborted; }
            set { aborted = value; }
        }
    }

    public class WorkerProgressEventArgs : EventArgs
    {
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public WorkerProgressEventArgs() { }

        /// <summary>
        /// ProgressChanged イベントを処理するクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="state">非同期タスクの状態を表すオブジェクト。</param>
        public WorkerProgressEventArgs(object state)
        {
            // Each ReportProgress call wraps its state in a new instance.
            this.state = state;
        }

        private object state = null; 
        /// <summary>
        /// 非同期操作のユーザー状態を一意に識別するオブジェクトを取得します。
        /// </summary>
        public object State
        {
            get { return state; }
        }
    }
}
