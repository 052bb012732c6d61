/*
 * Holds the program's entry point, which sets up Windows Forms, records the system culture, loads
 * the English text table and then lets a named mutex decide how this process continues. The first
 * instance checks files and directories, loads settings, restores the bike type after an
 * interrupted firmware update, preloads the report engine, creates the main form, settles proxy
 * credentials, logs in, starts the watchers and runs the message loop. A later instance for the
 * same user brings the running window forward instead, and an access failure on the mutex ends in
 * a boot error popup whose language comes from the recorded system culture.
 */
namespace Torvofen.EtubeProject
{
  using CrystalDecisions.CrystalReports.Engine;
  using Torvofen.EtubeCommons;
  using Torvofen.EtubeDataLinks;
  using Torvofen.EtubeProject.Properties;
  using Torvofen.EtubeProject.Service;
  using Torvofen.EtubeProject.Service.ServiceSupport;
  using Torvofen.EtubeProject.ServiceSupport;
  using Torvofen.EtubeProject.WizardView.UnitLog.Report;
  using System;
  using System.Data;
  using System.Diagnostics;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Net.NetworkInformation;
  using System.Runtime.InteropServices;
  using System.Threading;
  using System.Windows.Forms;

  /// <summary>
  /// プログラムのエントリポイントを含むクラスです。
  /// </summary>
  public class EtubeProject
  {
    /// <summary>
    /// アプリケーションブート用Mutexの名称を示す文字列です。アプリケーション間で相互に
    /// 同期を行いたい場合は、同一の値を採用し、相互に設定する必要があります。
    /// </summary>
    private const string APPLICATION_BOOT_MUTEX_NAME = "E-tube Project";

    #region FindWindow

    /// <summary>
    /// Win32 show command value that restores a minimized or maximized window to its normal size
    /// and position.
    /// </summary>
    private const int SW_RESTORE = 9;

    [DllImport("user32.dll", EntryPoint = "FindWindow")]
    private extern static IntPtr FindWindow(string lpClassName, string lpWindowName);

    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    private extern static bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
    private extern static bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

    [DllImport("user32.dll", EntryPoint = "IsIconic")]
    private extern static bool IsIconic(IntPtr hWnd);

    /// <summary>
    /// Restores the window first and then asks for foreground activation; ShowWindowAsync posts the
    /// request without waiting for the target process.
    /// </summary>
    public static void WakeupWindow(IntPtr hWnd)
    {
      ShowWindowAsync(hWnd, SW_RESTORE);
      SetForegroundWindow(hWnd);
    }
    #endregion

    /// <summary>カルチャー（言語・地域）情報(英語)を表す文字列</summary>
    const string CULTURE_ENGLISH_NAME = "en-BG";
    /// <summary>カルチャー（言語・地域）情報(フランス語)を表す文字列</summary>
    const string CULTURE_FRENCH_NAME = "fr-FR";
    /// <summary>カルチャー（言語・地域）情報(ドイツ語)を表す文字列</summary>
    const string CULTURE_GERMAN_NAME = "de-DE";
    /// <summary>カルチャー（言語・地域）情報(イタリア語)を表す文字列</summary>
    const string CULTURE_ITALIAN_NAME = "it-IT";
    /// <summary>カルチャー（言語・地域）情報(スペイン語)を表す文字列</summary>
    const string CULTURE_SPANISH_NAME = "es-ES";
    /// <summary>カルチャー（言語・地域）情報(日本語)を表す文字列</summary>
    const string CULTURE_JAPANESE_NAME = "ja-JP";

    /// <summary>
    /// アプリケーションブート用Mutex。
    /// </summary>
    private static Mutex applicationBootMutex = null;

    /// <summary>
    /// Outcome of the mutex check in CreateApplicationMutex, selecting one of the three branches in
    /// Main.
    /// </summary>
    enum ExecutingOwner
    {
      /// <summary>存在しない</summary>
      None,
      /// <summary>現在のユーザー</summary>
      ThisUser,
      /// <summary>他のユーザー</summary>
      OtherUser
    }

