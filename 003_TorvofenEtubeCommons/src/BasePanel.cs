/*
 * Base user control that fills control texts from the text table. On construction it records its
 * runtime type's full name as the table namespace, picks a language and lets subclasses register
 * special key handlers. SetControlTextsFromTextTable then walks the control tree twice through
 * EtubeCommon.ApplyRecursive: first assigning each child's Text from the entry keyed by the
 * child's Name, then passing the values for registered special keys to their handlers. Lookups
 * fall back from the panel's namespace through the full names of its base types, and keys in
 * ignoreTextTableKeys are skipped in both passes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torvofen.EtubeData;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    ///  EtubeProject以下に独自コントロール。
    ///  入出力のテキストをアプリ全体で統一的に処理するため、特別な理由がなければ、
    ///  この基底クラスコントロールから派生させて、画面に表示または入力する文字列を1箇所にもつようにしたい。
    /// </summary>
    public class BasePanel : UserControl
    {
        /// <summary>
        /// 専用ハンドラの登録を保持する辞書。この辞書への登録は、事前に行われる必要がある。
        /// </summary>
        protected Dictionary<string, Action<string, string>> specialTextTableKeys;

        /// <summary>
        /// 文字テーブルの言語自動セットの際に処理をスキップするキーリスト。この辞書への登録は、事前に行われる必要がある。
        /// </summary>
        protected List<string> ignoreTextTableKeys;

        /// <summary>
        /// 文字テーブルからテキストを自動セットする際に使用する言語。
        /// </summary>
        private string _textTableLanguage;

        /// <summary>
        /// このコントロールに関連づけられた文字テーブルを、文字テーブルマネージャから特定するための、ネームスペース名
        /// </summary>
        private string _textTableNameSpace;

        /// <summary>
        /// The collections are created before the two virtual calls because those calls run inside
        /// this base constructor, before any derived constructor body, and an override of
        /// InitializeSpecialTextTableKeys adds its entries to specialTextTableKeys.
        /// </summary>
        public BasePanel()
        {
            // ダブルバッファリングを有効にする
            DoubleBuffered = true;
            // コントロールのネームスペース名を取得する
            TextTableNameSpace = GetType().FullName;

            // 専用ハンドラの辞書を初期化する。
            specialTextTableKeys = new Dictionary<string, Action<string, string>>();

            // 文字テーブル言語自動反映スキップ対象キー一覧を初期化する
            ignoreTextTableKeys = new List<string>();

            // コントロール言語を設定
            SetTextTableLanguage();

            // 専用ハンドラを登録する
            InitializeSpecialTextTableKeys();

        }

        /// <summary>
        /// v.1.6 対応 VS2015,VS2017 AutoScaleMode.Dpi→None
        /// </summary>
        public AutoScaleMode AutoScaleMode
        {
            // The getter reports None and the setter discards the value, so assignments made
            // through this type have no effect on scaling.
            get { return AutoScaleMode.None; }
            set { }
        }

        /// <summary>
        /// コントロール言語の設定を行う。
        /// </summary>
        protected virtual void SetTextTableLanguage()
        {
            string lLangName = TextTableManager.DefaultLanguageName;

            // With Dutch as the default language, panels whose full type name contains one of the
            // three names below show English text instead; every other case keeps the default
            // language.
            if (TextTableManager.DefaultLanguageName == "nl")
            {
                if (GetType().FullName.Contains("Torvofen.EtubeProject.WizardView.SwitchCustomize") ||
                    GetType().FullName.Contains("Torvofen.EtubeProject.WizardView.OperationCounter") ||
                    GetType().FullName.Contains("Torvofen.EtubeProject.WizardView.Customize.SusClass"))
                {
                    // これらの画面に対しては、英語を表示するようにする
                    lLangName = "en";
                }
            }
            TextTableLanguage = lLangName;                
        }

        public string TextTableLanguage
        {
            get { return _textTableLanguage; }
            set { _textTableLanguage = value; }
        }

        public string TextTableNameSpace
        {
            get { return _textTableNameSpace; }
            protected set { _textTableNameSpace = value; }
        }

        /// <summary>
        /// Looks up key in the given namespace using the panel's current language; GetLocalText
        /// goes through this override point.
        /// </summary>
        protected virtual string GetText(string nameSpace, string key)
        {

            return TextTableManager.GetText(TextTableLanguage, nameSpace, key);
        }

        /// <summary>
        /// 文字テーブルから、共通キーの文字テーブルを取得する。
        /// </summary>
        /// <param name="key">共通キー</param>
        /// <returns></returns>
        protected virtual string GetCommonText(string key)
        {
            return TextTableManager.GetText(TextTableLanguage, "Commons", key);
        }

        /// <summary>
        /// 文字テーブルから、共通キーで、言語はenの、文字テーブルを取得する。
        /// </summary>
        /// <param name="key">共通キー</param>
        /// <returns></returns>
        protected virtual string GetCommonEnglishText(string key)
        {

            return TextTableManager.GetText("en", "Commons", key);
        }

        protected virtual string GetLocalText(string key)
        {
            return GetText(TextTableNameSpace, key);
        }

        /// <summary>
        /// 該当コントロールのネームスペースで、言語はenの、文字テーブルを取得する。
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected virtual string GetLocalEnglishText(string key)
        {

            return TextTableManager.GetText("en", TextTableNameSpace, key);
        }

        /// <summary>
        /// 初期化時に実行される拡張用メソッド
        /// </summary>
        protected virtual void InitializeSpecialTextTableKeys()
        {
        }

        /// <summary>
        /// 文字テーブルのテキストをコントロールに反映する。
        /// </summary>
        public virtual void SetControlTextsFromTextTable()
        {
            // The first pass starts with this panel as its state, so each control is matched
            // against this panel's tables; the second pass starts with null state because
            // SetSpecialTextsFromTextTable only looks at the target.
            EtubeCommon.ApplyRecursive(
                SetControlTextFromTextTable,
                this,
                this);

            EtubeCommon.ApplyRecursive(
                SetSpecialTextsFromTextTable,
                this,
                null);

        }

        /// <summary>
        /// EtubeCommon.ApplyRecursiveから呼ばれ、コントロール名をキーとして
        /// 文字テーブルのテキストをコントロールに反映する。
        /// スキップ対象キーに含まれるコントロールは処理しない。
        /// </summary>
        /// <param name="target"></param>
        /// <param name="stateObj"></param>
        /// <returns></returns>
        protected virtual object SetControlTextFromTextTable(object target, object stateObj)
        {
            Control lCtrl = target as Control;
            BasePanel thisPanel = stateObj as BasePanel;

            // targetがControlであり、かつstateObjがBasePanelの場合のみ文字テーブルで置き換え
            if (lCtrl != null && thisPanel != null)
            {
                // 文字テーブル言語自動反映スキップ対象キーに含まれている場合はスキップ
                if (thisPanel.ignoreTextTableKeys.Contains(lCtrl.Name))
                {
                    return null;
                }
                
                // 引数のコントロールのキーで、文字テーブルのキーに一致するものがなければ（keyがnullの場合）
                // 置き換えしない
                string key = thisPanel.GetControlTextFromTextTable(lCtrl.Name);
                // A null result means no entry was found in this panel's namespace or in any base
                // namespace, and the control keeps its designer text; an empty string is still
                // assigned.
                if (key != null)
                {
                    lCtrl.Text = key;
                }
            }

            // BasePanelでは続行
            if (target is BasePanel)
            {
                // The returned object goes back to ApplyRecursive: a nested BasePanel yields
                // itself rather than the outer panel, and any other control yields the panel
                // received as state.
                return target;
            }
            else
            {
                return thisPanel;
            }
        }

        /// <summary>
        /// 専用ハンドラに登録されたキーについて、文字テーブルの値（現在の言語と英語）をハンドラに渡す。
        /// スキップ対象キーに含まれるキーは処理しない。
        /// </summary>
        /// <param name="target"></param>
        /// <param name="stateObj"></param>
        /// <returns></returns>
        protected virtual object SetSpecialTextsFromTextTable(object target, object stateObj)
        {
            BasePanel lFrm = target as BasePanel;
            if (lFrm != null)
            {
                foreach (string lKey in lFrm.specialTextTableKeys.Keys)
                {
                    // 文字テーブル言語自動反映スキップ対象キーに含まれている場合はスキップ
                    if (lFrm.ignoreTextTableKeys.Contains(lKey))
                    {
                        continue;
                    }

                    string lValue = lFrm.GetControlTextFromTextTable(lKey);
                    // The English value is fetched for every key that is not skipped, but the
                    // handler runs only when the current-language value exists, and it may then
                    // receive a null English value.
                    string lValueEng = lFrm.GetControlTextFromTextTable("en", lKey);
                    if (lValue != null)
                    {
                        lFrm.specialTextTableKeys[lKey](lValue, lValueEng);
                    }
                }

            }
            return null;
        }

        protected string GetControlTextFromTextTable(string key)
        {
            return GetControlTextFromTextTable(TextTableLanguage, key);
        }

        /// <summary>
        /// RAF-563対応：日本語以外の言語の処理を追加した
        /// </summary>
        /// <param name="key"></param>
        /// <param name="langName"></param>
        /// <returns></returns>
        protected string GetControlTextFromTextTable(string langName, string key)
        {
            // The first lookup uses TextTableNameSpace, while the fallback walk starts from the
            // base type of the runtime type, whatever namespace that property holds.
            string lNameSpaceKey = TextTableNameSpace;
            string lValue = TextTableManager.GetText(langName, TextTableNameSpace, key);
            // 見つからなければ、基底クラスのネームスペースで順に検索する
            System.Type lBaseType = GetType();
            while (lValue == null)
            {

                lBaseType = lBaseType.BaseType;
                // The walk ends once it reaches the type named Control. For a class deriving
                // directly from BasePanel it tries that class, then BasePanel, UserControl,
                // ContainerControl and ScrollableControl, and returns null if none of them has the
                // key.
                if (lBaseType.Name == "Control")
                {
                    break;
                }
                lValue = TextTableManager.GetText(langName, lBaseType.FullName, key);
            }
            return lValue;
        }
    }
}
