using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Customize;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// ユニットの設定項目1つ。設定画面はこの一覧から入力欄を作る。
    /// </summary>
    public abstract class SettingItem
    {
        protected SettingItem()
        {
            Enabled = true;
            Visible = true;
        }

        /// <summary>設定項目名(キー)</summary>
        public string Name { get; set; }

        /// <summary>表示名</summary>
        public string DisplayName { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        /// <summary>設定の対象となるユニットの仕様</summary>
        public UnitSpec TargetUnit { get; set; }

        public object Tag { get; set; }

        /// <summary>設定値の型</summary>
        public abstract Type ValueType { get; }

        /// <summary>設定値</summary>
        public abstract object SettingValue { get; set; }

        /// <summary>設定値の表示テキスト</summary>
        public abstract string DisplayValueText { get; }

        /// <summary>入力された値が設定値として正しいかどうか</summary>
        public abstract bool ValidateInput(string formattedValue);
    }

    /// <summary>
    /// 選択肢から値を選ぶ設定項目。設定値は選ばれた選択肢の値。
    /// </summary>
    public class SelectableSettingItem : SettingItem
    {
        /// <summary>
        /// 選択肢(値と表示テキスト)
        /// </summary>
        public class SelectionItem
        {
            public SelectionItem(string value, string text)
            {
                Value = value;
                Text = text;
            }

            public string Value { get; private set; }

            public string Text { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }

        public IEnumerable<SelectionItem> Selections { get; set; }

        public SelectionItem SelectedItem { get; set; }

        /// <summary>ガイド表示の前景(押すボタン)</summary>
        public GuideInfo FrontGuideInfo { get; set; }

        /// <summary>ガイド表示の背景(ユニットの図)</summary>
        public GuideInfo BackGuideInfo { get; set; }

        public override Type ValueType
        {
            get { return typeof(string); }
        }

        public override object SettingValue
        {
            get { return SelectedItem == null ? null : SelectedItem.Value; }
            set
            {
                string text = value == null ? null : value.ToString();
                SelectedItem = Selections.FirstOrDefault(s => s.Value == text);
            }
        }

        public override string DisplayValueText
        {
            get { return SelectedItem == null ? string.Empty : SelectedItem.Text; }
        }

        public override bool ValidateInput(string formattedValue)
        {
            return Selections.Any(s => s.Text == formattedValue);
        }
    }

    /// <summary>
    /// 文字列を入力する設定項目。
    /// </summary>
    public class TextSettingItem : SettingItem
    {
        private string text = string.Empty;

        public override Type ValueType
        {
            get { return typeof(string); }
        }

        public override object SettingValue
        {
            get { return text; }
            set { text = value == null ? string.Empty : value.ToString(); }
        }

        public override string DisplayValueText
        {
            get { return text; }
        }

        public override bool ValidateInput(string formattedValue)
        {
            return formattedValue != null;
        }
    }
}