    /// <summary>
    /// 応用プログラムのメイン エントリ ポイントです。
    /// </summary>
    [STAThread]
    private static void Main()
    {
      // ThrowException makes unhandled UI-thread exceptions propagate instead of reaching
      // Application.ThreadException; this and the text rendering default must be set before any
      // window is created, which is why they come first.
      Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException, true);
      Application.SetCompatibleTextRenderingDefault(false);
      Application.EnableVisualStyles();

      // システム・デフォルトのカルチャー情報を記憶しておく
      ApplicationCommons.SetDefaultCultureInfo();
      // English is loaded up front because the error popups fall back to "en" without loading it
      // themselves when the system language's table turns out empty.
      TextTableManager.Load("en");

      // 2重起動チェック
      switch (CreateApplicationMutex())
      {
        // This process created the mutex, so it is the only instance and runs the full startup.
        case ExecutingOwner.None:
          // まだ、他で起動されていない
          // メインフォームのスプラッシュ開始
          MainFormManager.ShowSplash();

          // リリースに必要なファイルの最終チェック
          // (インストール漏れ／ファイル削除／サーバーからダウンロードしてきたが保存に失敗等に対処する)
          try
          {
            // A missing required file shows its own message and returns from Main, ending the
            // process; an exception thrown by these checks, directory creation or old file removal
            // is reported with the generic boot error instead.
            if (!ApplicationFileCheckService.IsRequiredFilesExist())
            {
              ShowRequiredFileNotFoundErrorMessage();
              return;
            }

            #region アプリ・ディレクトリがあるか確認、なければ作る

            if (!ApplicationDataDirectory.MakeDirectorys())
            {
              ShowBootApplicationErrorMessage();
              return;
            }

            // 古いリビジョンのファイルを削除
            ManualService.RemoveOldRevisionFiles();
            #endregion

          }
          catch
          {
            ShowBootApplicationErrorMessage();
            return;
          }

          // 各設定の読み込み
          ApplicationSettingsDataOperation.GetInstance().Load();
          SuperFastOptionSettings.Load();
          UserEnvironment.LoadFile();

          // ファームウェア更新中に終了しているかどうか確認
          ApplicationSettingsData data = ApplicationSettingsDataOperation.GetInstance().Data;
          // Settings are loaded before this point because the flag and the saved component type
          // come from them; the bike type is restored after ApplicationCommons' static setup has
          // already reset it.
          if (data.IsRunningFirmwareUpdateDetected)
          {
            // 更新中の終了が検知された場合は
            // 保存している種別で自転車タイプを設定する
            ApplicationCommons.CurrentBikeType = new BikeTypeWrapper(data.FwUpdateComponentType);
          }

          // ログ削除
          LogManager.DeleteOldLogs();

          // Assigned before Reload is called, so the reload sees the current required generations.
          FirmwareFileManager.RequiredUnitGenerations = FirmwareFileUtil.GetRequiredUnitGenerations();
          FirmwareFileManager.Reload();

          // 下記で使うクラスは最初の使用時に非常に重いので、非同期にロードしておく
          LoadDummyReport();

          // 下記のメソッド内でメインフォームのインスタンスを生成している。
          MainFormManager.CreateMainForm();

          // An unknown bike type boots into bike type selection; this boot type also matters to
          // ApplicationLanguageId, which skips its English substitution during selection.
          if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.Unknown)
            MainFormManager.MainFormBootType = MainFormManager.BootType.BikeTypeSelect;
          else
          {
            MainFormManager.MainFormBootType = MainFormManager.BootType.AppStart;
            CheckFunctionThreshold.UpdateAgreementOnDisplay = false;
          }

          #region プロクシー設定
          // プロクシー(ネットワーク・アドレス)設定
          SetProxy();
          #endregion

