/*
 * Shows the program's log entries in four tabbed grids and writes them to a plain log file and to
 * encrypted log files. Log events reach OnLogged once StartLogReceive subscribes it. OnLogged
 * formats each entry and, according to its kind, puts it in a view cache, in the file caches or in
 * a firmware-update list, each guarded by its own lock. The update worker drains the view cache
 * every updateInterval milliseconds, trims the combined list to MAX_LOGVIEWLINE and calls
 * UpdateGrid on the UI thread, while the write worker drains the file caches into the writers.
 * Clean must stop receiving and both workers before its final flush and before the writers are
 * disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Globalization;
using System.Drawing;
using System.Text.RegularExpressions;
using Torvofen.EtubeCommons;
using Torvofen.EtubeCommons.Environments;
using Commons;
using System.Reflection;

namespace Torvofen.EtubeProject
{

    public class LogControl : UserControl
    {

        /// <summary>
        /// MakeLogString picks one of these layouts by which of date-time and target are null; when
        /// both are null the message is used as it stands.
        /// </summary>
        private const string LOG_FORMAT_FULL = "{0} {1} : {2}";
        private const string LOG_FORMAT_NO_TARGET = "{0} {1}";
        private const string LOG_FORMAT_NO_DATETIME = "{0} : {1}";

        /// <summary>
        /// GetCurrentDateTimeFormat maps the application's neutral culture names to these specific
        /// culture names to get a full DateTimeFormatInfo.
        /// </summary>
        private const string CULTURE_ENGLISH_NAME = "en-BG";
        private const string CULTURE_FRENCH_NAME = "fr-FR";
        private const string CULTURE_GERMAN_NAME = "de-DE";
        private const string CULTURE_ITALIAN_NAME = "it-IT";
        private const string CULTURE_SPANISH_NAME = "es-ES";
        private const string CULTURE_JAPANESE_NAME = "ja-JP";

        //WMI
        private const string ADRESS_DISC = "Win32_LogicalDisk=\"{0}\"";
        private const string DISC_FREE_SIZE = "FreeSpace";

        private const int MAX_REMOVE_ROWS_AT_ONCE = 10;

        /// <summary>
        /// Designer-created controls; the tab order All, Operation, Communication, System is the
        /// order they are added in InitializeComponent.
        /// </summary>
        private TabControl tabLog;
        private TabPage tabPageAll;
        private DataGridView dgwAll;
        private TabPage tabPageOperation;
        private DataGridView dgwOperation;
        private TabPage tabPageCom;
        private DataGridView dgwCommunication;
        private TabPage tabPageSystem;
        private DataGridView dgwSystem;

        /// <summary>
        /// ログの更新間隔(ミリ秒)を取得、設定します。
        /// </summary>
        [DefaultValue(100)]
        public int UpdateIntervalMilliseconds
        {
            // Read by both worker loops on every pass, so a new value takes effect at their next
            // sleep.
            get
            {
                return this.updateInterval;
            }
            // Zero and negative values are ignored and the previous interval stays;
            // InitializeLogView sets the starting value of 100.
            set
            {
                if (0 < value)
                {
                    this.updateInterval = value;
                }
            }
        }

        /// <summary>
        /// One formatted log line; the grids bind to it through the Text property, which is the
        /// DataPropertyName of the single column built in InitializeDataGridView.
        /// </summary>
        private class LogItem
        {
            public Torvofen.EtubeData.Constants.LogKind kind;
            public string logString;

            /// <summary>
            /// ファームウェア暗号化ログで送信するとき、エラーの場合のみ、このプロパティに値が入る
            /// </summary>
            public string exceptionKind;

            /// <summary>
            /// Fields are filled by the PushLogToCache methods right after construction.
            /// </summary>
            public LogItem()
            {
            }

            public string Text
            {
                get
                {
                    return this.logString;
                }
            }
        }

        /// <summary>
        /// Per-kind state: the list bound to that kind's grid, the grid and its style, and the add
        /// and remove counts for the current batch.
        /// </summary>
        private class LogListAndData
        {
            public BindingList<LogItem> LogList = new BindingList<LogItem>();
            /// <summary>
            /// The counts are written on the update worker thread and read on the UI thread inside
            /// UpdateGrid, which runs through Invoke.
            /// </summary>
            public volatile int RemoveCount = 0;
            public volatile int AddCount = 0;
            public DataGridView Grid = null;
            public DataGridViewCellStyle CellStyle = null;

            public LogListAndData()
            {
                // With change events off, items added on the worker thread don't notify the bound
                // grid; UpdateGrid calls CurrencyManager.Refresh to show them.
                this.LogList.RaiseListChangedEvents = false;
            }

            public bool IsChanged
            {
                get
                {
                    // True when the last batch added or removed at least one row of this kind,
                    // which is how UpdateGrid skips grids that did not change.
                    return (0 < this.AddCount) || (0 < this.RemoveCount);
                }
            }
        }

        /// <summary>
        /// Entries waiting for the update worker, guarded by wkLock; PushLogToCache caps it at
        /// MAX_LOGVIEWLINE by dropping the oldest entry.
        /// </summary>
        List<LogItem> logCacleList = new List<LogItem>();

        /// <summary>
        /// カレント画面に表示されている全ログを取得、設定します。
        /// </summary>
        BindingList<LogItem> allLogAry = new BindingList<LogItem>();

        // ログの種類毎のログ、データーバンディング、グリッドビュー、グリッドセルスタイルをもつDictionary
        IDictionary<Torvofen.EtubeData.Constants.LogKind, LogListAndData> logListAndDataMap
            = new Dictionary<Torvofen.EtubeData.Constants.LogKind, LogListAndData>();

        //全ログをファイルへ書き込むための一時的な保存領域　W
        List<LogItem> allLogAry_File = new List<LogItem>();

        //暗号化した全ログをファイルへ書き込むための一時的な保存領域　E
        List<LogItem> allEncryptedLogAry_File = new List<LogItem>();

        //ファームウェア書換えに備えて、暗号化したログだけをファイルへ書き込むための一時的な保存領域　FW
        List<LogItem> allEncryptedLogAry_FwFile = new List<LogItem>();

        /// <summary>
        /// updateWorker feeds the grids and starts in the Load event; logWriteWorker feeds the
        /// files and starts in the constructor.
        /// </summary>
        Worker updateWorker = null;
        Worker logWriteWorker = null;
        /// <summary>
        /// Cleared by StopLogReceive so an OnLogged call already in flight stores nothing after the
        /// handlers are removed.
        /// </summary>
        bool isLogRecieving = false;
        int updateInterval = 0;

        SaveFileDialog saveFileDialog = null;

        /// <summary>
        /// プログラム起動中のカルチャ情報
        /// </summary>
        DateTimeFormatInfo dateTimeFormat = null;

        /// <summary>
        /// 日時の表示フォーマット
        /// </summary>
        string dateTimePattern = null;

        /// <summary>
        /// ログ本体のライター
        /// </summary>
        LogFileWriter tempLogFileWriter = null;

        /// <summary>
        /// 暗号化したログ本体のライター
        /// </summary>
        EncryptedLogFileWriter tempEncryptedLogFileWriter = null;

        /// <summary>
        /// サーバーへ送信しようとしているファイルのライター
        /// </summary>
        EncryptedLogFileWriter sendingEncryptedLogFileWriter = null;

        /// <summary>
        /// wkLock guards logCacleList, wkLock_File guards the plain and encrypted file caches, and
        /// wkLock_FwFile guards additions to the firmware-update list.
        /// </summary>
        object wkLock = new Object();
        object wkLock_File = new Object();
        object wkLock_FwFile = new Object();

        /// <summary>
        /// Times of the last attempt to open each writer; MinValue lets the first attempt run at
        /// once, and later attempts are spaced at least five seconds apart.
        /// </summary>
        DateTime lastFileCheckTime = DateTime.MinValue;
        DateTime lastEncryptedFileCheckTime = DateTime.MinValue;

        /// <summary>
        /// Grids that raised Scroll since the last idle pass; only used when the Windows XP repair
        /// handler is hooked.
        /// </summary>
        IDictionary<DataGridView, bool> scrolledFlags = new Dictionary<DataGridView, bool>();

        private IContainer components = null;

        /// <summary>
        /// The order of steps matters: the grids must exist before InitializeLogView, and the
        /// date-time pattern it builds must be set before StartLogReceive lets OnLogged format
        /// entries.
        /// </summary>
        public LogControl()
        {
            this.InitializeComponent();
            // Called before the write worker starts, since the writers read LogManager's paths
            // when they are first opened.
            LogManager.UpdateLogFilePath();

            this.InitializeLogView();

            // ログ保存用ダイアログを初期化
            saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = TextTableManager.GetText("Commons", "FileDiv_TXT") + "|*.txt";
            saveFileDialog.Title = TextTableManager.GetText("Torvofen.EtubeProject.MainForm", "OpeLogSaveMessageTitle");

            // ダイアログの最初のディレクトリを現在のディレクトリに
            saveFileDialog.RestoreDirectory = true;

            this.StartLogReceive();

            if (logWriteWorker == null)
            {
                logWriteWorker = new Worker(this, logWriteWorker_DoWork);
                logWriteWorker.Start();
            }

            // Windows XP Serivice Packs 3のみ、LogControlを7.5インチ画面に表示した状態でスクロールバーの再描画の不具合が発生する環境であることがわかっています。
            // 本質的な対策が見つかりませんので、このOSの場合のみ、スクロールバー位置を即時に修復することにより、
            // 外見上は再描画の不具合が起きないように見えるようにしています。
            if (IsWindowsXP())
            {
                // Application.Idle is a static event, so this handler stays attached until Clean
                // removes it.
                Application.Idle += new EventHandler(Application_Idle_ForRepairGridScrollBar);
            }
        }

        ~LogControl()
        {
            if (tempLogFileWriter != null)
            {
                tempLogFileWriter.Dispose();
            }
        }

        /// <summary>
        /// ロードイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LogControl_Load(object sender, EventArgs e)
        {
            // Tab captions are looked up by this class's full name and each page's Name.
            string className = this.GetType().FullName;

            tabPageAll.Text = TextTableManager.GetText(className, tabPageAll.Name);
            tabPageOperation.Text = TextTableManager.GetText(className, tabPageOperation.Name);
            tabPageCom.Text = TextTableManager.GetText(className, tabPageCom.Name);
            tabPageSystem.Text = TextTableManager.GetText(className, tabPageSystem.Name);

            this.SetStyle(
                ControlStyles.DoubleBuffer |
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint, true);

            EtubeCommon.SetDefaultFont(this.dgwAll);
            EtubeCommon.SetDefaultFont(this.dgwOperation);
            EtubeCommon.SetDefaultFont(this.dgwCommunication);
            EtubeCommon.SetDefaultFont(this.dgwSystem);

            // The grid update loop starts only after the control is loaded, while the file writer
            // loop already runs from the constructor.
            StartLogReload();
        }

        #region Methods for LogForm
        /// <summary>
        /// ログのタブページを切り替えます。
        /// </summary>
        /// <param name="logkind">切り替えるタブページに対応するログの種類</param>
        public void SelectionTabPage(EtubeData.Constants.LogKind logkind)
        {
            // The LogKind value is used directly as the tab index, so it must match the page order
            // All=0, Operation=1, Communication=2, System=3.
            tabLog.SelectedIndex = (int)logkind;
        }

        /// <summary>
        /// ログを保存します。
        /// </summary>
        public void SaveLog()
        {
            // Copies the current plain log file to a file the user picks; entries still waiting in
            // the file cache are written by the next flush and so are not in the copy.
            try
            {
                // ファイル名に、日付をいれておく。
                saveFileDialog.FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";

                // ダイアログの最初のディレクトリを前回のディレクトリに
                saveFileDialog.InitialDirectory = UserEnvironment.CurrentUser.PreviousWorkingDirectory;

                if (saveFileDialog.ShowDialog(ApplicationCommons.GetDialogParent()) == DialogResult.OK)
                {
                    Log.OperationLog(String.Format("Select destination file for the operation log: \"{0}\"", saveFileDialog.FileName));

                    string recentWorkingDirectory = Path.GetDirectoryName(saveFileDialog.FileName);
                    // The user's last folder is saved only when it changed, to avoid rewriting the
                    // environment file on every save.
                    if (recentWorkingDirectory != UserEnvironment.CurrentUser.PreviousWorkingDirectory)
                    {
                        UserEnvironment.CurrentUser.PreviousWorkingDirectory = recentWorkingDirectory;
                        UserEnvironment.SaveFile();
                    }

                    // ログファイルが存在しなければ、空ファイルを開いておく
                    if (!File.Exists(LogManager.LogFilePath))
                    {
                        // With no log file yet, an empty file is created at the destination so the
                        // save still produces a file.
                        FileStream fs = File.Create(saveFileDialog.FileName);
                        fs.Close();
                    }
                    else
                    {
                        File.Copy(LogManager.LogFilePath, saveFileDialog.FileName, true);
                    }

                    MessageDialog.ShowInformation(TextTableManager.GetText("Torvofen.EtubeProject.MainForm", "LogSaveCompleteMessage"));
                }
            }
            catch (Exception e)
            {
                // The innermost exception is examined; a ThreadInterruptedException rethrows the
                // original exception so thread interruption is not turned into a save error.
                while (e.InnerException != null)
                {
                    e = e.InnerException;
                }

                if (e is ThreadInterruptedException)
                {
                    throw;
                }

                Log.ExceptionLog(e);
                // Every other failure is logged and replaced by an IOException with a fixed
                // message, so callers see one exception type.
                throw new IOException("failed to save operation log.");
            }
        }
        #endregion // #region Methods for LogForm

        /// <summary>
        /// Moves the held firmware-update entries into the encrypted file cache, from which the
        /// next flush writes them to both the encrypted temp writer and the sending writer.
        /// </summary>
        private void FwupdateFailed()
        {
            lock (wkLock_File)
            {
                //待機中のファームウェア用ログを全てファイルへ書き出し（エラーなので送信しない）
                this.allEncryptedLogAry_File.AddRange(this.allEncryptedLogAry_FwFile);
            }
        }

        /// <summary>
        /// On success the held firmware-update entries are discarded by the new list; on failure
        /// they are first copied into the encrypted file cache.
        /// </summary>
        public void FwupdateEnd(bool isFailed)
        {
            if (isFailed)
            {
                this.FwupdateFailed();
            }
            this.allEncryptedLogAry_FwFile = new List<LogItem>();
        }

        #region Methods for MainForm

        /// <summary>
        /// クリーンします
        /// </summary>
        public void Clean(bool deleteTempLogFile)
        {
            // Receiving stops first so no entries arrive after the final flush, and both workers
            // stop before it so that flush doesn't run alongside theirs.
            this.StopLogReceive();
            this.StopLogReload();

            // Writes whatever is still cached while the writers are still open; they are disposed
            // below.
            this.FlushLogDataToFile();

            // Windows XP Serivice Packs 3のみ、LogControlを7.5インチ画面に表示した状態でスクロールバーの再描画の不具合が発生する環境であることがわかっています。
            // 本質的な対策が見つかりませんので、このOSの場合のみ、スクロールバー位置を即時に修復することにより、
            // 外見上は再描画の不具合が起きないように見えるようにしています。
            if (IsWindowsXP())
            {
                Application.Idle -= new EventHandler(Application_Idle_ForRepairGridScrollBar);
            }

            if (this.saveFileDialog != null)
            {
                this.saveFileDialog.Dispose();
                this.saveFileDialog = null;
            }

            if (this.tempEncryptedLogFileWriter != null)
            {
                this.tempEncryptedLogFileWriter.Dispose();
                this.tempEncryptedLogFileWriter = null;
            }

            // The sending file in progress is closed and deleted in every case, while the plain
            // temp file is deleted only when the caller asks.
            if (this.sendingEncryptedLogFileWriter != null)
            {
                string sendingFilePath = this.sendingEncryptedLogFileWriter.FilePath;
                this.sendingEncryptedLogFileWriter.Dispose();
                this.sendingEncryptedLogFileWriter = null;

                //送信作業途中の暗号化ログファイルを削除
                try
                {
                    File.Delete(sendingFilePath);
                }
                catch (Exception e)
                {
                    // Delete failures are ignored except thread interruption, which is rethrown as
                    // the original exception.
                    while (e.InnerException != null)
                    {
                        e = e.InnerException;
                    }

                    if (e is ThreadInterruptedException)
                    {
                        throw;
                    }
                }
            }

            if (this.tempLogFileWriter != null)
            {
                string tempFilePath = this.tempLogFileWriter.FilePath;
                this.tempLogFileWriter.Dispose();
                this.tempLogFileWriter = null;

                // 一時保存用のログファイルを削除
                if (deleteTempLogFile)
                {
                    try
                    {
                        File.Delete(tempFilePath);
                    }
                    catch (Exception e)
                    {
                        while (e.InnerException != null)
                        {
                            e = e.InnerException;
                        }

                        if (e is ThreadInterruptedException)
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calling this twice adds the handlers twice, so each entry would be stored twice.
        /// </summary>
        public void StartLogReceive()
        {
            this.isLogRecieving = true;
            Log.ApplicationLogged += new EventHandler<LogEventArgs>(OnLogged);
            Log.WarningLogged += new EventHandler<LogEventArgs>(OnLogged);
            Log.OperationLogged += new EventHandler<LogEventArgs>(OnLogged);
            Log.CommunicationLogged += new EventHandler<LogEventArgs>(OnLogged);
            Log.ExceptionLogged += new EventHandler<LogEventArgs>(OnLogged);
        }

        public void StopLogReceive()
        {
            this.isLogRecieving = false;
            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            Log.ApplicationLogged -= new EventHandler<LogEventArgs>(OnLogged);
            Log.WarningLogged -= new EventHandler<LogEventArgs>(OnLogged);
            Log.OperationLogged -= new EventHandler<LogEventArgs>(OnLogged);
            Log.CommunicationLogged -= new EventHandler<LogEventArgs>(OnLogged);
            Log.ExceptionLogged -= new EventHandler<LogEventArgs>(OnLogged);
        }

        /// <summary>
        /// The null check keeps a second call from starting a second update loop.
        /// </summary>
        public void StartLogReload()
        {
            if (updateWorker == null)
            {
                updateWorker = new Worker(this, updateWorker_DoWork);
                updateWorker.Start();
            }
        }

        /// <summary>
        /// Stops both loops, not only the grid update loop, so no file flush runs after this
        /// returns unless another call flushes.
        /// </summary>
        public void StopLogReload()
        {
            if (updateWorker != null)
            {
                updateWorker.CancelAsync();
                updateWorker.ShutDown();
                updateWorker = null;
            }

            if (logWriteWorker != null)
            {
                logWriteWorker.CancelAsync();
                logWriteWorker.ShutDown();
                logWriteWorker = null;
            }
        }

        #endregion // #region Methods for MainForm
        /// <summary>
        /// Application and Warning kinds have no map entry; updateWorker_DoWork skips them so the
        /// map lookups there don't throw.
        /// </summary>
        private void InitializeLogView()
        {
            // The Operation, Communication and Exception kinds get a kind list and grid below (the
            // exception entries' grid is the System grid); kind lookups elsewhere depend on these
            // three keys.
            this.SetGridStyle();

            // Like the per-kind lists, the combined list raises no change events; UpdateGrid
            // refreshes the grid explicitly.
            this.allLogAry.RaiseListChangedEvents = false;

            this.logListAndDataMap[EtubeData.Constants.LogKind.Operation] = new LogListAndData()
            {
                Grid = this.dgwOperation,
                CellStyle = this.dgwOperation.DefaultCellStyle
            };

            this.logListAndDataMap[EtubeData.Constants.LogKind.Communication] = new LogListAndData()
            {
                Grid = this.dgwCommunication,
                CellStyle = this.dgwCommunication.DefaultCellStyle
            };

            // Exception entries use the System grid and its default style, which
            // dgwSystem_CellFormatting and dgwAll_CellFormatting apply to their rows.
            this.logListAndDataMap[EtubeData.Constants.LogKind.Exception] = new LogListAndData()
            {
                Grid = this.dgwSystem,
                CellStyle = this.dgwSystem.DefaultCellStyle
            };

            this.CreateDateTimePattern();

            this.InitDataGridView(this.dgwAll);
            this.InitDataGridView(this.dgwOperation);
            this.InitDataGridView(this.dgwCommunication);
            this.InitDataGridView(this.dgwSystem);

            // Only the All and System grids get per-row styling, since they are the ones that can
            // show more than one kind.
            this.dgwAll.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgwAll_CellFormatting);
            this.dgwSystem.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgwSystem_CellFormatting);

            this.updateInterval = 100;
        }

        private void SetGridStyle()
        {
            // These default styles are what dgwAll_CellFormatting borrows to colour Operation and
            // Communication rows in the All tab.
            this.dgwCommunication.DefaultCellStyle.ForeColor = Color.Blue;
            this.dgwOperation.DefaultCellStyle.ForeColor = Color.Green;
        }


        /// <summary>
        /// Gives each grid one read-only, non-sortable, full-width column bound to LogItem.Text.
        /// </summary>
        private void InitDataGridView(DataGridView dataGridView)
        {
            dataGridView.RowHeadersVisible = false;
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridView.ReadOnly = true;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.AllowUserToResizeRows = false;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;

            DataGridViewTextBoxColumn txtCol = new DataGridViewTextBoxColumn();
            txtCol.DataPropertyName = "Text";
            txtCol.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            txtCol.HeaderText = TextTableManager.GetText("Commons", "LogContentStr");
            txtCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            txtCol.SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridView.Columns.Add(txtCol);
        }

        /// <summary>
        /// Builds the date-time pattern used for every entry: the culture's short date, a space,
        /// then its long time, with milliseconds added after the seconds.
        /// </summary>
        private void CreateDateTimePattern()
        {
            try
            {
                this.dateTimeFormat = GetCurrentDateTimeFormat();
                this.dateTimePattern = this.dateTimeFormat.ShortDatePattern + " " + this.dateTimeFormat.LongTimePattern;

                // もし、時刻フォーマットが、「HH:mm:ss」みたいな短いフォーマットだったら、時・分・秒の区切り文字の直後にミリ秒を表示する形式に調整する。
                if (this.dateTimePattern.Contains("ss") && !this.dateTimePattern.Contains("f"))
                {
                    // The regex matches "ss" at the end, optionally followed by whitespace and
                    // letters such as an AM/PM designator, and $1 keeps that tail; "h:mm:ss tt"
                    // becomes "h:mm:ss.fff tt" when the system decimal separator is ".", and
                    // "HH:mm:ss" becomes "HH:mm:ss.fff".
                    this.dateTimePattern = Regex.Replace(this.dateTimePattern, @"ss(\s+[a-zA-Z]+)?$", String.Format("ss{0}fff$1", ApplicationCommons.SystemDefaultCulture.NumberFormat.NumberDecimalSeparator));
                }
            }
            catch
            {
                // Also reached when GetCurrentDateTimeFormat returns null, because reading
                // ShortDatePattern from null throws.
                this.dateTimeFormat = DateTimeFormatInfo.InvariantInfo;
                this.dateTimePattern = "yyyy/MM/dd HH:mm:ss.fff";
            }
        }

        /// <summary>
        /// Returns null for any culture name other than the six listed, which makes
        /// CreateDateTimePattern use the invariant fallback.
        /// </summary>
        private DateTimeFormatInfo GetCurrentDateTimeFormat()
        {
            DateTimeFormatInfo format = null;

            string cultureName = null;

            switch (ApplicationCommons.CurrentCulture.Name)
            {
                case "en":
                    cultureName = CULTURE_ENGLISH_NAME;
                    break;
                case "fr":
                    cultureName = CULTURE_FRENCH_NAME;
                    break;
                case "de":
                    cultureName = CULTURE_GERMAN_NAME;
                    break;
                case "it":
                    cultureName = CULTURE_ITALIAN_NAME;
                    break;
                case "es":
                    cultureName = CULTURE_SPANISH_NAME;
                    break;
                case "ja":
                    cultureName = CULTURE_JAPANESE_NAME;
                    break;
            }

            if (cultureName != null)
            {
                CultureInfo c = CultureInfo.CreateSpecificCulture(cultureName);
                format = c.DateTimeFormat;
            }

            return format;
        }

        /// <summary>
        /// Sorts each event by kind: Operation, Communication and Exception entries go to both the
        /// grids and the files; Application and Warning entries go only to the encrypted file
        /// cache; Application entries flagged Fwupdate are held until FwupdateEnd.
        /// </summary>
        private void OnLogged(object sender, LogEventArgs e)
        {
            if (!this.isLogRecieving)
            {
                return;
            }

            string datetime = null;
            // A MinValue occurrence time means no timestamp, so the entry is formatted without
            // one.
            if (e.OccurTime != DateTime.MinValue)
            {
                datetime = e.OccurTime.ToString(dateTimePattern, dateTimeFormat);
            }

            switch (e.Kind)
            {
                case Torvofen.EtubeData.Constants.LogKind.Application:
                    if (e.Fwupdate)
                    {
                        this.PushLogToCache_Fwupdate(e.Kind, e.Message, null, datetime, null, false);
                    }
                    else
                    {
                        // doPush false keeps these entries out of the plain log file; they are
                        // written only to the encrypted logs.
                        this.PushLogToCache_File(e.Kind, e.Message, null, datetime, null, false);
                    }
                    break;
                case Torvofen.EtubeData.Constants.LogKind.Warning:
                    this.PushLogToCache_File(e.Kind, e.Message, null, datetime, null, false);
                    break;
                case Torvofen.EtubeData.Constants.LogKind.Operation:
                    this.PushLogToCache(e.Kind, e.Message, e.Src, datetime);
                    this.PushLogToCache_File(e.Kind, e.Message, e.Src, datetime);
                    break;
                case Torvofen.EtubeData.Constants.LogKind.Communication:
                    this.PushLogToCache(e.Kind, e.Message, e.Target, datetime);
                    this.PushLogToCache_File(e.Kind, e.Message, e.Target, datetime);
                    break;
                case Torvofen.EtubeData.Constants.LogKind.Exception:
                    // 例外ログが出た場合は、ファイル暗号化の送信中だったら、ちゃんと送信されていない可能
                    // もしくは、通常動作フローの中に入りしなかった可能性もあるので、
                    // ファームウェアアップデート中だったファイルは、送信せずファイル保存に回して、例外ログのファイル送信に保存する。
                    if (this.allEncryptedLogAry_FwFile.Count != 0)
                    {
                        this.FwupdateEnd(true);
                    }

                    this.PushLogToCache(e.Kind, e.Message, e.Src, datetime);
                    // Passing ExceptionKind makes AppendToFile_Encrypt close and commit the
                    // sending file right after writing this entry.
                    this.PushLogToCache_File(e.Kind, e.Message, e.Src, datetime, e.ExceptionKind);
                    break;
            }
        }

        /// <summary>
        /// Only Operation, Communication and Exception entries reach this method, so the update
        /// worker always finds a map entry for them.
        /// </summary>
        void PushLogToCache(Torvofen.EtubeData.Constants.LogKind kind, string msg, string target, string dateTime)
        {
            LogItem logItem = new LogItem();
            logItem.kind = kind;
            logItem.logString = this.MakeLogString(msg, target, dateTime);

            lock (this.wkLock)
            {
                // Dropping the oldest entry keeps the cache at most MAX_LOGVIEWLINE long, which
                // updateWorker_DoWork relies on when it counts rows to remove.
                if (EtubeData.Constants.MAX_LOGVIEWLINE <= this.logCacleList.Count)
                {
                    this.logCacleList.RemoveAt(0);
                }

                this.logCacleList.Add(logItem);
            }
        }

        /// <summary>
        /// Held entries stay here until FwupdateEnd decides whether they go to the encrypted file
        /// cache or are dropped; doPush is not read.
        /// </summary>
        void PushLogToCache_Fwupdate(Torvofen.EtubeData.Constants.LogKind kind, string msg, string target, string dateTime, string exceptionKind, bool doPush)
        {
            LogItem logItem = new LogItem();
            logItem.kind = kind;
            logItem.logString = this.MakeLogString(msg, target, dateTime);
            logItem.exceptionKind = exceptionKind;

            lock (this.wkLock_FwFile)
            {
                this.allEncryptedLogAry_FwFile.Add(logItem);
            }
        }
        void PushLogToCache_File(Torvofen.EtubeData.Constants.LogKind kind, string msg, string target, string dateTime)
        {
            PushLogToCache_File(kind, msg, target, dateTime, null);
        }
        void PushLogToCache_File(Torvofen.EtubeData.Constants.LogKind kind, string msg, string target, string dateTime, string exceptionKind)
        {
            PushLogToCache_File(kind, msg, target, dateTime, exceptionKind, true);
        }
        /// <summary>
        /// Every entry goes to the encrypted cache; doPush decides whether it also goes to the
        /// plain log cache, and the same LogItem object is shared by both.
        /// </summary>
        void PushLogToCache_File(Torvofen.EtubeData.Constants.LogKind kind, string msg, string target, string dateTime, string exceptionKind, bool doPush)
        {
            LogItem logItem = new LogItem();
            logItem.kind = kind;
            logItem.logString = this.MakeLogString(msg, target, dateTime);
            logItem.exceptionKind = exceptionKind;

            lock (this.wkLock_File)
            {
                this.allEncryptedLogAry_File.Add(logItem);
                if (doPush)
                {
                    this.allLogAry_File.Add(logItem);
                }
            }
        }

        /// <summary>
        /// With message "Connect", target "P1" and no date-time the result is "P1 : Connect"; a
        /// null message gives an empty string whatever the other values are.
        /// </summary>
        string MakeLogString(string msg, string target, string dateTime)
        {
            string ret = string.Empty;

            if (msg != null)
            {
                if (dateTime != null)
                {
                    if (target != null)
                    {
                        ret = String.Format(LOG_FORMAT_FULL, dateTime, target, msg);
                    }
                    else
                    {
                        ret = String.Format(LOG_FORMAT_NO_TARGET, dateTime, msg);
                    }
                }
                else
                {
                    if (target != null)
                    {
                        ret = String.Format(LOG_FORMAT_NO_DATETIME, target, msg);
                    }
                    else
                    {
                        ret = msg;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Each pass swaps out the view cache, updates the bound lists on this thread, then applies
        /// the change to the grids on the UI thread.
        /// </summary>
        void updateWorker_DoWork(object sender, WorkerEventArgs e)
        {
            Action doUpdate = new Action(UpdateGrid);

            while (true)
            {
                if (this.updateWorker.IsWorkCanceling)
                {
                    break;
                }

                List<LogItem> tempList = null;

                // Swapping the list under the lock keeps OnLogged blocked only for the swap, not
                // for the grid work below.
                lock (this.wkLock)
                {
                    if (0 < this.logCacleList.Count)
                    {
                        tempList = this.logCacleList;
                        this.logCacleList = new List<LogItem>();
                    }
                }

                if (tempList != null)
                {
                    foreach (LogListAndData ll in this.logListAndDataMap.Values)
                    {
                        // Counts describe only this batch; UpdateGrid reads them before the next
                        // pass resets them.
                        ll.AddCount = 0;
                        ll.RemoveCount = 0;
                    }

                    int allRows = this.allLogAry.Count + tempList.Count;
                    // Rows beyond MAX_LOGVIEWLINE are counted, not removed, here: with the
                    // combined list full and 3 new entries, removeRows is 3 and the kinds of the
                    // three oldest rows are counted.
                    int removeRows = allRows - EtubeData.Constants.MAX_LOGVIEWLINE;
                    // The indexes stay in range because the cache holds at most MAX_LOGVIEWLINE
                    // entries, so removeRows never exceeds the current combined count.
                    for (int i = 0; i < removeRows; i++)
                    {
                        LogItem li = this.allLogAry[i];
                        // Each entry is appended to its kind list and to the combined list in the
                        // same order, so the oldest rows overall are also at the front of their
                        // kind lists, where UpdateGrid removes them.
                        this.logListAndDataMap[li.kind].RemoveCount++;
                    }

                    for (int i = 0; i < tempList.Count; i++)
                    {
                        LogItem li = tempList[i];
                        if (li.kind.In(EtubeData.Constants.LogKind.Application, EtubeData.Constants.LogKind.Warning))
                        {
                            continue;
                        }

                        this.logListAndDataMap[li.kind].LogList.Add(li);
                        this.allLogAry.Add(li);
                        this.logListAndDataMap[li.kind].AddCount++;
                    }

                    try
                    {
                        // Invoke needs a window handle; before one exists the batch stays in the
                        // lists and the grids aren't updated for it.
                        if (this.IsHandleCreated)
                        {
                            // Invoke waits for UpdateGrid to finish, so the next batch is not
                            // appended until the previous grid update is done.
                            Invoke(doUpdate);
                        }
                    }
                    catch (Exception ee)
                    {
                        while (ee.InnerException != null)
                        {
                            ee = ee.InnerException;
                        }

                        if (ee is ThreadInterruptedException)
                        {
                            throw;
                        }
                    }
                }

                // The loop stops only at the cancel check at its top, so shutdown may wait up to
                // one interval.
                Thread.Sleep(this.updateInterval);
            }
        }

        /// <summary>
        /// Runs on the UI thread. The rows removed from all changed kind grids add up to the rows
        /// to remove from the All grid, which equals removeRows from the worker pass.
        /// </summary>
        void UpdateGrid()
        {
            int removedRowCount = 0;

            foreach (LogListAndData ld in this.logListAndDataMap.Values)
            {
                if (ld.IsChanged)
                {
                    removedRowCount += ld.RemoveCount;

                    // Grids are bound on their first change, which happens on the UI thread here.
                    if (ld.Grid.DataSource == null)
                    {
                        ld.Grid.DataSource = ld.LogList;
                    }

                    this.UpdateGrid(ld.Grid, ld.RemoveCount);
                }
            }

            if (this.dgwAll.DataSource == null)
            {
                this.dgwAll.DataSource = this.allLogAry;
            }

            this.UpdateGrid(this.dgwAll, removedRowCount);
        }

        /// <summary>
        /// Removes the oldest rows through the CurrencyManager, refreshes because list change
        /// events are off, then moves the current row to the newest entry.
        /// </summary>
        void UpdateGrid(DataGridView grid, int removeRowCount)
        {
            bool isScrollLast = true;

            // Returns quietly when the grid isn't bound yet or its binding context has no manager
            // for the source.
            if (!(grid.DataSource is IList))
            {
                return;
            }

            if (!grid.BindingContext.Contains(grid.DataSource))
            {
                return;
            }

            CurrencyManager cm = grid.BindingContext[grid.DataSource] as CurrencyManager;

            if (cm == null)
            {
                return;
            }

            for (int i = 0; i < removeRowCount; i++)
            {
                // Removing index 0 again and again drops the oldest rows; with removeRowCount 3,
                // the first three items of the bound list are removed.
                cm.RemoveAt(0);
            }
            cm.Refresh();

            if (0 < grid.Rows.Count)
            {
                if (isScrollLast)
                {
                    // Moving the position to the last row brings the newest entry into view after
                    // each update.
                    cm.Position = grid.Rows.Count - 1;
                }
            }
        }

        /// <summary>
        /// ログ出力用のファイルにログを書き出します
        /// </summary>
        void FlushLogDataToFile()
        {
            // Both caches are swapped under the lock and written outside it, so file I/O never
            // holds up OnLogged.
            List<LogItem> wkAry = null;
            List<LogItem> encryptWkAry = null;

            lock (this.wkLock_File)
            {
                wkAry = this.allLogAry_File;
                this.allLogAry_File = new List<LogItem>();

                encryptWkAry = this.allEncryptedLogAry_File;
                this.allEncryptedLogAry_File = new List<LogItem>();
            }

            if (0 < wkAry.Count)
            {
                this.AppendToFile(wkAry);
            }

            if (0 < encryptWkAry.Count)
            {
                this.AppendToFile_Encrypt(encryptWkAry);
            }
        }

        /// <summary>
        /// Flushes the file caches every interval until the worker is cancelled; other exceptions
        /// end the loop and are dropped, and thread interruption is rethrown.
        /// </summary>
        void logWriteWorker_DoWork(object sender, WorkerEventArgs e)
        {
            try
            {
                while (true)
                {
                    if (this.logWriteWorker.IsWorkCanceling)
                    {
                        break;
                    }

                    this.FlushLogDataToFile();

                    Thread.Sleep(this.updateInterval);
                }
            }
            catch (Exception ee)
            {
                while (ee.InnerException != null)
                {
                    ee = ee.InnerException;
                }

                if (ee is ThreadInterruptedException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens the plain writer on first use and retries at most once every five seconds after a
        /// failure. If no writer is open, this batch is not written, since the cache has already
        /// been emptied.
        /// </summary>
        void AppendToFile(List<LogItem> outputLogs)
        {
            if (this.tempLogFileWriter == null)
            {
                if (this.lastFileCheckTime.AddSeconds(5) < DateTime.Now)
                {
                    this.lastFileCheckTime = DateTime.Now;

                    try
                    {
                        this.tempLogFileWriter = new LogFileWriter(LogManager.LogFilePath, true);
                    }
                    catch (Exception e)
                    {
                        Log.ExceptionLog(e);
                    }
                }
            }

            if (this.tempLogFileWriter != null)
            {
                foreach (var logItem in outputLogs)
                {
                    this.tempLogFileWriter.Put(logItem.kind, logItem.logString);
                }
            }
        }

        /// <summary>
        /// Writes every entry to the encrypted temp log and to the current sending file; an entry
        /// with an exception kind closes that sending file and opens a new one, so later entries in
        /// the same batch start the next file.
        /// </summary>
        void AppendToFile_Encrypt(List<LogItem> outputLogs)
        {
            if (this.tempEncryptedLogFileWriter == null)
            {
                if (this.lastEncryptedFileCheckTime.AddSeconds(5) < DateTime.Now)
                {
                    this.lastEncryptedFileCheckTime = DateTime.Now;

                    try
                    {
                        // 暗号化ログファイルには取得したログを全て記録する
                        this.tempEncryptedLogFileWriter = new EncryptedLogFileWriter(LogManager.EncryptLogFilePath);
                    }
                    catch (Exception e)
                    {
                        Log.ExceptionLog(e);
                    }
                }
            }

            if (this.tempEncryptedLogFileWriter != null)
            {
                foreach (var logItem in outputLogs)
                {
                    this.tempEncryptedLogFileWriter.Put(logItem.kind, logItem.logString);
                }
            }

            this.EnsureSendingEncryptedLogFileWriter();

            if (this.sendingEncryptedLogFileWriter != null)
            {
                foreach (var logItem in outputLogs)
                {
                    this.sendingEncryptedLogFileWriter.Put(logItem.kind, logItem.logString);

                    if (!string.IsNullOrEmpty(logItem.exceptionKind))
                    {
                        this.CommitSendingEncryptedLogFile(logItem.exceptionKind);
                        // A new sending writer is opened at once so the rest of the batch still
                        // has a file to go to.
                        this.EnsureSendingEncryptedLogFileWriter();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the sending writer if needed and creates its folder first; unlike the other
        /// writers there is no five-second wait between attempts, and failures are only logged.
        /// </summary>
        void EnsureSendingEncryptedLogFileWriter()
        {
            if (this.sendingEncryptedLogFileWriter == null)
            {
                try
                {
                    if (!Directory.Exists(LogManager.SendingEncryptLogFolderPath))
                    {
                        Directory.CreateDirectory(LogManager.SendingEncryptLogFolderPath);
                    }

                    // サーバーへ送信しようとしているログには送信用の文字の取得、暗号化処理で時間がかかる、送信用のヘッダーはエラーになった場合は必要ないため、
                    // 送信以外の処理のログをかくまえておくファイル。
                    this.sendingEncryptedLogFileWriter = new EncryptedLogFileWriter(LogManager.SendingEncryptLogFilePath);
                }
                catch (Exception e)
                {
                    Log.ExceptionLog(e);
                }
            }
        }

        /// <summary>
        /// Closes the current sending file and, only when the SendingData setting is on, moves it
        /// to the path LogManager gives for the exception kind; otherwise the closed file stays
        /// where it is.
        /// </summary>
        void CommitSendingEncryptedLogFile(string exceptionKind)
        {
            string filePath = this.sendingEncryptedLogFileWriter.FilePath;
            
            this.sendingEncryptedLogFileWriter.Dispose();
            this.sendingEncryptedLogFileWriter = null;
            
            ApplicationSettingsDataOperation dataOperation = ApplicationSettingsDataOperation.GetInstance();
            if (!dataOperation.Data.SendingData)
            {
                return;
            }

            try
            {
                File.Move(filePath, String.Format(LogManager.GetActualSendingEncryptLogFilePath(exceptionKind)));
            }
            catch (Exception e)
            {
                if (this.tempEncryptedLogFileWriter != null)
                {
                    // Line breaks are replaced with spaces so the exception text stays on one
                    // entry line.
                    this.tempEncryptedLogFileWriter.Put(EtubeData.Constants.LogKind.Exception, e.ToString().Replace(Environment.NewLine, " "));
                }

                if (this.sendingEncryptedLogFileWriter != null)
                {
                    this.sendingEncryptedLogFileWriter.Put(EtubeData.Constants.LogKind.Exception, e.ToString().Replace(Environment.NewLine, " "));
                }
            }
        }

        /// <summary>
        /// 親のタブページ、親のタブコントロールがアクティブか否か
        /// </summary>
        public bool CheckLogFocused()
        {
            // True only when the tab control itself has focus; a focused grid inside a page
            // doesn't count.
            bool ret = false;

            if (tabLog.Focused)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Gives each row of the All grid the default style of its kind's grid, so Operation rows
        /// are green and Communication rows are blue.
        /// </summary>
        void dgwAll_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                LogItem li = this.dgwAll.Rows[e.RowIndex].DataBoundItem as LogItem;

                e.CellStyle = this.logListAndDataMap[li.kind].CellStyle;
            }
            catch (IndexOutOfRangeException)
            {
                // アイテム削除処理中はたまに落ちる。
            }
        }

        /// <summary>
        /// Same styling for the System grid, whose rows all map to the Exception entry.
        /// </summary>
        void dgwSystem_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                LogItem li = this.dgwSystem.Rows[e.RowIndex].DataBoundItem as LogItem;

                e.CellStyle = this.logListAndDataMap[li.kind].CellStyle;
            }
            catch (IndexOutOfRangeException)
            {
                // アイテム削除処理中はたまに落ちる。
            }
        }

        /// <summary>
        /// 全てのグリッドを最終行までスクロールします
        /// </summary>
        public void MoveAllGridScrollLast()
        {
            foreach (DataGridView dgv in new System.Windows.Forms.DataGridView[] 
            {
                this.dgwAll,
                this.dgwCommunication,
                this.dgwOperation,
                this.dgwSystem,
            })
            {
                // Empty grids are skipped because setting FirstDisplayedScrollingRowIndex to -1
                // would throw.
                if (0 > dgv.Rows.Count - 1)
                {
                    continue;
                }

                dgv.FirstDisplayedScrollingRowIndex = dgv.Rows.Count - 1;
            }
        }

        // 不具合対応用
        // Windows XP Serivice Packs 3のみ、LogControlを7.5インチ画面に表示した状態でログ画面のスクロールバーの再描画の不具合が発生する環境であることがわかっています。
        // 本質的な対策が見つかりませんので、このOSの場合のみ、スクロールバー位置を即時に修復することにより、
        // 外見上は再描画の不具合が起きないように見えるようにしています。
        private static Boolean IsWindowsXP()
        {
            // Matches "windows xp" in the lower-cased long OS name, so any XP edition qualifies.
            string osName = OperatingSystemInfo.GetLongName();
            return osName.ToLower().Contains("windows xp");
        }

        // 不具合対応用
        // スクロールされたグリッドを記録し、アイドル時にスクロールバーを修復します。
        private void dataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv != null)
            {
                // Only flags the grid; the repair runs later in the Application.Idle handler.
                this.scrolledFlags[dgv] = true;
            }
        }

        // 不具合対応用
        // スクロールされたグリッドのスクロールバーを修復します。
        private void Application_Idle_ForRepairGridScrollBar(object sender, EventArgs e)
        {
            // Repairs each flagged grid once and clears its flag, so idle passes without scrolling
            // do nothing.
            foreach (DataGridView dgv in new DataGridView[]
            {
                this.dgwAll,
                this.dgwCommunication,
                this.dgwOperation,
                this.dgwSystem
            })
            {
                if (this.scrolledFlags.ContainsKey(dgv))
                {
                    bool scrolled = this.scrolledFlags[dgv];
                    if (scrolled)
                    {
                        this.scrolledFlags[dgv] = false;
                        this.RepairGridScrollBar(dgv);
                    }
                }
            }
        }

        // 不具合対応用
        // ScrollBarをハンドル再作成することで強制的に再描画して対処
        private void RepairGridScrollBar(DataGridView dgv)
        {
            // RecreateHandle is protected on Control, so it is reached through reflection on each
            // ScrollBar child; the null check covers a type where the lookup finds nothing.
            foreach (Control control in dgv.Controls)
            {
                if (!(control is ScrollBar))
                {
                    continue;
                }

                Type scrollBarType = control.GetType();
                MethodInfo methodInfo = scrollBarType.GetMethod("RecreateHandle", BindingFlags.Instance | BindingFlags.NonPublic);
                if (methodInfo != null) methodInfo.Invoke(control, null);
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only designer components; the log writers and workers are released by
            // Clean.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tab control with four pages, each holding one grid whose Scroll event is
        /// wired to dataGridView_Scroll; the Operation grid's green style set here is set again by
        /// SetGridStyle.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LogControl));
            DataGridViewCellStyle operationDefaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle operationRowsDefaultCellStyle = new DataGridViewCellStyle();
            this.tabLog = new TabControl();
            this.tabPageAll = new TabPage();
            this.dgwAll = new DataGridView();
            this.tabPageOperation = new TabPage();
            this.dgwOperation = new DataGridView();
            this.tabPageCom = new TabPage();
            this.dgwCommunication = new DataGridView();
            this.tabPageSystem = new TabPage();
            this.dgwSystem = new DataGridView();
            this.tabLog.SuspendLayout();
            this.tabPageAll.SuspendLayout();
            ((ISupportInitialize)(this.dgwAll)).BeginInit();
            this.tabPageOperation.SuspendLayout();
            ((ISupportInitialize)(this.dgwOperation)).BeginInit();
            this.tabPageCom.SuspendLayout();
            ((ISupportInitialize)(this.dgwCommunication)).BeginInit();
            this.tabPageSystem.SuspendLayout();
            ((ISupportInitialize)(this.dgwSystem)).BeginInit();
            this.SuspendLayout();
            // 
            // tabLog
            // 
            this.tabLog.Controls.Add(this.tabPageAll);
            this.tabLog.Controls.Add(this.tabPageOperation);
            this.tabLog.Controls.Add(this.tabPageCom);
            this.tabLog.Controls.Add(this.tabPageSystem);
            resources.ApplyResources(this.tabLog, "tabLog");
            this.tabLog.Multiline = true;
            this.tabLog.Name = "tabLog";
            this.tabLog.SelectedIndex = 0;
            // 
            // tabPageAll
            // 
            this.tabPageAll.Controls.Add(this.dgwAll);
            resources.ApplyResources(this.tabPageAll, "tabPageAll");
            this.tabPageAll.Name = "tabPageAll";
            this.tabPageAll.UseVisualStyleBackColor = true;
            // 
            // dgwAll
            // 
            this.dgwAll.BackgroundColor = SystemColors.ControlDark;
            this.dgwAll.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            resources.ApplyResources(this.dgwAll, "dgwAll");
            this.dgwAll.Name = "dgwAll";
            this.dgwAll.RowTemplate.DefaultCellStyle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgwAll.RowTemplate.Height = 21;
            this.dgwAll.Scroll += new ScrollEventHandler(this.dataGridView_Scroll);
            // 
            // tabPageOperation
            // 
            this.tabPageOperation.Controls.Add(this.dgwOperation);
            this.tabPageOperation.ForeColor = SystemColors.ControlText;
            resources.ApplyResources(this.tabPageOperation, "tabPageOperation");
            this.tabPageOperation.Name = "tabPageOperation";
            this.tabPageOperation.UseVisualStyleBackColor = true;
            // 
            // dgwOperation
            // 
            this.dgwOperation.BackgroundColor = SystemColors.ControlDark;
            this.dgwOperation.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            operationDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            operationDefaultCellStyle.BackColor = SystemColors.Window;
            operationDefaultCellStyle.Font = new Font("MS UI Gothic", 9F);
            operationDefaultCellStyle.ForeColor = Color.Green;
            operationDefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            operationDefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            operationDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgwOperation.DefaultCellStyle = operationDefaultCellStyle;
            resources.ApplyResources(this.dgwOperation, "dgwOperation");
            this.dgwOperation.Name = "dgwOperation";
            operationRowsDefaultCellStyle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgwOperation.RowsDefaultCellStyle = operationRowsDefaultCellStyle;
            this.dgwOperation.RowTemplate.DefaultCellStyle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgwOperation.RowTemplate.Height = 21;
            this.dgwOperation.StandardTab = true;
            this.dgwOperation.Scroll += new ScrollEventHandler(this.dataGridView_Scroll);
            // 
            // tabPageCom
            // 
            this.tabPageCom.Controls.Add(this.dgwCommunication);
            this.tabPageCom.ForeColor = Color.Blue;
            resources.ApplyResources(this.tabPageCom, "tabPageCom");
            this.tabPageCom.Name = "tabPageCom";
            this.tabPageCom.UseVisualStyleBackColor = true;
            // 
            // dgwCommunication
            // 
            this.dgwCommunication.BackgroundColor = SystemColors.ControlDark;
            this.dgwCommunication.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            resources.ApplyResources(this.dgwCommunication, "dgwCommunication");
            this.dgwCommunication.Name = "dgwCommunication";
            this.dgwCommunication.RowTemplate.DefaultCellStyle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgwCommunication.RowTemplate.Height = 21;
            this.dgwCommunication.Scroll += new ScrollEventHandler(this.dataGridView_Scroll);
            // 
            // tabPageSystem
            // 
            this.tabPageSystem.Controls.Add(this.dgwSystem);
            resources.ApplyResources(this.tabPageSystem, "tabPageSystem");
            this.tabPageSystem.ForeColor = Color.Black;
            this.tabPageSystem.Name = "tabPageSystem";
            this.tabPageSystem.UseVisualStyleBackColor = true;
            // 
            // dgwSystem
            // 
            this.dgwSystem.BackgroundColor = SystemColors.ControlDark;
            this.dgwSystem.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            resources.ApplyResources(this.dgwSystem, "dgwSystem");
            this.dgwSystem.Name = "dgwSystem";
            this.dgwSystem.RowTemplate.DefaultCellStyle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgwSystem.RowTemplate.Height = 21;
            this.dgwSystem.Scroll += new ScrollEventHandler(this.dataGridView_Scroll);
            // 
            // LogControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tabLog);
            resources.ApplyResources(this, "$this");
            this.Name = "LogControl";
            this.Load += new EventHandler(this.LogControl_Load);
            this.tabLog.ResumeLayout(false);
            this.tabPageAll.ResumeLayout(false);
            ((ISupportInitialize)(this.dgwAll)).EndInit();
            this.tabPageOperation.ResumeLayout(false);
            ((ISupportInitialize)(this.dgwOperation)).EndInit();
            this.tabPageCom.ResumeLayout(false);
            ((ISupportInitialize)(this.dgwCommunication)).EndInit();
            this.tabPageSystem.ResumeLayout(false);
            ((ISupportInitialize)(this.dgwSystem)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
