/*
 * Keeps one process-wide cache of text tables keyed by language name, each table mapping a
 * namespace to a StringDictionary of key/text pairs. Load fills or replaces a language's entry,
 * and every GetText-style lookup walks language, namespace and key, returning null at the first
 * miss, with DefaultLanguageName used when no language is given. LoadMaximumWidthTable loads eight
 * languages and then builds an extra table under a pseudo-language name holding, per key, the text
 * TextTableUtil reports as widest. The UnitLog helpers substitute English for some languages.
 */
using System;
using System.Collections.Generic;
using Torvofen.EtubeData;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// 言語ファイルの管理をするクラスです。
    /// </summary>
    public static class TextTableManager
    {
        /// <summary>
        /// Pseudo-language names stored in the same cache as real languages, so
        /// GetText("maximum-width", ...) reads the width table and "id" goes through the normal
        /// Load path.
        /// </summary>
        public const string MaxmumWidthTableLangName = "maximum-width";
        public const string TextKeyIdTableLangName = "id";

        /// <summary>
        /// 言語ファイルをキーにして,該当言語ファイルの内容をメモリに持つ。
        /// </summary>
        private static Dictionary<string, TextTable> db;

        /// <summary>
        /// 規定の言語(<see cref="GetText(string, string)"/>で使われる言語)
        /// </summary>
        static string defaultLanguage; // default language

        #region 静的コンストラクタ
        static TextTableManager()
        {
            db = new Dictionary<string, TextTable>();
            // "en" is only a starting value; the setter accepts any string, and lookups under a
            // language that was never loaded return null.
            DefaultLanguageName = "en"; // 起動後、規定言語は初期化されるので、下限値として"en"をセットしておく。
        }

        #endregion

        #region プロパティ
        /// <summary>
        /// 規定の言語(<see cref="GetText(string, string)"/>で使われる言語)
        /// </summary>
        public static string DefaultLanguageName
        {
            get
            {
                return defaultLanguage;
            }
            set
            {
                defaultLanguage = value;
            }
        }

        #endregion

        /// <summary>
        /// すでにテキストの一覧がメモリにロードされているかを調べる。
        /// </summary>
        /// <param name="langName">言語名(&quot;en&quot;, &quot;zh&quot;, &quot;ja&quot;, &quot;od&quot;)</param>
        /// <returns>すでにロードされていればtrue, そうでなければfalse</returns>
        public static bool IsAlreadyLoaded(string langName)
        {
            // Also true for a language whose Load failed, because Load caches the table before
            // reading it.
            return db.ContainsKey(langName);
        }

        /// <summary>
        /// 指定した言語のテキスト一覧をロードして、TextTableManager上にキャッシュする。<br />
        /// <see cref="GetText"/>などからアクセスが可能になる。
        /// </summary>
        /// <param name="langName">言語名(&quot;en&quot;, &quot;zh&quot;, &quot;ja&quot;, &quot;od&quot;)</param>
        /// <returns></returns>
        public static TextTable Load(string langName)
        {
            // The entry is stored before Load runs, so a failed read still leaves a cached table,
            // holding whatever was read by then, and IsAlreadyLoaded reports true. Calling Load
            // again replaces the entry with a fresh table.
            db[langName] = new TextTable(langName);  // 読み込むべき対象であるとして、<see cref="TextTable"/>のインスタンスを生成する。
            try
            {
                db[langName].Load();
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; the caller always receives the cached table.
                Log.ExceptionLog(ex);
            }
            return db[langName];
        }

        /// <summary>
        /// テキストキーに包括的に更新する必要のあるIDテーブルを生成してリターンする。
        /// </summary>
        /// <returns></returns>
        public static TextTable LoadTextKeyIdTable()
        {
            // Goes through the same path as any language, so read failures are logged, not thrown.
            return Load(TextKeyIdTableLangName);
        }

        /// <summary>
        /// テキストの最大幅テーブルを生成してインスタンスをリターンする。
        /// </summary>
        public static TextTable LoadMaximumWidthTable()
        {
            // 念のため
            string[] langNames = {"en", "fr", "de", "nl", "it", "es", "ja", "zh"};
            // Each language is reloaded even if already cached, replacing its earlier table.
            foreach (string langName in langNames)
            { Load(langName); }

            // 結果を保存する。
            TextTable maxTable = new TextTable(MaxmumWidthTableLangName);
            // Registered before it is filled; this same instance is returned.
            db[MaxmumWidthTableLangName] = maxTable;

            // 対象のオブジェクトを作る。
            using (Control target = new Control())
            {
                // 初期化
                TextTableUtil.Initialize(target);

                // どの言語でも良いが、Keyを知るためにenを使う。
                TextTable enTable = db["en"];

                // すべての名前空間について調べる。
                foreach (string nameSpace in enTable.Keys)
                {
                    // 各keyのテキスト最大幅を各言語で計算して、最大の値を採択する。
                    StringDictionary langText = new StringDictionary();
                    maxTable.Add(nameSpace, langText);
                    // Only namespaces and keys present in the English table are included; keys
                    // found only in other languages are left out.
                    foreach (string key in enTable[nameSpace].Keys)
                    {
                        TextTableUtil.TextTableElement elem = TextTableUtil.GetMaximumPrefferedWidthText(nameSpace, key);

                        langText.Add(key, elem.Text);
                    }
                }
            }
            // 最大幅テーブルを返す。
            return maxTable;
        }

        /// <summary>
        /// 言語ファイルの内容がメモリに保持されているものをすべてクリアする。
        /// </summary>
        public static void Clear()
        {
            // Also drops the width and id tables, since they share the cache.
            db.Clear();
        }

        /// <summary>
        /// 言語ファイルの内容全体を返す。
        /// </summary>
        /// <param name="langName">言語名(&quot;en&quot;, &quot;zh&quot;, &quot;ja&quot;, &quot;od&quot;)</param>
        /// <returns><see cref="TextTable"/></returns>
        public static TextTable GetTextTable(string langName)
        {
            if (db.ContainsKey(langName))
            {
                return db[langName];
            }
            return null;
        }

        /// <summary>
        /// <see cref="DefaultLanguageName"/>で指定された規定の言語をつかって、指定した名前空間とキーに対応したテキストをリターンする。
        /// </summary>
        /// <param name="nameSpace"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetText(string nameSpace, string key)
        {
            return GetText(DefaultLanguageName, nameSpace, key);
        }

        /// <summary>
        /// 指定した言語で、指定した名前空間とキーに対応したテキストをリターンする。
        /// </summary>
        /// <param name="langName"></param>
        /// <param name="nameSpace"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetText(string langName, string nameSpace, string key)
        {
            TextTable table = GetTextTable(langName);
            if (table != null)
            {
                if (table.ContainsKey(nameSpace))
                {
                    StringDictionary sd = table[nameSpace];
                    // StringDictionary stores keys in lowercase, so the key match is
                    // case-insensitive; a null result means the language, namespace or key is
                    // missing.
                    if (sd.ContainsKey(key))
                    {
                        return sd[key];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 特定の名前空間(ChartCommons)から規定の言語で指定された文字を取得する。
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetChartCommonText(string key)
        {
            return GetText(DefaultLanguageName, "ChartCommons", key);
        }

        /// <summary>
        /// 特定の名前空間(Commons)から規定の言語で指定された文字を取得する。
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetCommonText(string key)
        {
            return GetText(DefaultLanguageName, "Commons", key);
        }

        /// <summary>
        /// 特定の名前空間(Commons)から指定の言語で指定された文字を取得する。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="langName"></param>
        /// <returns></returns>
        public static string GetCommonText(string langName, string key)
        {
            return GetText(langName, "Commons", key);
        }

        /// <summary>
        /// 指定された言語と文字列にもとづいて対応するキーを取得する
        /// </summary>
        /// <param name="langName"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string GetKey(string langName, string text)
        {
            TextTable table = GetTextTable(langName);
            // The language must already be loaded; an unknown langName gives a null table and the
            // foreach throws. The first matching text in enumeration order wins, and "" means no
            // match.
            foreach (KeyValuePair<string, StringDictionary> sd in table)
            {
                foreach (System.Collections.DictionaryEntry de in sd.Value)
                {
                    if (de.Value.ToString() == text)
                    {
                        return de.Key.ToString();
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 規定の言語で指定された番号(0-9)に対応する序数を取得する。
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string GetOrdinalNumberText(int number)
        {
            return GetOrdinalNumberText(DefaultLanguageName, number);
        }

        /// <summary>
        /// 指定された言語で指定された番号(0-9)に対応する序数を取得する。
        /// </summary>
        /// <param name="langName"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string GetOrdinalNumberText(string langName, int number)
        {
            // 0–9 map to keys "No0"–"No9" in Commons, e.g. 3 reads "No3"; other numbers, e.g. 12
            // or -1, come back as plain digits. A missing key returns null.
            if (0 <= number && number < 10)
            {
                string key = "No" + number;
                return GetCommonText(langName, key);
            }
            else
            {
                return number.ToString();
            }
        }

        /// <summary>
        /// 名前空間(Commons)からログに出力するのに適切な言語で文字列を取得する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="langName"></param>
        /// <returns></returns>
        public static string GetCommonTextUnitLog(string key, string langName)
        {
            // log出力専用のメソットです。

            switch (langName)
            {
                // Only "zh" is redirected to English here; every other value, "ja" included, reads
                // DefaultLanguageName rather than langName.
                case "zh":
                    return GetCommonText("en", key); // 中国語は英語で取得する
            }
            // それ以外のときは規定の言語で取得する
            return GetCommonText(key);
        }
        /// <summary>
        /// 指定した名前空間から指定した言語で文字列を取得する。ただし、中国語と日本語のとき、言語を英語に固定する。ログ専用のメソット
        /// </summary>
        /// <param name="nameSpace"></param>
        /// <param name="key"></param>
        /// <param name="langName"></param>
        /// <returns></returns>
        public static string GetTextUnitLog(string nameSpace, string key, string langName)
        {
            // 例外適応箇所を増やすには
            // switch文にcaseラベルを入れるだけでよい。
            switch (langName)
            {
                // Both "ja" and "zh" force English; any other langName falls through to
                // DefaultLanguageName, not to its own table.
                case "ja":
                case "zh":
                    return GetText("en", nameSpace, key);
            }
            return GetText(nameSpace, key);
        }
    }
}