          // 自動ログイン
          ServiceSupportCommon.AutoLogin();

          // エラー通知スレッドをスタート
          ErrorLogWatcher.Start();

          // ユニットデータ監視スレッドをスタート
          UnitDataWatcher.Start();

          // Application.Run without a form starts a message loop not tied to the main form, so
          // closing that form alone does not end it; it runs until Application.Exit or ExitThread
          // is called.
          MainFormManager.MainForm.Show();
          Application.Run();
          break;

        // The mutex already existed and could be opened, so another instance runs for this user;
        // every other process with the same name has its main window restored and brought forward,
        // and this process ends without its own UI.
        case ExecutingOwner.ThisUser:
          // 現プロセス情報を取得
          Process cur_proc = Process.GetCurrentProcess();

          // 同じ名称を持つプロセスを全て取得
          Process[] procs = Process.GetProcessesByName(cur_proc.ProcessName);

          // プロセス数分繰り返します
          foreach (Process proc in procs)
          {
            // プロセスが自プロセスならばスキップ
            if (proc.Id == cur_proc.Id) continue;

            // プロセス名が異なれば次プロセスへ
            if (proc.ProcessName != cur_proc.ProcessName) continue;

            WakeupWindow(proc.MainWindowHandle);
          }
          break;

        case ExecutingOwner.OtherUser:
          ShowBootApplicationErrorMessage();
          break;
      }
    }

    /// <summary>
    /// アプリケーションが二重起動されていないか、
    /// アプリケーションブート用Mutexを作成して確かめる。
    /// </summary>
    /// <returns></returns>
    private static ExecutingOwner CreateApplicationMutex()
    {
      // The mutex is requested with initial ownership and kept in a static field for the life of
      // the process; createdNew is true only when no mutex with this name existed, giving None,
      // otherwise ThisUser.
      try
      {
        bool result = false;

        applicationBootMutex = new Mutex(true, APPLICATION_BOOT_MUTEX_NAME, out result);

        if (result) return ExecutingOwner.None;
        else return ExecutingOwner.ThisUser;
      }
      catch (UnauthorizedAccessException)
      {
        // Opening an existing named mutex throws this when its security does not grant access, as
        // for one created by another user's process; that case is reported as OtherUser.
        return ExecutingOwner.OtherUser;
      }
    }

    /// <summary>
    /// アプリケーション起動エラーメッセージをポップアップ表示する
    /// </summary>
    private static void ShowBootApplicationErrorMessage()
    {
      // ポップアップする言語名を保持する変数
      string lang_name = null;

      // システムで使われている言語が取得できるか
      // ※システムで使われている言語は「環境変数」に寄らないのがポイント
      if (ApplicationCommons.SystemDefaultCulture != null && 1 < ApplicationCommons.SystemDefaultCulture.Name.Length)
      {
        // システムで使われている2文字の言語名を返す
        lang_name = ApplicationCommons.SystemDefaultCulture.Name.Substring(0, 2);
      }
      else
      {
        // システムで使われている言語が取得できなかった場合は
        // ポップアップする言語はENGLISHとする
        lang_name = "en";
      }

      // テキストテーブルが読み込みされているかどうか
      if (!TextTableManager.IsAlreadyLoaded(lang_name))
      {
        // テキストテーブルが読み込みされていない場合は
        // テキストテーブルを読み込む
        TextTableManager.Load(lang_name);
      }

      // テキストテーブルが読み込みされているかどうか
      if (!TextTableManager.GetTextTable(lang_name).Any())
      {
        // テキストテーブルが読み込みされていない場合は
        // ポップアップする言語はENGLISHとする
        lang_name = "en";
      }

      // エラーを表すタイトルメッセージ
      string title = TextTableManager.GetCommonText(lang_name, "Error");

      // メインフォームが起動できずに終了することを
      // 通知するメッセージ
      string message = TextTableManager.GetCommonText(lang_name, "BootApplicationErrorMessage");

      // メッセージダイアログを表示する
      MessageDialog.Show(null, message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// 起動に必要なファイルがない場合のエラーメッセージをポップアップ表示する
    /// </summary>
    private static void ShowRequiredFileNotFoundErrorMessage()
    {
      // ポップアップする言語名を保持する変数
      string lang_name = null;

      // システムで使われている言語が取得できるか
      // ※システムで使われている言語は「環境変数」に寄らないのがポイント
      if (ApplicationCommons.SystemDefaultCulture != null && 1 < ApplicationCommons.SystemDefaultCulture.Name.Length)
      {
        // システムで使われている2文字の言語名を返す
        lang_name = ApplicationCommons.SystemDefaultCulture.Name.Substring(0, 2);
      }
      else
      {
        // システムで使われている言語が取得できなかった場合は
        // ポップアップする言語はENGLISHとする
        lang_name = "en";
      }

      // テキストテーブルが読み込みされているかどうか
      if (!TextTableManager.IsAlreadyLoaded(lang_name))
      {
        // テキストテーブルが読み込みされていない場合は
        // テキストテーブルを読み込む
        TextTableManager.Load(lang_name);
      }

      // テキストテーブルが読み込みされているかどうか
      if (!TextTableManager.GetTextTable(lang_name).Any())
      {
        // テキストテーブルが読み込みされていない場合は
        // ポップアップする言語はENGLISHとする
        lang_name = "en";
      }

      // エラーを表すタイトルメッセージ
      string title = TextTableManager.GetCommonText(lang_name, "Error");

      // 起動に必要なファイルがない場合、通知するメッセージ
      string message =
        string.Format(
          TextTableManager.GetCommonText(lang_name, "RequiredFilesNotFound"),
          Application.ProductName
        ) + Environment.NewLine +
        string.Format(
          TextTableManager.GetCommonText(lang_name, "UninstallAndRe-install"),
          Application.ProductName
        );

      // メッセージダイアログを表示する
      MessageDialog.Show(null, message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// レポートのDLLを非同期にロードするためのワーカー
    /// </summary>
    private static Worker loadDummyReportWorker = null;
    /// <summary>
    /// Hands loadDummyReportWorker_DoWork to a Worker and starts it; the worker reference is kept
    /// in a static field.
    /// </summary>
    private static void LoadDummyReport()
    {
      loadDummyReportWorker = new Worker(
        null,
        loadDummyReportWorker_DoWork);
      loadDummyReportWorker.Start();
    }

    /// <summary>
    /// DLLのロードを行うためのメソッド
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void loadDummyReportWorker_DoWork(object sender, WorkerEventArgs e)
    {
      // The report load is skipped when drive C is not ready or has less than 10 MB free, so the
      // first real report then pays the load cost. Drive C is looked up among the drives, as a
      // system without one (Linux under Mono) refuses DriveInfo("C"); there it counts as not ready.
      DriveInfo di = DriveInfo.GetDrives().FirstOrDefault(d => d.Name.StartsWith("C:", StringComparison.OrdinalIgnoreCase));
      if (di != null && di.IsReady)
      {
        long freeSpaceMB = di.AvailableFreeSpace;
        // Bytes are divided twice by 1024 to get whole megabytes, e.g. 15,728,640 bytes give 15
        // MB, which passes the 10 MB check.
        freeSpaceMB = (freeSpaceMB / 1024) / 1024;

        if (freeSpaceMB >= 10)
        {
          // Creating a report and binding an empty table makes the report engine's assemblies
          // load; both objects are disposed right away, as only that loading is wanted.
          using (UserReport report = new UserReport())
          {
            using (DataTable datatable = new DataTable())
            {
              report.SetDataSource(datatable);
            }
          }
        }
      }
    }

    /// <summary>
    /// 日付の表示書式を取得するメソッド
    /// </summary>
    private static DateTimeFormatInfo GetCurrentDateTimeFormat()
    {
      // Maps the neutral culture name to a specific one before reading its date formats; names
      // without a case, "nl" and "zh-CN" among them, leave the result null.
      DateTimeFormatInfo result = null;
      string ci_name = null;

      switch (ApplicationCommons.CurrentCulture.Name)
      {
        case "en":
          ci_name = CULTURE_ENGLISH_NAME;
          break;
        case "fr":
          ci_name = CULTURE_FRENCH_NAME;
          break;
        case "de":
          ci_name = CULTURE_GERMAN_NAME;
          break;
        case "it":
          ci_name = CULTURE_ITALIAN_NAME;
          break;
        case "es":
          ci_name = CULTURE_SPANISH_NAME;
          break;
        case "ja":
          ci_name = CULTURE_JAPANESE_NAME;
          break;
      }
      if (ci_name != null)
      {
        CultureInfo ci = CultureInfo.CreateSpecificCulture(ci_name);
        result = ci.DateTimeFormat;
      }

      return result;
    }

    /// <summary>
    /// プロクシー(ネットワーク・アドレス)設定を行う
    /// </summary>
    private static void SetProxy()
    {
      // ネットワークに接続されているか
      if (NetworkInterface.GetIsNetworkAvailable())
      {
        #region プロクシー設定

        IWebProxy proxy = WebRequest.GetSystemWebProxy();
        bool proxyAuthenticationRequired = false;

        // The original proxy settings are copied first so that cancelling the credential dialog
        // restores them exactly.
        ProxyServerData proxyData = ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings;
        bool orgEnabled = proxyData.Enabled;
        bool orgUseSystemWebProxy = proxyData.UseSystemWebProxy;
        string orgUserName = proxyData.UserName;
        string orgPassword = proxyData.Password;

        // Each pass probes the server; a 407 response sets the flag and loops back to ask for
        // credentials, while success, a cancelled dialog, a lost network or any other error ends
        // the loop.
        while (true)
        {
          if (proxyAuthenticationRequired)
          {
            using (ProxyUserInputDialog dialog = new ProxyUserInputDialog())
            {
              dialog.ProxyUserID = proxyData.UserName;
              DialogResult result = dialog.ShowDialog();
              if (result == DialogResult.OK)
              {
                // Accepted credentials switch the proxy on with the system proxy, but they are
                // saved only after a probe using them succeeds.
                proxyData.Enabled = true;
                proxyData.UseSystemWebProxy = true;
                proxyData.UserName = dialog.ProxyUserID; ;
                proxyData.Password = dialog.ProxyPassword;
              }
              else
              {
                proxyData.Enabled = orgEnabled;
                proxyData.UseSystemWebProxy = orgUseSystemWebProxy;
                proxyData.UserName = orgUserName;
                proxyData.Password = orgPassword;
                break;
              }
            }
          }

          // Checked on every pass, including right after the credential dialog closes.
          if (!NetworkInterface.GetIsNetworkAvailable())
          {
            break;
          }

          try
          {
            // The return value is discarded; only whether the call throws, and with what status,
            // decides the next step.
            ServiceSupportFactory.Create<IAuthority>().GetScreenAuthority("", "");

            if (proxyAuthenticationRequired)
            {
              ApplicationSettingsDataOperation.GetInstance().Save();
            }
          }
          catch (WebException webex)
          {
            if (webex.Status == WebExceptionStatus.ProtocolError)
            {
              // A ProtocolError carries the server response; only status 407 Proxy Authentication
              // Required leads to another pass, and any other status or error reaches the final
              // break.
              HttpWebResponse response = (HttpWebResponse)webex.Response;
              if (HttpStatusCode.ProxyAuthenticationRequired == response.StatusCode)
              {
                proxyAuthenticationRequired = true;
                continue;
              }
            }
          }
          catch
          {
          }

          break;
        }
        #endregion プロクシー設定
      }
    }
  }
}
