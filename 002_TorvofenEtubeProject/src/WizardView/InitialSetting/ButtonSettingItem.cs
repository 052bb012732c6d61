/*
 * A setting item for an in-app button. Its value is an untyped object kept in a public field, its
 * display text comes from a delegate supplied by the caller, and its input check accepts any text.
 */
using System;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    /// <summary>
    /// 機器タイプ固有設定用のin-appボタン用の設定項目クラス。
    /// SETボタンが設定されたとき、このクラスのClickHandlerプロパティで設定されたハンドラメソッドが呼ばれる。
    /// </summary>
    public class ButtonSettingItem : SettingItem
    {
        public object settingValue;

        /// <summary>
        /// 対象になったクリックイベントのデリゲート。
        /// </summary>
        public Action<ButtonSettingItem> ClickHandler { get; set; }

        /// <summary>
        /// 表示テキスト生成デリゲート。
        /// 引数は、自分自身。
        /// </summary>
        public Func<ButtonSettingItem, string> DisplayTextFunc { get; set; }

        public override Type ValueType
        {
            get { return typeof(object); }
        }

        public override object SettingValue
        {
            get
            {
                return this.settingValue;
            }
            set
            {
                this.settingValue = value;
            }
        }

        public override string DisplayValueText
        {
            // DisplayTextFunc must be assigned before this property is read. It is called again on
            // every read, with this item as its argument.
            get { return DisplayTextFunc(this); }
        }


        public override bool ValidateInput(string formattedValue)
        {
            return true;
        }
    }
}
