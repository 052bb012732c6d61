using System.Text.RegularExpressions;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// 電子取扱説明書と機能アップデート同意書のファイルの置き場所と名前の決まり。
    /// 取扱説明書は "基本名称_バージョン_リビジョン_言語.pdf"（例: HM-EO_3.3.2_2_en.pdf）、
    /// 同意書は "基本名称_リビジョン_言語.pdf"（例: EPM-FunctionUpdateAgreement_3_en.pdf）。
    /// </summary>
    public static class ApplicationManualFile
    {
        /// <summary>
        /// 説明書の置き場所。同意書や同梱の説明書と同じアプリケーションデータのフォルダ。
        /// </summary>
        public static string ManualDirPath
        {
            get { return ApplicationDataDirectory.ApplicationDataDirPath; }
        }

        /// <summary>
        /// ダウンロードする電子取扱説明書の基本名称
        /// </summary>
        public static readonly string[] BaseFileNames = { "HM-EO" };

        /// <summary>
        /// 取扱説明書のファイル名（base, ver, rev, lang）
        /// </summary>
        public static readonly Regex FileNameRegex = new Regex(@"\A(?<base>[^_]+)_(?<ver>[0-9]+(?:\.[0-9]+)*)_(?<rev>[0-9]+)_(?<lang>[A-Za-z]{2}(?:-[A-Za-z]+)?)\.pdf\z", RegexOptions.IgnoreCase);

        /// <summary>
        /// 取扱説明書の検索パターン。{0}: 基本名称、{1}: バージョン、{2}: 言語
        /// </summary>
        public const string FileNameFormatForSearch = "{0}_{1}_*_{2}.pdf";

        /// <summary>
        /// 同意書のファイル名（base, rev, lang）
        /// </summary>
        public static readonly Regex FunctionAgreementFileRegex = new Regex(@"\A(?<base>[^_]+)_(?<rev>[0-9]+)_(?<lang>[A-Za-z]{2}(?:-[A-Za-z]+)?)\.pdf\z", RegexOptions.IgnoreCase);

        /// <summary>
        /// 同意書の検索パターン。{0}: 基本名称、{1}: 言語
        /// </summary>
        public const string FunctionAgreementFormatForSearch = "{0}_*_{1}.pdf";
    }
}
