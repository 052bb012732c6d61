/*
 * Static WinForms helpers built around a pre-order tree walk, ApplyRecursive, that hands each
 * control, menu item and sub-menu item to a callback whose return value becomes the state for that
 * node's children. Three callbacks use it: one resets fonts by UI language and restores button
 * colors, one attaches change-logging handlers under name filters that ILogEventFiltering
 * implementers can rewrite, and one grows buttons to fit their text. The language-to-font map is
 * built lazily on first use and shared by the font methods, including the DataGridView sizing
 * code. The remaining members stand alone: mnemonic text cleanup, a byte-scoring text encoding
 * guess, caller-name lookup from the stack, bitmap copy, crop, resize and region building,
 * drop-down width measurement and a guarded BeginInvoke extension.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// EtubeFormの一覧で使われる箇所の定数を設定する
    /// </summary>
    public static class EtubeCommon
    {
        /// <summary>
        /// 言語依存の既定のフォントファミリー名
        /// </summary>
        private static Dictionary<string, string> languageSpecificFontFamilyName;

        /// <summary>
        /// Pixels added below the measured text height by both FixButtonHeight overloads; a button
        /// shorter than text height plus this margin is grown to exactly that sum.
        /// </summary>
        private const int ButtonTextHeightMargin = 9;

        /// <summary>
        /// フォント生成時に使うGDI文字セット
        /// </summary>
        private const byte DefaultGdiCharSet = 1;

        #region Static function
        /// <summary>
        /// 規定のフォントを各コントロールに適用し、ボタンの色を統一する。
        /// フォントは言語に依存して決まる。
        /// </summary>
        /// <param name="control"></param>
        public static void ApplyDefaultDesign(Control control)
        {
            // The map is built lazily here and in SetDefaultFont(DataGridView); whichever public
            // entry runs first fills it, and nothing clears it afterwards, so later calls reuse
            // the same eight entries.
            if (languageSpecificFontFamilyName == null)
            {
                InitializeLanguageSpecificFontFamily();
            }

            // The language string is the walk state: FixAppearance returns it unchanged, so every
            // node in the tree is styled for the same language.
            ApplyRecursive(FixAppearance, control, GetCurrentLanguageName());
        }


        /// <summary>
        /// ApplyRecursiveAux委譲先
        /// フォントの変更及び、ボタンの色の統一を行う。
        /// </summary>
        /// <param name="target"></param>
        /// <param name="stateObj"></param>
        /// <returns></returns>
        private static object FixAppearance(object target, object stateObj)
        {
            // パラメータ(string)読み込みエラー
            string language = stateObj as string;
            // A state that is not a string stops styling for this node; the same object is
            // returned, so the descendants reach this check too and are skipped as well.
            if (language == null)
            {
                return stateObj;
            }

            Button BtnControl = target as Button;
            if (BtnControl != null)
            {
                // Buttons get the system control color back and visual-style backgrounds
                // re-enabled, so a custom BackColor set earlier is discarded.
                BtnControl.BackColor = SystemColors.Control;
                BtnControl.UseVisualStyleBackColor = true;
            }
            // Runs for every node, Button or not; menu items are not Controls but still pass
            // through the reflection-based font setter below.
            SetDefaultFont(target, language);
            return stateObj;
        }

        /// <summary>
        /// 言語に依存する既定のフォントを設定する
        /// </summary>
        /// <param name="target"></param>
        /// <param name="language"></param>
        private static void SetDefaultFont(object target, string language)
        {
            string fontFamilyName = null;
            // Languages outside the eight mapped keys fall back to Arial, so a UI language such as
            // "ko" still gets a font on this path.
            if (languageSpecificFontFamilyName.ContainsKey(language))
            {
                fontFamilyName = languageSpecificFontFamilyName[language];
            }
            else
            {
                fontFamilyName = "Arial";
            }

            Type type = target.GetType();

            // The Font property is found by reflection so that Control and ToolStripItem targets,
            // which share no base type exposing Font, go through one path; a target without a
            // public instance Font property is left untouched.
            PropertyInfo fontProperty = type.GetProperty("Font", BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField | BindingFlags.SetField);
            if (fontProperty != null)
            {
                // A null current font leaves nothing to copy size and style from, so the target
                // keeps what it has.
                Font tryFont = fontProperty.GetValue(target, null) as Font;
                if (tryFont != null)
                {
                    // Only the family and GDI character set change; size, style, unit and the
                    // vertical flag are copied, e.g. a 9pt Bold font under "ja" becomes MS UI
                    // Gothic 9pt Bold.
                    Font newFont = new Font(fontFamilyName, tryFont.Size, tryFont.Style, tryFont.Unit, DefaultGdiCharSet, tryFont.GdiVerticalFont);
                    fontProperty.SetValue(target, newFont, null);
                }
            }
        }

        /// <summary>
        /// DataGridViewについて規定のフォントを適用する。
        /// フォントは言語依存で決まる。
        /// </summary>
        /// <param name="grid"></param>
        public static void SetDefaultFont(DataGridView grid)
        {
            if (languageSpecificFontFamilyName == null)
            {
                InitializeLanguageSpecificFontFamily();
            }

            // The indexer below has no Arial fallback, so the current language must be one of the
            // eight mapped keys; any other language makes it throw KeyNotFoundException.
            string currentLanguageName = GetCurrentLanguageName();
            string fontFamilyName = languageSpecificFontFamilyName[currentLanguageName];
            // Size, style and unit come from Control.DefaultFont, not from the grid's current
            // font, so a font size set on the grid itself is not carried over.
            Font newFont = new Font(fontFamilyName, Control.DefaultFont.Size, Control.DefaultFont.Style, Control.DefaultFont.Unit, DefaultGdiCharSet);

            // One Font instance is shared by every style assigned below.
            grid.DefaultCellStyle.Font = newFont;
            grid.ColumnHeadersDefaultCellStyle.Font = newFont;
            grid.RowHeadersDefaultCellStyle.Font = newFont;

            // The row template and rows-default styles cover rows added later; the loop below
            // handles rows that already exist with their own styles.
            grid.RowTemplate.DefaultCellStyle.Font = newFont;
            grid.RowsDefaultCellStyle.Font = newFont;

            // Newが生じたときに反映されない問題に対応
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Each existing row's and cell's own style is overwritten, so a font assigned to
                // it earlier does not hide the new grid-wide font.
                if (row.DefaultCellStyle != null && row.DefaultCellStyle.Font != newFont)
                {
                    row.DefaultCellStyle.Font = newFont;
                }
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Style != null && cell.Style.Font != newFont)
                    {
                        cell.Style.Font = newFont;
                    }
                }
            }
        }

        /// <summary>
        /// フォントファミリー名の既定を言語別に初期化する。
        /// </summary>
        private static void InitializeLanguageSpecificFontFamily()
        {
            // Keys are the language part produced by GetCurrentLanguageName, not full culture
            // names such as "ja-JP".
            languageSpecificFontFamilyName = new Dictionary<string, string>();

            languageSpecificFontFamilyName["en"] = "Arial";
            languageSpecificFontFamilyName["fr"] = "Arial";
            languageSpecificFontFamilyName["de"] = "Arial";
            languageSpecificFontFamilyName["nl"] = "Arial";
            languageSpecificFontFamilyName["it"] = "Arial";
            languageSpecificFontFamilyName["es"] = "Arial";
            languageSpecificFontFamilyName["ja"] = "MS UI Gothic";
            languageSpecificFontFamilyName["zh"] = "MS UI Gothic";
        }

        #endregion Default Font

        #region public static method

        /// <summary>
        /// Buttonコントロールの表示高さを調整する。
        /// </summary>
        /// <param name="target"></param>
        /// <param name="g"></param>
        /// <returns></returns>
        public static bool FixButtonHeight(Button target, Graphics g)
        {
            // A null button or Graphics makes this a no-op that reports false.
            if (target != null && g != null)
            {
                // Text is measured wrapped at the button width and rounded up, e.g. a measured
                // 14.2 gives 15, so the required height is 15 + 9 = 24; a 23-pixel button is
                // raised to 24 and true is returned, a 30-pixel one is left alone. The height only
                // grows.
                int stringHeight = (int)Math.Ceiling(g.MeasureString(target.Text, target.Font, target.Width).Height);
                if (target.Height < stringHeight + ButtonTextHeightMargin)
                {
                    target.Height = stringHeight + ButtonTextHeightMargin;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Buttonコントロールの表示高さを調整する。
        /// </summary>
        /// <param name="target"></param>
        /// <param name="stateObj"></param>
        /// <returns></returns>
        private static object FixButtonHeight(object target, object stateObj)
        {
            // Walk-callback form of the public overload: the Graphics travels as the walk state
            // and is returned unchanged, so every descendant button is measured with it while
            // non-button nodes pass through.
            Button btn = target as Button;
            Graphics g = stateObj as Graphics;

            if (btn != null && g != null)
            {
                int stringHeight = (int)Math.Ceiling(g.MeasureString(btn.Text, btn.Font, btn.Width).Height);
                if (btn.Height < stringHeight + ButtonTextHeightMargin)
                {
                    btn.Height = stringHeight + ButtonTextHeightMargin;
                }
            }
            return stateObj;
        }

        /// <summary>
        /// Filter state carried down the tree by SetDefaultLogEvent; the default, AllowDeny with no
        /// names, excludes nothing, so the walk begins by registering every eligible control.
        /// </summary>
        private class FilteringInfo
        {
            public FilteringOrder FilteringOrder { get; set; }
            public string[] ControlNames { get; set; }
            public FilteringInfo()
            {
                this.FilteringOrder = FilteringOrder.AllowDeny;
                this.ControlNames = new string[] { };
            }
        }

        /// <summary>
        /// コントロールが持つ子コントロールについてすべてログ出力用のイベントハンドラの登録を行う。<br />
        /// ただし、<see cref="ILogEventFiltering"/>インターフェースが実装されている場合、<br />
        /// 記してあるルールに沿って、子孫の登録を行う。
        /// </summary>
        /// <param name="control"></param>
        public static void SetDefaultLogEvent(Control control)
        {
            // 起点はForm
            FilteringInfo info = new FilteringInfo();
            // The starting control is judged by this default filter; descendants inherit filters
            // as rewritten by any ILogEventFiltering implementer above them.
            ApplyRecursive(SetDefaultLogEvent, control, info);
        }

        /// <summary>
        /// ApplyRecursiveAuxの呼出先
        /// </summary>
        /// <param name="target"></param>
        /// <param name="stateObj"></param>
        /// <returns></returns>
        private static object SetDefaultLogEvent(object target, object stateObj)
        {
            // MenuStripも一つのControlとして見なされている。
            Control c = target as Control;

            // 起点が登録しなくてよいコントロールだった場合, フィルターの更新も行わない
            FilteringInfo info = stateObj as FilteringInfo; // null例外を起こすのも、含めて、除外対象に
            // ToolStripItems reached through a MenuStrip are not Controls and return here
            // unchanged, so menu items never get logging handlers.
            if (c == null || info == null)
            {
                return stateObj;
            }

            // フィルターを読み込む
            switch (info.FilteringOrder)
            {
                // AllowDeny excludes the listed names and registers everything else; DenyAllow
                // registers only the listed names. Matching is exact on Control.Name.
                case FilteringOrder.AllowDeny:
                    if (info.ControlNames.Contains(c.Name))
                    {
                        // An excluded control returns the incoming filter, so the walk still
                        // descends into its children under the same rules; exclusion does not
                        // prune the subtree.
                        return stateObj;
                    }
                    break;
                case FilteringOrder.DenyAllow:
                    if (!info.ControlNames.Contains(c.Name))
                    {
                        return stateObj;
                    }
                    break;
            }

            // 登録して良いのだったら
            FilteringInfo info2 = info;

            // Handlers are added with +=, so running SetDefaultLogEvent twice on the same tree
            // attaches a second handler and each change is logged twice.
            if (target is RadioButton)
            {
                ((RadioButton)target).CheckedChanged += new EventHandler(RadioButton_CheckedChanged);
            }

            if (target is CheckBox)
            {
                ((CheckBox)target).CheckedChanged += new EventHandler(CheckBox_CheckedChanged);
            }

            if (target is ComboBox)
            {
                ((ComboBox)target).SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
            }

            // ILogEventFilteringが実装されているならば、
            if (target is ILogEventFiltering)
            {
                // 子孫に向かうフィルターを書き換える
                info2 = new FilteringInfo();
                info2.FilteringOrder = ((ILogEventFiltering)target).LogEventFilteringOrder;
                info2.ControlNames = ((ILogEventFiltering)target).LogEventFilteringControlNames;
            }

            return info2;
        }

        /// <summary>
        /// RadioButtonの内容が変化したときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // A sender that is not a RadioButton reaches the logger as null.
            Log.RadioButtonCheckedChangedLog(sender as RadioButton);
        }

        /// <summary>
        /// CheckBoxの内容が変化したときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Log.CheckBoxCheckedChangedLog(sender as CheckBox);
        }

        /// <summary>
        /// ComboBoxの選択が変化したときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Log.ComboBoxSelectedIndexChangedLog(sender as ComboBox);
        }

        #region ApplyRecursive

        /// <summary>
        /// コントロールの中にある子コントロールについて再起的に何らかの処理を行う。<br />
        /// ControlおよびToolStripのコントロールについて、再帰的（反帰的）処理を実行する。
        /// </summary>
        /// <param name="func"></param>
        /// <param name="control"></param>
        /// <param name="stateObj"></param>
        public static void ApplyRecursive(Func<object, object, object> func, Control control, object stateObj)
        {
            // The callback runs on control before any child, and each node's return value is the
            // state passed to all of that node's children; siblings all receive their parent's
            // result, never each other's.
            ApplyRecursiveAux(func, control, stateObj);
        }

        /// <summary>
        /// コントロールの中にある子コントロールについて再起的に何らかの処理を行う。<br />
        /// ControlおよびToolStripのコントロールについて、再帰的な処理を実行する。
        /// </summary>
        /// <param name="func"></param>
        /// <param name="target"></param>
        /// <param name="stateObj"></param>
        private static void ApplyRecursiveAux(Func<object, object, object> func, object target, object stateObj)
        {
            // Pre-order: func sees the parent first, and its result, not the incoming state, is
            // what the children receive.
            object newStateObj = func(target, stateObj);

            // コントロール系はそれ専用のコレクションに子を格納しているので、子を知るにはこの様な処理が必要。
            // MenuStipはそれ自身がコントロールであるので、別の経路を探索する。
            if (target is MenuStrip)
            {
                // MenuStrip is tested before the generic Control branch because its entries live
                // in Items; its Controls collection is therefore not walked.
                MenuStrip menuStrip = target as MenuStrip;
                // Every ToolStripItem of the menu bar is visited, whatever its type.
                foreach (ToolStripItem item in menuStrip.Items)
                {
                    ApplyRecursiveAux(func, item, newStateObj);
                }
            }
            else if (target is ToolStripMenuItem)
            {
                ToolStripMenuItem menuItem = target as ToolStripMenuItem;
                foreach (ToolStripItem item in menuItem.DropDownItems)
                {
                    // Inside drop-downs only ToolStripMenuItem entries are visited; separators,
                    // text boxes and other ToolStripItem kinds are skipped and func never sees
                    // them.
                    ToolStripMenuItem subMenuItem = item as ToolStripMenuItem;
                    if (subMenuItem != null)
                    {
                        ApplyRecursiveAux(func, subMenuItem, newStateObj);
                    }
                }
            }
            else
            {
                // Any other Control descends through Controls; a non-Control object ends its
                // branch after func has run on it.
                Control control = target as Control;
                if (control != null)
                {
                    foreach (Control c in control.Controls)
                    {
                        ApplyRecursiveAux(func, c, newStateObj);
                    }
                }
            }
        }
        #endregion ApplyRecursive

        #region GetLogOccurrenceSiteText
        /// <summary>
        /// コントロールの配置されているFormの名前にもとづいて、
        /// ログに記録する点のテキストを取得する。
        /// </summary>
        /// <remarks>
        /// Controlを引数にした理由は、ToolStripMenuItemなどはButtonやCheckBox以降ItemsPropertyを持っているが、
        /// Parent階層の構造であるTag階層は全く別の構造になってしまう。
        /// </remarks>
        /// <param name="control">Parent階層にそってFormを遡る</param>
        /// <returns></returns>
        public static string GetLogOccurrenceSiteText(Control control)
        {
            // 空のときだけ、それ以外はそのままの文字列をリターンする
            string text = string.Empty;
            // Climbs Parent until a control implementing ILogOccurrenceSite answers; the nearest
            // implementer wins, whether or not it is the form. A null control, or a chain that
            // ends without one, yields an empty string.
            if (control != null)
            {
                if (control is ILogOccurrenceSite)
                {
                    text = ((ILogOccurrenceSite)control).LogOccurrenceSiteText;
                }
                else
                {
                    text = GetLogOccurrenceSiteText(control.Parent);
                }
            }
            return text;
        }
        #endregion GetLogOccurrenceSiteText

        /// <summary>
        /// Order matters: mnemonics go first, then trailing colons, and only then does an escaped
        /// "&amp;&amp;" become a literal "&amp;", so that ampersand is not taken for a mnemonic.
        /// E.g. "Save &amp;&amp; E&amp;xit:" becomes "Save &amp;&amp; Exit:", then "Save &amp;&amp;
        /// Exit", then "Save &amp; Exit"; "ファイル(&amp;F)" becomes "ファイル".
        /// </summary>
        public static string SanitizeControlText(string text)
        {
            string sanitized = RemoveMnemonic(text).TrimEnd(':');
            return sanitized.Replace("&&", "&");
        }

        /// <summary>
        /// Escaped "&amp;&amp;" pairs are dropped first so they cannot be mistaken for a marker;
        /// the character after the first remaining '&amp;' is returned uppercased if it is an ASCII
        /// letter or digit, otherwise null. E.g. "E&amp;xit" gives "X", while "A &amp;&amp; B" and
        /// "Go&amp;" give null.
        /// </summary>
        public static string GetMnemonic(string text)
        {
            // Escape '&&' => ''
            string safe = text.Replace("&&", string.Empty);

            int indexOfMnemonic = safe.IndexOf('&');
            if (0 <= indexOfMnemonic && indexOfMnemonic + 1 < safe.Length)
            {
                char mnemonic = safe[indexOfMnemonic + 1];
                if ((('0' <= mnemonic && mnemonic <= '9') || ('a' <= mnemonic && mnemonic <= 'z') || ('A' <= mnemonic && mnemonic <= 'Z')))
                {
                    return mnemonic.ToString().ToUpper();
                }
            }
            return null;
        }

        /// <summary>
        /// デフォルトのオペレーター記号についての文字列を、
        /// ニーモニック情報とともにすべて削除する。
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RemoveMnemonic(string text)
        {
            // Removes a whole "(&X)" marker, uppercase letters and digits only, before the single
            // '&' pass; a lowercase "(&f)" does not match here and loses only its '&' below,
            // leaving "(f)".
            string newText = Regex.Replace(text, @"\(&[A-Z0-9]\)", ""); // 英数字(&N) => 英数字
            // The lookahead keeps the following character, so only the '&' is removed; an '&'
            // before a space, punctuation or another '&' stays.
            return Regex.Replace(newText, @"&(?=[a-zA-Z0-9])", "");     // &D => D
        }

        /// <summary>
        /// デザイン中かどうかを判別する
        /// </summary>
        public static bool IsDesignMode
        {
            get
            {
                // Either test is enough; the process name is compared after ToLower, so any casing
                // of devenv matches.
                return (LicenseManager.UsageMode == LicenseUsageMode.Designtime) ||
                       (Process.GetCurrentProcess().ProcessName.ToLower() == "devenv");
            }
        }

        /// <summary>内容解析から、コードを切り分ける</summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static System.Text.Encoding DetectEncoding(byte[] bytes)
        {

            // このプログラムは、
            // CodeProject Detect Encoding forC#.NET
            // http://www.codeproject.com/KB/recipes/DetectEncoding.aspx
            // を参照に作られています。

            int length = bytes.Length;

            // UnicodeかShift-JISかを判別
            int unicodeCount = 0;
            // Counts 0x00 bytes, neither first nor last in the array, that follow a byte of 0x7F
            // or less; this count decides between Encoding.Unicode and null below.
            int unicodeNBCount = 0;

            // EUC-JPかShift-JISかを判別
            int euccount = 0;
            int shiftjiscount = 0;

            // UTF-8かShift-JISかを判別
            int utf8count = 0;

            bool isASCII = true;

            for (int i = 0; i < length; i++)
            {
                // Any byte in 0x00–0x06, 0x7F or 0xFF counts here, and once one is seen the method
                // returns below without running the later scans.
                if (bytes[i] <= 0x06 || bytes[i] == 0x7F || bytes[i] == 0xFF)
                {
                    unicodeCount++;

                    if (i < length - 1 && (bytes[i] == 0x00 && 0 < i && bytes[i - 1] <= 0x7F))
                    {
                        unicodeNBCount++;
                    }
                }
            }

            // With such bytes present the result is Encoding.Unicode (UTF-16 little-endian) if at
            // least one qualifying 0x00 was counted, otherwise null; e.g. 41 00 42 00 counts the
            // 0x00 at index 1 after 0x41, giving Unicode.
            if (0 < unicodeCount)
            {
                if (0 < unicodeNBCount)
                {
                    return System.Text.Encoding.Unicode;
                }
                else
                {
                    return null;
                }
            }

            // Second pass looks only for ESC (0x1B): ESC followed by a byte of 0x80 or more
            // returns ASCII, each listed escape sequence returns code page 50220, and the i <
            // length - k tests keep bytes[i + 2] and beyond inside the array.
            for (int i = 0; i < length - 1; i++)
            {
                byte c = bytes[i];
                byte n = bytes[i + 1];

                if (c == 0x1B)
                {
                    if (0x80 <= n)
                    {
                        return System.Text.Encoding.ASCII;
                    }

                    if (i < length - 2 && n == '$' && bytes[i + 2] == '@')
                    {//JIS_0208_1978=new byte[] { 0x1b,0x24,0x40 };
                        return System.Text.Encoding.GetEncoding(50220);
                    }

                    if (i < length - 2 && n == '$' && bytes[i + 2] == 'B')
                    {//JIS_0208_1990=new byte[]{ 0x1b,0x24,0x42 };
                        return System.Text.Encoding.GetEncoding(50220);
                    }

                    if (i < length - 5 && n == '&' &&
                        bytes[i + 2] == '@' && bytes[i + 3] == 0x1B &&
                        bytes[i + 4] == '$' && bytes[i + 5] == 'B')
                    {//JIS_0208_1990_1978=new byte[]{ 0x1b,0x26,0x40,0x1b,0x24,0x42 };
                        return System.Text.Encoding.GetEncoding(50220);
                    }

                    if (i < length - 3 && n == '$' && bytes[i + 2] == '(' &&
                        bytes[i + 3] == 'D')
                    {//JIS_X_0212_1990=new byte[]{ 0x1b,0x24,0x28, 0x44};
                        return System.Text.Encoding.GetEncoding(50220);
                    }

                    if (i < length - 2 && n == '(' &&
                        (bytes[i + 2] == 'B' || bytes[i + 2] == 'J'))
                    {//JIS_X_0201_1976=new byte[]{ 0x1b,0x28,0x4a};
                        return System.Text.Encoding.GetEncoding(50220);
                    }

                    if (i < length - 2 && n == '(' && bytes[i + 2] == 'I')
                    {//JIS_X_0201_1976_Kana=new byte[]{ 0x1b,0x28,0x49};
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                }
            }

            // Shift-JIS-style score: a lead byte in 0x81–0x9F or 0xE0–0xFC followed by a trail
            // byte in 0x40–0x7E or 0x80–0xFC adds 2, and the trail byte is skipped so no byte
            // counts as both lead and trail.
            for (int i = 0; i < length - 1; i++)
            {
                byte com = bytes[i];
                byte next = bytes[i + 1];

                if ((0x81 <= com && com <= 0x9F ||
                     0xE0 <= com && com <= 0xFC) &&
                    (0x40 <= next && next <= 0x7E ||
                     0x80 <= next && next <= 0xFC))
                {
                    // [0x81-0x9F 又は 0xE0-0xFC][0x40-0x7E 又は 0x80-0xFC] の場合はSHIFT_JISらしい
                    shiftjiscount += 2;
                    i++;
                }
            }

            // EUC-style score: two bytes in 0xA1–0xFE add 2, 0x8E plus 0xA1–0xDF adds 2, and 0x8F
            // plus two bytes in 0xA1–0xFE adds 3, skipping the consumed bytes each time.
            for (int i = 0; i < length - 1; i++)
            {
                byte com = bytes[i];
                byte next = bytes[i + 1];

                if (0xA1 <= com && com <= 0xFE &&
                    0xA1 <= next && next <= 0xFE)
                {
                    // 0xA1-0xFE なのでEUCかJIS
                    euccount += 2;
                    i++;
                }
                else if (com == 0x8E && (0xA1 <= next && next <= 0xDF))
                {
                    // 0xA1-0xDF なのでEUCかJIS
                    euccount += 2;
                    i++;
                }
                else if (i < length - 2 && com == 0x8F && (0xA1 <= next && next <= 0xFE) && (0xA1 <= bytes[i + 2] && bytes[i + 2] <= 0xFE))
                {
                    // JIS 0212-1990
                    euccount += 3;
                    i += 2;
                }
            }

            // UTF-8-style score for two- and three-byte sequences only; lead bytes of 0xF0 and
            // above score nothing.
            for (int i = 0; i < length - 1; i++)
            {
                byte com = bytes[i];
                byte next = bytes[i + 1];
                if ((0xC0 <= com && com <= 0xDF) && (0x80 <= next && next <= 0xBF))
                {
                    // 0xC0-0xDFで1バイト目で始まって
                    // 0x80-0xBFで2バイト目の文字コードが続いているならUTF-8であろう。
                    utf8count += 2;
                    i++;
                }
                else if (i < length - 2 && (0xE0 <= com && com <= 0xEF) && (0x80 <= next && next <= 0xBF) && (0x80 <= bytes[i + 2] && bytes[i + 2] <= 0xBF))
                {
                    // 0xE0-0xEFで1バイト目で始まって
                    // 0x80-0xBFで(2-3バイト目の文字コードが続いているならUTF-8であろう。
                    utf8count += 3;
                    i += 2;
                }
            }

            // UTF-8を調べると、SJISやEUC-JPがUTF-8扱いされる危険がある・・・
            // EUC-JPを調べると、SJISがEUC-JP扱いされる危険がある・・・

            if (euccount > shiftjiscount && euccount > utf8count)
            {
                // The three scans run over the whole array independently, and a score must beat
                // both others strictly to decide; any tie, including all zero, falls through to
                // the ASCII check.
                return System.Text.Encoding.GetEncoding(51932);
            }
            else if (shiftjiscount > euccount && shiftjiscount > utf8count)
            {
                return System.Text.Encoding.GetEncoding(932);
            }
            else if (utf8count > euccount && utf8count > shiftjiscount)
            {
                // E.g. E3 81 82 scores Shift-JIS 2 (E3 81, after which the loop ends), EUC 0 and
                // UTF-8 3, so this branch returns UTF-8.
                return System.Text.Encoding.UTF8;
            }

            // どれでもない場合
            for (int i = 0; i < length; i++)
            {
                byte com = bytes[i];

                // Every byte must be printable 0x20–0x7E, so tied text containing tabs or line
                // breaks returns null; an empty array passes vacuously and returns ASCII.
                if (com < 0x20 || 0x7E < com)
                {
                    isASCII = false;
                    break;
                }
            }

            if (isASCII)
            {
                return System.Text.Encoding.ASCII;
            }

            return null;
        }


        /// <summary>
        /// 現在のカルチャのコード名を取得（ハイフンがあれば区切る）
        /// </summary>
        /// <returns>言語名</returns>
        internal static string GetCurrentLanguageName()
        {
            string currentLanguage = string.Empty;
            // Uses CurrentUICulture, not CurrentCulture; e.g. "ja-JP" gives "ja", "zh-CN" gives
            // "zh", and a name without a hyphen such as "en" is returned as is.
            string currentCultureName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

            // Name の中にハイフンが入っているものは、ハイフンより前を言語名とする。
            if (currentCultureName.Contains('-'))
            {
                currentLanguage = currentCultureName.Split('-')[0];
            }
            else
            {
                currentLanguage = currentCultureName;
            }

            return currentLanguage;
        }

        /// <summary>
        /// 呼び出し元メソッド・常に直前の呼び出し元メソッド情報
        /// </summary>
        /// <returns></returns>
        public static string GetCallerName(int stackIndex)
        {
            string callerName = string.Empty;
            // 現在のアセンブリを実行しているコードのスタック情報を取得する（ローカルメソッドを呼ぶと、そちらに関する情報しか持たない）
            StackTrace st = new StackTrace();
            // Frame 0 is GetCallerName itself, so stackIndex 1 names its direct caller and 2 names
            // that method's caller; an index at or past FrameCount returns an empty string.
            if (st != null && stackIndex < st.FrameCount)
            {
                // 現在のメソッドの直接の呼び出し元を取得する
                StackFrame callerFrame = st.GetFrame(stackIndex);

                MethodBase caller = callerFrame.GetMethod(); // メソッド情報もスタック情報も、リフレクションを利用しているので、できないことはない。
                if (caller != null)
                {
                    // 呼び出し元メソッドが属するクラスを取得する
                    if (caller.ReflectedType != null)
                    {
                        // Formatted as TypeName.MethodName without namespace, e.g.
                        // "EtubeCommon.ApplyDefaultDesign".
                        callerName = caller.ReflectedType.Name + "." + caller.Name;
                    }
                    else
                    {
                        callerName = caller.Name;
                    }
                }
            }

            return callerName;
        }

        #region Image
        /// <summary>
        /// 画像を複製する
        ///
        /// Graphic.FromImageを行うと、BMP等のインメモリ処理も軽いが、
        /// PNG、JPG、GIF等のインメモリ処理は重いため
        /// </summary>
        /// <param name="imageFromAssemblyResource"></param>
        /// <returns></returns>
        public static Bitmap CreateCopyImageFrom(Bitmap imageFromAssemblyResource)
        {
            // new Bitmap(width, height) creates an independent 32-bit ARGB bitmap, so the copy no
            // longer depends on the source; the caller owns and disposes both.
            Bitmap dbmp = new Bitmap(imageFromAssemblyResource.Width, imageFromAssemblyResource.Height);
            using (Graphics g = Graphics.FromImage(dbmp))
            {
                // Giving explicit width and height draws the source at its pixel size, whatever
                // resolution it carries.
                g.DrawImage(imageFromAssemblyResource, 0, 0, imageFromAssemblyResource.Width, imageFromAssemblyResource.Height);
            }
            return dbmp;
        }

        /// <summary>
        /// コントロールのスレッドで非同期に実行する。コントロールのハンドルが無い（未作成・破棄済み）場合は何もしない。
        /// </summary>
        public static void BeginInvokeSafety(this Control control, Delegate method)
        {
            // BeginInvoke needs a window handle; a disposed control, or one whose handle has not
            // been created yet, makes this return without queuing, and the delegate never runs.
            if (control.IsDisposed || !control.IsHandleCreated) return;
            control.BeginInvoke(method);
        }

        /// <summary>
        /// 指定した色での透明値をもとに <see cref="Region"/>を作成する。
        /// </summary>
        /// <param name="bmp">glapchis</param>
        /// <param name="transparencyKey"></param>
        /// <returns></returns>
        /// <remarks>
        /// bitmapの内容を分析して内容が不透明である箇所を認識し
        /// その箇所をリージョンに登録する。
        /// </remarks>
        public static Region CreateRegionFromBitmap(Bitmap bmp, Color transparencyKey)
        {
            int width = bmp.Width;
            int height = bmp.Height;
            GraphicsPath path = new GraphicsPath();
            for (int y = 0; y < height; y++)
            {
                // 横１ラインを調べる
                for (int x = 0; x < width; x++)
                {
                    // 透明意外の色ならリージョン範囲に入れる
                    if (bmp.GetPixel(x, y) != transparencyKey)
                    {
                        // Each run of consecutive non-key pixels in a row becomes one 1-pixel-high
                        // rectangle; e.g. row y = 3 of [key, A, A, key] gives x0 = 1, the inner
                        // loop stops at x = 3, and Rectangle(1, 3, 2, 1) is added. The for loop's
                        // x++ then skips x = 3, which is a key pixel, so nothing is missed.
                        int x0 = x;
                        x++;
                        while ((x < width) && bmp.GetPixel(x, y) != transparencyKey)
                        {
                            x++;
                        }

                        path.AddRectangle(new Rectangle(x0, y, x - x0, 1));
                        // 線を引いた後、変数xの位置は線を引いた直後の箇所。（ループ変数の作りがそうなっている）
                    }
                }
            }
            // The path is disposed once the Region has been built from it; the caller owns the
            // returned Region. A bitmap entirely in the key color leaves the path with no
            // rectangles.
            Region rgn = new Region(path);
            path.Dispose();
            return rgn;
        }

        public static Bitmap TrimImage(Image img, Point leftTop, Size size)
        {
            // The result is exactly size; drawing the source at (-X, -Y) puts the source point
            // leftTop on the origin, and any part of the result not covered by the source stays
            // transparent.
            Bitmap trimBmp = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(trimBmp))
            {
                g.DrawImage(img, -leftTop.X, -leftTop.Y);
            }
            return trimBmp;
        }

        /// <summary>
        /// 画像をリサイズする。リサイズは <see cref="InterpolationMode.Bicubic"/>で行う
        /// </summary>
        /// <param name="img">もとになる画像</param>
        /// <param name="width">リサイズする幅</param>
        /// <param name="height">リサイズする高さ</param>
        /// <returns>リサイズした画像</returns>
        public static Bitmap Resize(Image img, int width, int height)
        {
            return Resize(img, width, height, InterpolationMode.Bicubic);
        }

        /// <summary>
        /// 画像をリサイズする。リサイズは指定した内挿補間で行う
        /// </summary>
        /// <param name="img">もとになる画像</param>
        /// <param name="width">リサイズする幅</param>
        /// <param name="height">リサイズする高さ</param>
        /// <param name="interpolationMode">内挿補間</param>
        /// <remarks>
        /// その他の内装補間を行うには<see cref="Graphics.InterpolationMode"/>への<see cref="InterpolationMode"/>をセットして描画を行う
        /// 高価な処理モードと安価な処理モードが存在します。
        /// <para>
        /// 【安価で粗い補間】
        /// <br />NearestNeightbor 
        /// <br />Bilinear
        /// <br />
        /// 【高価できめ細かい補間】
        /// <br />HighQualityBilinear
        /// <br />Default
        /// <br />Bicubic
        /// <br />HighQualityBicubic
        /// </para>
        /// </remarks>
        /// <returns>リサイズした画像</returns>
        public static Bitmap Resize(Image img, int width, int height, InterpolationMode interpolationMode)
        {
            // Stretches the whole source into width × height, so the aspect ratio is not kept; the
            // interpolation mode affects only quality. A zero or negative size makes the Bitmap
            // constructor throw.
            Bitmap dbmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(dbmp))
            {
                g.InterpolationMode = interpolationMode; // 補間する
                g.DrawImage(img, 0, 0, width, height);
            }
            return dbmp;
        }

        /// <summary>
        /// 指定した横幅にリサイズする。縦横比(アスペクト比)は崩れない。リサイズは <see cref="InterpolationMode.Bicubic"/>で行う
        /// </summary>
        /// <param name="img">もとになる画像</param>
        /// <param name="width">リサイズする幅</param>
        /// <returns>リサイズした画像</returns>
        public static Bitmap ResizeByTargetWidth(Image img, int width)
        {
            return ResizeByTargetWidth(img, width, InterpolationMode.Bicubic);
        }

        /// <summary>
        /// 指定した横幅にリサイズする。高さは 縦横比(アスペクト比)にもとづいて計算される。
        /// </summary>
        /// <param name="img">もとになる画像</param>
        /// <param name="width">リサイズする幅</param>
        /// <param name="interpolationMode">内挿補間</param>
        /// <remarks>
        /// その他の内装補間を行うには<see cref="Graphics.InterpolationMode"/>への<see cref="InterpolationMode"/>をセットして描画を行う
        /// 高価な処理モードと安価な処理モードが存在します。
        /// <para>
        /// 【安価で粗い補間】
        /// <br />NearestNeightbor 
        /// <br />Bilinear
        /// <br />
        /// 【高価できめ細かい補間】
        /// <br />HighQualityBilinear
        /// <br />Default
        /// <br />Bicubic
        /// <br />HighQualityBicubic
        /// </para>
        /// </remarks>
        /// <returns>リサイズした画像</returns>
        public static Bitmap ResizeByTargetWidth(Image img, int width, InterpolationMode interpolationMode)
        {
            // Height = truncate(H × width / W); e.g. 640×480 at width 200 gives 480 × 0.3125 =
            // 150. Truncation can reach 0 for very wide images, e.g. 1000×1 at width 10, and
            // Resize then throws.
            int height = (int)(img.Height * ((double)width / (double)img.Width));
            return Resize(img, width, height, interpolationMode);
        }

        /// <summary>
        /// 指定した縦幅にリサイズする。横幅は 縦横比(アスペクト比)にもとづいて計算される。
        /// </summary>
        /// <param name="img">もとになる画像</param>
        /// <param name="height">リサイズする高さ</param>
        /// <returns>リサイズした画像</returns>
        public static Bitmap ResizeByTargetHeight(Image img, int height)
        {
            return ResizeByTargetHeight(img, height, InterpolationMode.Bicubic);
        }

        /// <summary>
        /// 指定した縦幅にリサイズする。横幅は 縦横比(アスペクト比)にもとづいて計算される。
        /// </summary>
        /// <param name="img">もとになる画像</param>
        /// <param name="height">リサイズする高さ</param>
        /// <param name="interpolationMode">内挿補間</param>
        /// <remarks>
        /// その他の内装補間を行うには<see cref="Graphics.InterpolationMode"/>への<see cref="InterpolationMode"/>をセットして描画を行う
        /// 高価な処理モードと安価な処理モードが存在します。
        /// <para>
        /// 【安価で粗い補間】
        /// <br />NearestNeightbor 
        /// <br />Bilinear
        /// <br />
        /// 【高価できめ細かい補間】
        /// <br />HighQualityBilinear
        /// <br />Default
        /// <br />Bicubic
        /// <br />HighQualityBicubic
        /// </para>
        /// </remarks>
        /// <returns>リサイズした画像</returns>
        public static Bitmap ResizeByTargetHeight(Image img, int height, InterpolationMode interpolationMode)
        {
            // Same rule with the axes swapped: width = truncate(W × height / H), e.g. 640×480 at
            // height 120 gives 160.
            int width = (int)(img.Width * ((double)height / (double)img.Height));
            return Resize(img, width, height, interpolationMode);
        }
        #endregion

        #region DataGridView
        /// <summary>
        /// データグリッドのColumnのサイズの調整を行います。
        /// </summary>
        /// <param name="grid">対象のデータグリッド</param>
        /// <param name="fillColumnIndex">FillによってColumnのサイズを調整するならColumnのIndex</param>
        public static void AutoResizeGridColumns(DataGridView grid, int fillColumnIndex)
        {
            // Allows a horizontal scroll bar, so the fill column is never shrunk to fit the client
            // area.
            AutoResizeGridColumns(grid, fillColumnIndex, true);
        }
        public static void AutoResizeGridColumns(DataGridView grid, int fillColumnIndex, bool showHScrollbar)
        {
            int size = grid.Columns.Count;
            // Fonts are reset first, so the AllCells measurement below uses the language font.
            SetDefaultFont(grid);

            // カラムヘッダのスペースによる折り返し対策
            string[] orgheaderText = new string[size];
            int[] columnWidth = new int[size];

            // AutoResizeColumnsで意図しない幅になるColumn
            bool[] isFrozen = null;

            #region (防止策) 強制折り返しを防ぐのAutoResizeColumnsに必要なプロパティ
            // Grid-level auto sizing is turned off so only the per-column modes set below take
            // effect, and header height is fixed so headers cannot grow to wrap text.
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            for (int i = 0; i < size; i++)
            {
                DataGridViewColumn column = grid.Columns[i];

                // Spaces in a header are swapped for '#' while sizing, so AllCells measures the
                // caption as one word and sizes the column for it on a single line; the saved text
                // is put back in the last loop.
                if (column.HeaderText != null && column.HeaderText.Contains(' '))
                {
                    orgheaderText[i] = column.HeaderText;
                    column.HeaderText = column.HeaderText.Replace(' ', '#');
                }
                // Columns from fillColumnIndex onward are unfrozen, so the fill column and those
                // to its right can scroll.
                if (fillColumnIndex <= i) column.Frozen = false;

                #region Set AutoSizeMode to DataGridViewColumn.
                // 防止対策２
                column.MinimumWidth = 40;                                         // 最小幅を指定しておく
                // AllCells makes the grid compute a fitting width, which is read and then fixed,
                // plus 2 pixels, once the mode is back to NotSet; MinimumWidth keeps every column
                // at 40 pixels or more.
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;    // 
                int fitWidth = column.Width;
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;      //  fitWidthを元にして設定する
                column.Width = fitWidth + 2;

                #endregion
            }
            #endregion
            // 各列の幅の合計を（=全体の幅）を計算する
            int totalWidth = 0;
            // Widths of all columns are recorded, but only visible columns add to totalWidth.
            for (int i = 0; i < size; i++)
            {
                columnWidth[i] = grid.Columns[i].Width;

                if (grid.Columns[i].Visible)
                {
                    totalWidth += grid.Columns[i].Width;
                }
            }
            // One pixel per column is held back from the client width; e.g. client 500 with 5
            // columns and a total of 300 gives 300 < 495, so the fill column stretches over the
            // slack. fillColumnIndex must be a valid column index here.
            if (totalWidth < grid.ClientSize.Width - size) // 表示幅よりも表示する文字列の総長が小さいならば,
            {
                grid.Columns[fillColumnIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; // 指定された列に対してFillモードをつける
            }
            for (int i = 0; i < size; i++) // 各列について
            {
                DataGridViewColumn column = grid.Columns[i];
                // Arrange!!
                int fitWidth = column.Width;
                // Reading Width after Fill has sized the column and writing it back under mode
                // None turns the stretched width into a fixed one that later grid resizes do not
                // change.
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None; // Column.Widthを操作して、好きな幅にしたいので、一度自動調整のモードを解除する。
                column.Width = fitWidth;

                if (isFrozen != null && i < isFrozen.Length && isFrozen[i])
                {
                    column.Frozen = true; // 自動調整後に、表示範囲を固定するものを再度指定しなおす
                }

                // Restores headers whose spaces were replaced; the columns keep the widths
                // measured for the '#' version.
                if (orgheaderText[i] != null)
                {
                    column.HeaderText = orgheaderText[i];
                }
            }

            if (!showHScrollbar)
            {
                // 横スクロールバーを出さないように、指定された列の幅を表示領域に合わせる。
                int vScrollBarWidth = 0;
                // The grid's own vertical scroll bar is found among its child controls; its width
                // counts only while visible, and the search stops at the first VScrollBar either
                // way.
                foreach (Control control in grid.Controls)
                {
                    if (control is VScrollBar) { if (control.Visible) { vScrollBarWidth = ((VScrollBar)control).Width; } break; }
                }

                // Shrinks only the fill column, to what remains after the other columns, the
                // scroll bar and one pixel per column; e.g. client 600, 4 columns, total 700,
                // scroll bar 17 and fill column 250 give 600 − 4 − 17 − 450 = 129. The 40-pixel
                // floor can still leave a scroll bar when the other columns are too wide.
                if (grid.ClientSize.Width - size < totalWidth + vScrollBarWidth)
                {
                    DataGridViewColumn column = grid.Columns[fillColumnIndex];
                    // 指定された列以外の列幅の合計
                    int columnBlankWidthAtRight = totalWidth - column.Width;
                    // クライアント領域 - 他の列幅の合計 - スクロールバー幅
                    int columnBlankWidthAtLeft = grid.ClientSize.Width - size - vScrollBarWidth - columnBlankWidthAtRight;

                    // 幅の最低値は 40px とする。
                    column.Width = Math.Max(40, columnBlankWidthAtLeft);
                }
            }
        }

        public static int CalculatePreferredDropDownWidth(DataGridView grid, DataGridViewComboBoxCell comboCell)
        {
            PropertyInfo textGetProperty = null;
            // The DisplayMember PropertyInfo is looked up on the first item that has it and cached
            // in the captured variable, so later items are read through that item type's property;
            // with no DisplayMember, or no such property, ToString is used.
            Func<object, string> getItemText = (comboItem) =>
            {
                if (textGetProperty != null)
                {
                    return textGetProperty.GetValue(comboItem, null) as string;
                }
                else
                {
                    if (!string.IsNullOrEmpty(comboCell.DisplayMember))
                    {
                        Type type = comboItem.GetType();
                        textGetProperty = type.GetProperty(comboCell.DisplayMember);
                        if (textGetProperty != null)
                        {
                            return textGetProperty.GetValue(comboItem, null) as string;
                        }
                    }
                    return comboItem.ToString();
                }
            };

            // セルのStyleにFontの指定があればそれを使い、
            // なければ列のDefaultCellStyle、それもなければgridのFontを使う。
            Font cellFont = null;
            if (comboCell.Style != null && comboCell.Style.Font != null)
            {
                cellFont = comboCell.Style.Font;
            }
            else if (0 <= comboCell.ColumnIndex && grid.Columns[comboCell.ColumnIndex].DefaultCellStyle != null && grid.Columns[comboCell.ColumnIndex].DefaultCellStyle.Font != null)
            {
                cellFont = grid.Columns[comboCell.ColumnIndex].DefaultCellStyle.Font;
            }
            else
            {
                cellFont = grid.Font;
            }

            // Each item is measured unwrapped in the chosen font and rounded up; the width starts
            // at 1, so an empty item list yields 1 plus any scroll bar width.
            using (Graphics g = grid.CreateGraphics())
            {
                int dropDownWidth = 1;
                foreach (object comboItem in comboCell.Items)
                {
                    string itemText = getItemText(comboItem);
                    int fitWdith = (int)Math.Ceiling(g.MeasureString(itemText, cellFont).Width);
                    if (dropDownWidth < fitWdith)
                    {
                        dropDownWidth = fitWdith;
                    }
                }
                // スクロールバーがある場合、
                // スクロールバーによって、現在表示しているItemsの文字列が切れてしまうので、スクロールバー領域を加算する。
                int vScrollBarWidth = (comboCell.MaxDropDownItems < comboCell.Items.Count) ? SystemInformation.VerticalScrollBarWidth : 0;
                // More items than MaxDropDownItems means the list scrolls, so the system scroll
                // bar width is added; e.g. 12 items with MaxDropDownItems 8 adds it, 3 items add
                // nothing.
                return dropDownWidth + vScrollBarWidth;
            }
        }

        /// <summary>
        /// <see cref="DataGridViewComboBoxCell"/>のドロップダウンに適した幅を計算する。
        /// セルにフォントの指定がなければ、既定の言語でフォントの適用を試みる。
        /// </summary>
        /// <param name="comboCell"></param>
        public static int CalculatePreferredDropDownWidth(DataGridViewComboBoxCell comboCell)
        {
            // Same item-text rule as the two-argument overload.
            PropertyInfo textGetProperty = null;
            Func<object, string> getItemText = (comboItem) =>
            {
                if (textGetProperty != null)
                {
                    return textGetProperty.GetValue(comboItem, null) as string;
                }
                else
                {
                    if (!string.IsNullOrEmpty(comboCell.DisplayMember))
                    {
                        Type type = comboItem.GetType();
                        textGetProperty = type.GetProperty(comboCell.DisplayMember);
                        if (textGetProperty != null)
                        {
                            return textGetProperty.GetValue(comboItem, null) as string;
                        }
                    }
                    return comboItem.ToString();
                }
            };

            Font cellFont = null;
            // A cell without its own font is first passed to the reflection-based font setter with
            // the current language; the width is then measured with whatever Style.Font holds
            // afterwards.
            if (comboCell.Style == null || comboCell.Style.Font == null)
            {
                SetDefaultFont(comboCell, GetCurrentLanguageName());
            }

            cellFont = comboCell.Style.Font;

            // The cell must belong to a grid, since the Graphics comes from
            // comboCell.DataGridView. Unlike the two-argument overload, no scroll bar width is
            // added.
            using (Graphics g = comboCell.DataGridView.CreateGraphics())
            {
                int dropDownWidth = 1;
                foreach (object comboItem in comboCell.Items)
                {
                    string itemText = getItemText(comboItem);
                    int fitWdith = (int)Math.Ceiling(g.MeasureString(itemText, cellFont).Width);
                    if (dropDownWidth < fitWdith)
                    {
                        dropDownWidth = fitWdith;
                    }
                }
                return dropDownWidth;
            }
        }
        #endregion
        #endregion public static method
    }
}
