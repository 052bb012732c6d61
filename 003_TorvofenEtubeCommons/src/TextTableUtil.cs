/*
 * Measures how wide each text-table entry renders in a fixed set of languages and writes the
 * widest variant of each entry to a file. Initialize must run first: it stores the control that
 * Graphics objects are created from and builds the per-language font map that measuring reads.
 * OutputPrefferedWidth takes every namespace/key pair found in the English table, gathers that
 * pair's text in each language, and measures each text in its language's font. It writes the
 * widest one as a tab-separated line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeData;
using System.Windows.Forms;
using Commons;
using System.Drawing;
using System.IO;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// テキストテーブルの表示だけに使用されます。
    /// </summary>
    public static class TextTableUtil
    {
        /// <summary>
        /// Graphicsクラスを生成するために使用されます。
        /// </summary>
        private static Control controlForGraphics;

        /// <summary>
        /// 言語名から、その言語で適応するフォントへのマッピングを表す辞書。
        /// </summary>
        private static IDictionary<string, Font> langName2Font;

        /// <summary>
        /// 言語名の一覧。
        /// </summary>
        private static IEnumerable<string> LanguageNames
        {
            get
            {
                // A new array is built on every read. Its order is also MaxBy's tie-break order,
                // so when two widths are equal, the language listed first wins.
                return new string[] { "en", "fr", "de", "nl", "it", "es", "ja", "zh" };
            }
        }

        /// <summary>
        /// Graphicsクラスを生成するために使用されるControlを設定します。
        /// </summary>
        /// <param name="c">Graphicsが生成で使用されるコントロール。</param>
        public static void Initialize(Control c)
        {
            // The control stored here and the font map built next must both exist before any width
            // is measured, because GetPrefferedTextWidth creates its Graphics from this control
            // and GetDefaultFont reads the map.
            controlForGraphics = c;
            InitializeFontSet();
        }

        /// <summary>
        /// テキストテーブルから最大幅（ドット単位）のテキストを抽出し、ファイルに数行出力します。
        /// </summary>
        /// <param name="filePath">출력하는 대상.</param>
        public static void OutputPrefferedWidth(string filePath)
        {
            // The StreamWriter creates or overwrites the file at filePath, and the using block
            // closes it even if a lookup throws partway through.
            using (var writer = new StreamWriter(filePath))
            {
                var nameSpaceAndKeys = GetNameSpaceAndKeys();
                foreach (var nameSpaceAndKey in nameSpaceAndKeys)
                {
                    var nameSpace = nameSpaceAndKey.Item1;
                    var key = nameSpaceAndKey.Item2;

                    var maximumLengthText = GetMaximumLengthText(nameSpace, key);
                    // Each pair is measured in all eight languages; GetMaximumPrefferedWidthText
                    // explains how the winner is chosen.
                    var maximumPrefferedWidthText = GetMaximumPrefferedWidthText(nameSpace, key);
                    // For example, when the German text of Main.Form and Title is widest, the line
                    // is Main.Form, Title, de and the text, separated by tabs, with each newline
                    // shown as @@ so the record stays on one line.
                    var line = String.Format("{0}\t{1}\t{2}\t{3}",
                        maximumPrefferedWidthText.NameSpace, maximumPrefferedWidthText.Key,
                        maximumPrefferedWidthText.LanguageName, maximumPrefferedWidthText.TextWithNewLineEscape);

                    writer.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// 名前空間、Keyの組の一覧を取得します。
        /// </summary>
        /// <returns>名前名、Keyの組の一覧。</returns>
        static IEnumerable<EtubeTuple<string, string>> GetNameSpaceAndKeys()
        {
            // Only the English table supplies the pairs, so an entry that exists only in another
            // language is never reported.
            var textTable = TextTableManager.GetTextTable("en");
            var text = textTable.GetSourceText();
            // Both "\n" and "\r\n" end a row, and blank rows are dropped.
            var lines = text.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                // Only the first tab splits the row. elements[0] is the dotted id, the rest is not
                // read here, and rows without a tab are skipped.
                var elements = line.Split(new char[] { '\t' }, 2);
                if (elements.Length == 2)
                {
                    // The id splits at its last dot, so "Main.Form.Title" gives namespace
                    // "Main.Form" and key "Title". Leading whitespace is trimmed from the
                    // namespace and trailing whitespace from the key.
                    var index = elements[0].LastIndexOf('.');
                    var nameSpace = elements[0].Substring(0, index).TrimStart();
                    // length counts the characters after the last dot. An id that ends in a dot
                    // gives 0 and is skipped.
                    var length = elements[0].Length - index - 1;
                    if (0 < length)
                    {
                        var key = elements[0].Substring(index + 1, length).TrimEnd();
                        // Pairs are yielded lazily, so the table is read and split again each time
                        // the sequence is enumerated.
                        yield return EtubeTuple.Create(nameSpace, key);
                    }
                }
            }
        }

        /// <summary>
        /// テキストテーブルの要素を表します。
        /// </summary>
        public class TextTableElement
        {
            /// <summary>
            /// テキストテーブルの名前空間を取得または設定します。
            /// </summary>
            public string NameSpace { get; set; }

            /// <summary>
            /// テキストテーブルのKeyを取得または設定します。
            /// </summary>
            public string Key { get; set; }

            /// <summary>
            /// テキストテーブルの言語名を取得または設定します。
            /// </summary>
            public string LanguageName { get; set; }

            /// <summary>
            /// テキストテーブルのテキスト情報を取得または設定します。
            /// </summary>
            public string Text { get; set; }

            /// <summary>
            /// テキストテーブルのテキスト情報の改行文字を＠＠に変換して取得または設定します。
            /// </summary>
            public string TextWithNewLineEscape { get; set; }

            /// <summary>
            /// 人が読める形式の文字列表現を返します。
            /// </summary>
            /// <returns>人が読める形式の文字列。</returns>
            public override string ToString()
            {
                return String.Format("<{0}.{1} ({2}) {3}>", NameSpace, Key, LanguageName, Text);
            }
        }

        /// <summary>
        /// 名前空間 + Key で指定されたテキストテーブルのテキストの中で、もっとも表示が長くなるTextTableElementを返します。
        /// </summary>
        /// <param name="nameSpace">名前名。</param>
        /// <param name="key">指定されたテキストテーブルのKey。</param>
        /// <returns>最長のTextTableElement。</returns>
        public static TextTableElement GetMaximumPrefferedWidthText(string nameSpace, string key)
        {
            var elements = GetAllLanguageTexts(nameSpace, key);
            return MaxBy(elements, elem =>
            {
                Font font = GetDefaultFont(elem.LanguageName);
                // The escaped text is measured, so a multi-line entry counts as one long line with
                // @@ in place of each newline.
                return GetPrefferedTextWidth(elem.TextWithNewLineEscape, font);
            });
        }

        /// <summary>
        /// 名前空間 + Key で指定されたテキストテーブルのテキストの中で、もっとも長いTextTableElementを返します。
        /// </summary>
        /// <param name="nameSpace">名前名。</param>
        /// <param name="key">指定されたテキストテーブルのKey。</param>
        /// <returns>最長のTextTableElement。</returns>
        private static TextTableElement GetMaximumLengthText(string nameSpace, string key)
        {
            var elements = GetAllLanguageTexts(nameSpace, key);
            // This compares raw character counts and ignores font and rendering.
            return MaxBy(elements, elem => elem.Text.Length);
        }

        /// <summary>
        /// 名前空間 + Key で指定されたテキストテーブルの辞書の全ての言語のTextTableElementを列挙します。
        /// </summary>
        /// <param name="nameSpace">名前名。</param>
        /// <param name="key">指定されたテキストテーブルのKey。</param>
        /// <returns>全ての言語のTextTableElementの列挙。</returns>
        static IEnumerable<TextTableElement> GetAllLanguageTexts(string nameSpace, string key)
        {
            foreach (var langName in LanguageNames)
            {
                var text = TextTableManager.GetText(langName, nameSpace, key);
                // Only Environment.NewLine is replaced, which is "\r\n" on Windows, so a lone "\n"
                // stays in the escaped text.
                yield return new TextTableElement
                {
                    NameSpace = nameSpace,
                    Key = key,
                    LanguageName = langName,
                    Text = text,
                    TextWithNewLineEscape = text.Replace(Environment.NewLine, "@@"),
                };
            }
        }

        /// <summary>
        /// ソーステーブルのコレクションから、提供される条件の場所に基づいて、最大値を持つ要素を返します。
        /// </summary>
        /// <returns>すべての項目の最大値を含む、ソーステーブルの要素。</returns>
        /// <param name="source">最大値を決定するソース テーブル。</param>
        /// <param name="selector">実行するキー セレクター関数。</param>
        /// <typeparam name="T">ソースの要素のタイプ。</typeparam>
        /// <typeparam name="U">ソースの最大化要素。</typeparam>
        static T MaxBy<T, U>(IEnumerable<T> source, Func<T, U> selector)
            where U : IComparable<U>
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // An empty source has no maximum, so it is rejected instead of returning default(T).
            if (!source.Any())
            {
                throw new ArgumentOutOfRangeException("source");
            }

            // source is enumerated up to three times (Any, First and the loop). With a lazy source
            // such as GetAllLanguageTexts, each pass repeats the lookups and builds new element
            // objects.
            T maxElem = source.First();
            var maxKey = selector(maxElem);
            foreach (var elem in source)
            {
                var key = selector(elem);
                // Only a strictly greater key replaces the current maximum, so ties keep the
                // earliest element.
                if (maxKey.CompareTo(key) < 0)
                {
                    maxElem = elem;
                    maxKey = key;
                }
            }
            return maxElem;
        }

        /// <summary>
        /// テキストを表示するために必要な幅を取得します。
        /// </summary>
        /// <param name="text">検索するテキスト。</param>
        /// <param name="font">表示に適応するフォント。</param>
        /// <returns>テキストを表示するために必要な幅。</returns>
        private static int GetPrefferedTextWidth(string text, Font font)
        {
            using (Graphics graphics = controlForGraphics.CreateGraphics())
            {
                // The fractional width is rounded up, so 57.2 becomes 58.
                SizeF size = graphics.MeasureString(text, font);
                return (int)Math.Ceiling(size.Width);
            }
        }

        #region フォントセット関連

        /// <summary>
        /// フォントセットを初期化します。
        /// </summary>
        private static void InitializeFontSet()
        {
            langName2Font = new Dictionary<string, Font>();
            // Size, style and unit are copied from Control.DefaultFont, so the two fonts differ
            // only in family.
            langName2Font["en"] = new Font(GetFontFamilyName("en"), Control.DefaultFont.Size, Control.DefaultFont.Style, Control.DefaultFont.Unit, 1);
            langName2Font["ja"] = new Font(GetFontFamilyName("ja"), Control.DefaultFont.Size, Control.DefaultFont.Style, Control.DefaultFont.Unit, 1);
            // Chinese reuses the same Font instance as Japanese.
            langName2Font["zh"] = langName2Font["ja"];

            // Each remaining language in LanguageNames (fr, de, nl, it, es) shares the English
            // Font instance, so every listed name gets an entry.
            foreach (var langName in LanguageNames)
            {
                if (langName2Font.ContainsKey(langName))
                {
                    continue;
                }
                langName2Font[langName] = langName2Font["en"];
            }
        }

        /// <summary>
        /// 指定された言語に対応するフォントを取得します。
        /// </summary>
        /// <param name="langName">言語名。</param>
        /// <returns>取得されたフォント。</returns>
        private static Font GetDefaultFont(string langName)
        {
            // The dictionary indexer throws KeyNotFoundException for any name outside
            // LanguageNames.
            return langName2Font[langName];
        }

        /// <summary>
        /// 指定された言語に対応するフォントファミリを取得します。
        /// </summary>
        /// <param name="langName">言語名。</param>
        /// <returns>取得されたフォントファミリ。</returns>
        private static string GetFontFamilyName(string langName)
        {
            // Japanese and Chinese get one family; any other name, including an unknown one, takes
            // the default case.
            switch (langName)
            {
                case "ja":
                case "zh":
                    return "MS UI Gothic";

                default:
                    return "Arial";
            }
        }

        #endregion
    }
}
