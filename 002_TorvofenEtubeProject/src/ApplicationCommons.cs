/*
 * Keeps process-wide application state in static members and derives the language, culture, text
 * encoding and separators from it. The bike type is read and written through the
 * EtubeDataLinksMain singleton, so both places always share one value. CurrentCulture prefers the
 * main form's culture and otherwise falls back to ApplicationCulture, which maps the saved
 * Language setting (possibly replaced by English in ApplicationLanguageId); the encoding and list
 * separator are then derived from that result. MainForm must be assigned before GetDialogParent is
 * called, and SystemDefaultCulture stays null until SetDefaultCultureInfo has run.
 */
namespace Torvofen.EtubeProject
{
  using Commons;
  using static Torvofen.EtubeData.Constants;
  using Torvofen.EtubeDataLinks;
  using System.Reflection;
  using System.Resources;
  using System.Text;
  using System.Threading;
  using System.Windows.Forms;

  /// <summary>
  /// このアプリケーションの共通情報を格納するクラスです。
  /// </summary>
  public static class ApplicationCommons
  {
    /// <summary>
    /// リソースファイルのベース名を示す文字列です。
    /// </summary>
    private const string ResourceFile = "Torvofen.EtubeProject.Properties.Resources";

    /// <summary>
    /// アプリケーション内リソースのマネージャです。
    /// </summary>
    private static ResourceManager resourceManager = null;

    /// <summary>
    /// アプリケーションのバージョンです。
    /// </summary>
    public static string ApplicationVersion
    {
      get
      {
        // The version is a fixed literal returned on every read, not taken from assembly metadata.
        return "3.3.2";
      }
    }

    /// <summary>
    /// ダイアログの親になる見えないフォームです。
    /// </summary>
    private static Form dialogParentForm = null;

    /// <summary>
    /// アプリケーションのメイン フォームです。
    /// </summary>
    private static Form mainForm = null;

    /// <summary>
    /// このマシンにデフォルトで適用されているローカライズ情報です。
    /// </summary>
    private static System.Globalization.CultureInfo systemDefaultCulture = null;

    /// <summary>
    /// Runs once, before the first use of any member of this class, and overwrites the shared bike
    /// type in EtubeDataLinksMain with a fresh BikeTypeWrapper; a value stored there earlier is
    /// replaced, while later assignments through CurrentBikeType are kept.
    /// </summary>
    static ApplicationCommons()
    {
      ApplicationCommons.CurrentBikeType = new BikeTypeWrapper();
    }

    /// <summary>
    /// この実行で適用され続けている自転車タイプです。
    /// </summary>
    public static BikeTypeWrapper CurrentBikeType
    {
      get
      {
        return EtubeDataLinksMain.Instance.CurrentBikeType;
      }

      set
      {
        EtubeDataLinksMain.Instance.CurrentBikeType = value;
      }
    }

    /// <summary>
    /// この実行で適用され続けているローカライズ情報です。
    /// </summary>
    public static System.Globalization.CultureInfo CurrentCulture
    {
      get
      {
        System.Globalization.CultureInfo result = MainFormManager.MainFormCulture;

        // MainFormCulture is null until the main form side sets one; the culture then comes from
        // the saved Language setting, and since ApplicationCulture always returns a culture, the
        // result here is never null.
        if (result == null)
        {
          result = ApplicationCulture;
        }

        return result;
      }
    }

    /// <summary>
    /// この実行で適用され続けている文字表現エンコーディング方式です。
    /// </summary>
    public static Encoding CurrentCultureEncoding
    {
      get
      {
        // Zero means no mapping: only the neutral names listed below get a code page, e.g. "ja"
        // gives 932; a specific name such as "en-US", or "zh" without a region, falls through to
        // Encoding.Default.
        int codePage = 0;

        switch (ApplicationCommons.CurrentCulture.Name)
        {
          case "nl":
          case "en":
          case "fr":
          case "de":
          case "it":
          case "es":
            codePage = 1252;
            break;

          case "ja":
            codePage = 932;
            break;

          case "zh-CN":
            codePage = 936;
            break;
        }

        if (0 < codePage)
        {
          return Encoding.GetEncoding(codePage);
        }

        return Encoding.Default;
      }
    }

    /// <summary>
    /// この実行で適用され続けている各要素を区切る文字列です。
    /// CSVなどに出力する際の区切り文字として用います。
    /// </summary>
    public static string CurrentCultureListSeparator
    {
      get
      {
        // Comma is used when the current culture has no TextInfo or an empty ListSeparator;
        // otherwise the culture's own separator is returned, so CSV output can change with the
        // language.
        string result = ",";

        if (ApplicationCommons.CurrentCulture.TextInfo != null
            && !string.IsNullOrEmpty(ApplicationCommons.CurrentCulture.TextInfo.ListSeparator))
        {
          result = ApplicationCommons.CurrentCulture.TextInfo.ListSeparator;
        }

        return result;
      }
    }

    /// <summary>
    /// This class only stores these flags; nothing here reads or sets them apart from their
    /// accessors, so each stays false until assigned.
    /// </summary>
    private static bool isFwUpSCS705ToV2_4_0ShowMsg = false;

    /// <summary>
    /// 通知表示の為のフラグ
    /// </summary>
    public static bool IsFwUpSCS705ToV2_4_0ShowMsg
    {
      get
      {
        return isFwUpSCS705ToV2_4_0ShowMsg;
      }
      set
      {
        isFwUpSCS705ToV2_4_0ShowMsg = value;
      }
    }

    private static bool isSucceededToInitializeDuringFwUpSCS705ToV2_4_0 = false;

    /// <summary>
    /// SCS705ファーム更新後にVer2.4.0で初期化されたかのフラグ
    /// </summary>
    public static bool IsSucceededToInitializeDuringFwUpSCS705ToV2_4_0
    {
      get
      {
        return isSucceededToInitializeDuringFwUpSCS705ToV2_4_0;
      }
      set
      {
        isSucceededToInitializeDuringFwUpSCS705ToV2_4_0 = value;
      }
    }

    private static bool isFwUpSWRL70ToV3_0_0ShowMsg = false;

    /// <summary>
    /// 通知表示の為のフラグ
    /// </summary>
    public static bool IsFwUpSWRL70ToV3_0_0ShowMsg
    {
      get
      {
        return isFwUpSWRL70ToV3_0_0ShowMsg;
      }
      set
      {
        isFwUpSWRL70ToV3_0_0ShowMsg = value;
      }
    }

    private static bool isInternetDisconnectionDetected;
    public static bool IsInternetDisconnectionDetected
    {
      get => isInternetDisconnectionDetected;
      set => isInternetDisconnectionDetected = value;
    }

    /// <summary>
    /// アプリケーションのメイン フォームです。
    /// </summary>
    public static Form MainForm
    {
      // Write-only: the stored form is read by GetDialogParent, which uses its Size and Location
      // directly, so it has to be assigned before the first dialog parent is requested.
      set
      {
        mainForm = value;
      }
    }

    /// <summary>
    /// アプリケーションが使用している言語IDをEnum型にして返す
    /// </summary>
    public static Languages ApplicationLanguageId
    {
      // Starts from the saved Language setting and rewrites it only for bike types flagged by
      // IsNoSupportedLangJapanese, and not while the main form boots into bike type selection;
      // during selection the saved language is returned as is.
      get
      {
        Languages retLangId = ApplicationSettingsDataOperation.GetInstance().Data.Language;

        // 日本語非対応の自転車タイプで、メインフォーム起動タイプがバイシクル種別選択画面以外の場合、
        // 対応していない言語は英語に置き換える
        if (BikeTypeExtension.IsNoSupportedLangJapanese(ApplicationCommons.CurrentBikeType.BikeType) &&
          MainFormManager.MainFormBootType != MainFormManager.BootType.BikeTypeSelect)
        {
          // Seven languages pass unchanged; every other value, such as Japanese, Indonesian or
          // PGManual, becomes English. Example: saved Japanese with such a bike type and boot type
          // AppStart returns English, so ApplicationCulture also yields "en".
          if (!retLangId.In(
            Languages.English,
            Languages.German,
            Languages.French,
            Languages.Italian,
            Languages.Spanish,
            Languages.Dutch,
            Languages.SimplifiedChinese))
          {
            retLangId = Languages.English;
          }
        }

        return retLangId;
      }
    }

    /// <summary>
    /// アプリケーションが使用している言語をStringで返す
    /// </summary>
    public static string ApplicationLanguageName
    {
      get
      {
        string retLangName = null;

        // Unlike ApplicationCulture, this returns "zh" rather than "zh-CN" for Simplified Chinese,
        // "id" for Indonesian, and null for a value with no case here.
        switch (ApplicationLanguageId)
        {
          case Languages.Dutch:
            retLangName = "nl";
            break;
          case Languages.English:
            retLangName = "en";
            break;
          case Languages.French:
            retLangName = "fr";
            break;
          case Languages.German:
            retLangName = "de";
            break;
          case Languages.Italian:
            retLangName = "it";
            break;
          case Languages.Japanese:
            retLangName = "ja";
            break;
          case Languages.Spanish:
            retLangName = "es";
            break;
          case Languages.SimplifiedChinese:
            retLangName = "zh";
            break;
          case Languages.Indonesian:
            retLangName = "id";
            break;
          case Languages.PGManual:
            retLangName = "en";
            break;
        }

        return retLangName;
      }
    }

    /// <summary>
    /// アプリケーションが使用している言語に合わせてCultureInfo型にして返す
    /// </summary>
    public static System.Globalization.CultureInfo ApplicationCulture
    {
      get
      {
        string retCultureName = null;

        // Every value not listed, Indonesian and PGManual included, maps to "en", so a culture
        // name is always chosen; "zh-CN" is the name CurrentCultureEncoding matches for code page
        // 936.
        switch (ApplicationLanguageId)
        {
          case Languages.Dutch:
            retCultureName = "nl";
            break;
          case Languages.English:
            retCultureName = "en";
            break;
          case Languages.French:
            retCultureName = "fr";
            break;
          case Languages.German:
            retCultureName = "de";
            break;
          case Languages.Italian:
            retCultureName = "it";
            break;
          case Languages.Japanese:
            retCultureName = "ja";
            break;
          case Languages.Spanish:
            retCultureName = "es";
            break;
          case Languages.SimplifiedChinese:
            retCultureName = "zh-CN";
            break;
          default:
            retCultureName = "en";
            break;
        }

        // GetCultureInfo returns a cached read-only instance, so callers cannot alter the shared
        // culture through this result.
        return System.Globalization.CultureInfo.GetCultureInfo(retCultureName);
      }
    }

    /// <summary>
    /// ポップアップなどの親になる見えないフォームを閉じる
    /// </summary>
    public static void CloseDialogParentForm()
    {
      if (dialogParentForm != null)
      {
        // Closing the form and clearing the reference makes the next GetDialogParent build a new
        // hidden form.
        dialogParentForm.Close();
        dialogParentForm = null;
      }
    }

    /// <summary>
    /// ポップアップなどの親になる見えないフォームを返す
    /// </summary>
    public static Form GetDialogParent()
    {
      // A new form is built when none exists or the previous one was disposed; zero opacity, no
      // border, no control box and no taskbar entry keep it invisible.
      if (dialogParentForm == null || dialogParentForm.IsDisposed)
      {
        dialogParentForm = new Form();
        dialogParentForm.ControlBox = false;
        dialogParentForm.FormBorderStyle = FormBorderStyle.None;
        dialogParentForm.Opacity = 0;
        dialogParentForm.ShowIcon = false;
        dialogParentForm.ShowInTaskbar = false;
      }

      // Each call resyncs with the main form: the size is copied, Show(mainForm) makes the main
      // form its owner, the location is copied after showing, and Hide leaves it invisible but
      // owned, sized and placed like the main form.
      dialogParentForm.Size = mainForm.Size;
      dialogParentForm.Show(mainForm);
      dialogParentForm.Location = mainForm.Location;
      dialogParentForm.Hide();

      return dialogParentForm;
    }

    /// <summary>
    /// アプリケーション内リソースのマネージャを返します。
    /// </summary>
    /// <returns></returns>
    public static ResourceManager GetResourceManager()
    {
      // Created on the first call and reused afterwards; resources are looked up by the
      // ResourceFile base name in this executing assembly.
      if (resourceManager == null)
      {
        // リソースのアセンブリを取得
        Assembly thisApp = Assembly.GetExecutingAssembly();

        resourceManager = new ResourceManager(ResourceFile, thisApp);
      }

      return resourceManager;
    }

    /// <summary>
    /// アプリケーション内で使用するリソースをロードする為の文化情報を設定する
    /// </summary>
    /// <param name="thread"></param>
    /// <returns></returns>
    public static bool SetCulture(Thread thread)
    {
      // Only the thread's UI culture is changed, which drives resource lookup; the thread's
      // formatting culture is left as it was.
      System.Globalization.CultureInfo lorc = ApplicationCommons.CurrentCulture;
      if (lorc != null)
      {
        thread.CurrentUICulture = lorc;
        return true;
      }
      return false;
    }

    /// <summary>
    /// 現在のスレッドに文化情報を設定する
    /// </summary>
    /// <returns></returns>
    public static bool SetCurrentThreadCulture()
    {
      return SetCulture(Thread.CurrentThread);
    }

    /// <summary>
    /// システム・デフォルトの文化情報を記憶する
    /// </summary>
    public static void SetDefaultCultureInfo()
    {
      // A clone of the UI culture at call time is kept, so later SetCulture calls do not change
      // it; Main calls this before any culture is applied, so it holds the system's culture.
      systemDefaultCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Clone() as System.Globalization.CultureInfo;
    }

    public static System.Globalization.CultureInfo SystemDefaultCulture
    {
      get
      {
        return systemDefaultCulture;
      }
    }

    #region 文字列を連結するメソッド

    /// <summary>
    /// 言語に合わせた区切り文字で文字列を連結する。
    /// ・日本語、中国語のときは区切りなしで連結する。
    /// ・その他のときは空白「 」で連結する。
    /// </summary>
    /// <param name="texts">1つ以上の文字列</param>
    /// <returns>連結した文字列</returns>
    public static string CombineText(params string[] texts)
    {
      // The separator follows the main form's language name, not ApplicationLanguageName.
      return ApplicationCommons.CombineText(MainFormManager.MainFormLanguageName, texts);
    }

    /// <summary>
    /// 言語に合わせた区切り文字で文字列を連結する。
    /// ・日本語、中国語のときは区切りなしで連結する。
    /// ・その他のときは空白「 」で連結する。
    /// </summary>
    /// <param name="langName">ローカライズ情報の一部である言語名(string)</param>
    /// <param name="texts">1つ以上の文字列</param>
    /// <returns>連結した文字列</returns>
    public static string CombineText(string langName, string[] texts)
    {
      // Example: texts "A","B" with "ja" give "AB", with "en" give "A B"; an empty array gives an
      // empty string.
      return string.Join(GetSentenceSeparator(langName), texts);
    }

    /// <summary>
    /// 言語に合わせて文章区切り文字を返す
    /// </summary>
    /// <param name="langName">ローカライズ情報の一部である言語名(string)</param>
    public static string GetSentenceSeparator(string langName)
    {
      string ret = null;
      // The separator follows the langName argument.
      switch (langName)
      {
        // Both "zh" (as from ApplicationLanguageName) and "zh-CN" (as a culture name) are matched;
        // any other value, null included, falls to the single space.
        case "ja":
        case "zh":
        case "zh-CN":
          ret = string.Empty; // 日本語・中国語の場合は空白（スペース）無し
          break;
        default:
          ret = " "; // その他の場合は空白（スペース）あり
          break;
      }

      return ret;
    }
    #endregion
  }
}
