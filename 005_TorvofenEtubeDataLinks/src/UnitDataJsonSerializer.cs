/*
 * Turns a list of unit data into one JSON text by writing an XML tree to the JSON writer from
 * System.Runtime.Serialization.Json, where each element's type attribute says whether it becomes
 * an object, array, string, number or null. Serialize stores the power-meter flag in a field and
 * opens the writer, then calls down a fixed chain: document, root object, common setting items,
 * then the unit_data array with one object per unit. Each unit object holds its unit setting items
 * directly, followed by one nested object per category in a set order. WriteValueTo picks how each
 * item value is written and calls itself again for arrays and nested item lists. The result is a
 * single object such as {"output_date_time":"...", ..., "unit_data":[{...},{...}]}.
 */
namespace Torvofen.EtubeDataLinks
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Xml;

    public class UnitDataJsonSerializer
    {
        /// <summary>
        /// The JSON writer expects the outermost element to be named "root"; it turns into the
        /// top-level JSON object.
        /// </summary>
        private const string rootElementName = "root";
        private const string unitDataElementName = "unit_data";
        /// <summary>
        /// Children of an element typed "array" must be named "item"; the JSON writer turns each
        /// one into an array entry and drops the name.
        /// </summary>
        private const string itemElementName = "item";
        private const string typeAttributeName = "type";
        private const string arrayTypeAttributeValue = "array";
        private const string objectTypeAttributeValue = "object";
        private const string stringTypeAttributeValue = "string";
        private const string numberTypeAttributeValue = "number";
        private const string nullTypeAttributeValue = "null";
        /// <summary>
        /// Set by each Serialize call before anything is written, and read only by
        /// WriteCommonSettingTo, so it holds the flag of the most recent call.
        /// </summary>
        private bool isPowerMeter;

        #region Data Serialization Overrideds
        /// <summary>
        /// 入力されたユニットデータリストのJSON形式を取得します。
        /// </summary>
        /// <param name="units">シリアライズ対象のユニット</param>
        /// <param name="_isPowerMeter">パワーメーター用の共通設定を出力する場合は true</param>
        /// <returns>ダウンロード設定情報ファイルデータの<c>JSon</c>形式データを取得します。</returns>
        public string Serialize(IEnumerable<UnitData> units, bool _isPowerMeter)
        {
            // An empty list gives an empty string, not "{}" and not a document holding only common
            // settings. Count() walks the sequence once here, and the sequence is walked again
            // when the units are written.
            if (units.Count() == 0)
                return string.Empty;
            this.isPowerMeter = _isPowerMeter;
            using (var stream = new MemoryStream())
            {
                // The writer is created with the stream only, so it writes UTF-8, which matches
                // the decoding below.
                using (var writer = JsonReaderWriterFactory.CreateJsonWriter(stream))
                {
                    this.WriteDocumentTo(writer, units);
                }
                // This runs after the writer's using block, so the writer has been disposed and
                // its buffered output flushed into the stream before ToArray copies it.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// XMLライターにドキュメント文書を出力します。
        /// </summary>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="units">出力対象ユニットデータリスト</param>
        protected virtual void WriteDocumentTo(XmlDictionaryWriter writer, IEnumerable<UnitData> units)
        {
            // WriteStartDocument and WriteEndDocument bracket the root element and add no JSON
            // text of their own.
            writer.WriteStartDocument();
            this.WriteRootTo(writer, units);
            writer.WriteEndDocument();
        }

        /// <summary>
        /// XMLライターにドキュメント文書中の<c>root</c>要素を出力します。
        /// </summary>
        /// <remarks>
        /// <List type="table">
        /// <listheader><term>出力XML</term><description>ルート要素情報</description></listheader>
        /// <item><term>root</term><description>ルート要素です。</description></item>
        /// <item><term>root/@type</term><description>ルート要素のデータタイプです。``object''</description></item>
        /// </List>
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="units">出力対象ユニットデータリスト</param>
        protected virtual void WriteRootTo(XmlDictionaryWriter writer, IEnumerable<UnitData> units)
        {
            writer.WriteStartElement(rootElementName);
            // The type attribute has to follow WriteStartElement directly, before any child
            // element, because the writer reads it to decide whether to open "{" or "[".
            writer.WriteAttributeString(typeAttributeName, objectTypeAttributeValue);
            this.WriteRootElementTo(writer, units);
            writer.WriteEndElement();
        }

        /// <summary>
        /// XMLライターにルート要素文書中の子要素を出力します。
        /// </summary>
        /// <remarks>
        /// 共通設定の項目を出力した後、ユニットデータリストを出力します。
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="units">出力対象ユニットデータリスト</param>
        protected virtual void WriteRootElementTo(XmlDictionaryWriter writer, IEnumerable<UnitData> units)
        {
            // Common settings come first, so their keys sit at the top level of the root object
            // ahead of the "unit_data" key.
            this.WriteCommonSettingTo(writer);
            this.WriteUnitDataTo(writer, units);
        }

        /// <summary>
        /// XMLライターに共通設定の各項目をルート要素の子要素として出力します。
        /// </summary>
        /// <param name="writer">出力先XMLライター</param>
        private void WriteCommonSettingTo(XmlDictionaryWriter writer)
        {
            IEnumerable<UnitDataDefinitionItem> enumerable;

            // True selects the common setting list built by the power-meter factory method; false
            // uses the shared CommonSettingDefinition list.
            if (this.isPowerMeter) {
                enumerable = UnitDataDefinitions.CreateFcR9100PUnitDataDefinitionCommonSetting();
            } else {
                enumerable = UnitDataDefinitions.CommonSettingDefinition;
            }

            foreach (UnitDataDefinitionItem commonSettingDefinition in enumerable)
            {
                directComplate(commonSettingDefinition, writer);
            }
        }

        /// <summary>
        /// UnitDataDefinitionItemからUnitDataItemに変換してシリアライザーを呼び出す
        /// </summary>
        /// <param name="udItem">変換元の定義項目</param>
        /// <param name="writer">出力先XMLライター</param>
        private void directComplate(UnitDataDefinitionItem udItem, XmlDictionaryWriter writer)
        {
            // Common settings belong to no unit, so the definition's GetUnitData delegate is
            // called with null and its return value becomes the item value.
            UnitDataItem unitDataCommonSettingItem = new UnitDataItem()
            {
                Category = udItem.Category,
                Name = udItem.Name,
                Value = udItem.GetUnitData.Invoke(null)
            };
            // Passes through the same item writer as unit items, so common values follow the same
            // type rules in WriteValueTo.
            this.WriteUnitDataItemTo(writer, unitDataCommonSettingItem);
        }


        /// <summary>
        /// XMLライターに各ユニットデータ文書中の子要素を出力します。
        /// </summary>
        /// <remarks>
        /// <List type="table">
        /// <listheader><term>出力XML</term><description>ユニットデータリストのルート要素情報</description></listheader>
        /// <item><term>root/unit_data</term><description>ユニットデータリストのルート要素です。</description></item>
        /// <item><term>root/unit_data/@type</term><description>ユニットデータリストのデータタイプです。``array''</description></item>
        /// <item><term>...</term><description>ユニットデータリストの子要素です。</description></item>
        /// </List>
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="units">出力対象ユニットデータリスト</param>
        private void WriteUnitDataTo(XmlDictionaryWriter writer, IEnumerable<UnitData> units)
        {
            // Opens the "unit_data" key as a JSON array; each unit below becomes one "item"
            // element and so one array entry, in the order the sequence gives.
            writer.WriteStartElement(unitDataElementName);
            writer.WriteAttributeString(typeAttributeName, arrayTypeAttributeValue);
            foreach (UnitData unit in units)
            {
                this.WriteUnitDataTo(writer, unit);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// XMLライターに各ユニットデータの文書を出力します。
        /// </summary>
        /// <remarks>
        /// <List type="table">
        /// <listheader><term>出力XML</term><description>ユニットデータのルート要素情報</description></listheader>
        /// <item><term>root/unit_data/item</term><description>各ユニットデータのルート要素です。</description></item>
        /// <item><term>root/unit_data/item/@type</term><description>各ユニットデータのデータタイプです。``object''</description></item>
        /// <item><term>...</term><description>各ユニットデータのルート要素子要素です。</description></item>
        /// </List>
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="unit">シリアライズ対象のユニット</param>
        private void WriteUnitDataTo(XmlDictionaryWriter writer, UnitData unit)
        {
            // Each unit is one object in the array; for example two units give
            // "unit_data":[{...},{...}].
            writer.WriteStartElement(itemElementName);
            writer.WriteAttributeString(typeAttributeName, objectTypeAttributeValue);
            // Unit setting items go straight into the unit object with no wrapping key, unlike the
            // categories that follow.
            this.WriteUnitSettingTo(writer, unit);
            // Categories are written in this fixed order; a category the unit does not have is
            // skipped and leaves no key in the output.
            this.WriteUnitDataCategoryTo(writer, UnitDataCategories.ConnectionSetting, unit);
            this.WriteUnitDataCategoryTo(writer, UnitDataCategories.Setting, unit);
            this.WriteUnitDataCategoryTo(writer, UnitDataCategories.Setting1, unit);
            this.WriteUnitDataCategoryTo(writer, UnitDataCategories.Setting2, unit);
            this.WriteUnitDataCategoryTo(writer, UnitDataCategories.UseHistory, unit);
            this.WriteUnitDataCategoryTo(writer, UnitDataCategories.FailureHistory, unit);
            writer.WriteEndElement();
        }

        /// <summary>
        /// XMLライターにユニット情報カテゴリの各項目を出力します。
        /// </summary>
        /// <remarks>
        /// カテゴリ要素は作らず、各項目をユニットデータ要素の子要素として直接出力します。
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="unit">シリアライズ対象のユニット</param>
        private void WriteUnitSettingTo(XmlDictionaryWriter writer, UnitData unit)
        {
            // A unit without the unit setting category gets no keys from this step; the categories
            // below may still be written.
            if (!(unit.HasCategory(UnitDataCategories.UnitSetting)))
                return;

            unit.ForEachCategory(UnitDataCategories.UnitSetting, item => this.WriteUnitDataItemTo(writer, item));
        }

        /// <summary>
        /// XMLライターにカテゴリ単体のデータ文書を出力します。
        /// </summary>
        /// <remarks>
        /// <List type="table">
        /// <listheader><term>出力XML</term><description>カテゴリのルート要素子要素情報</description></listheader>
        /// <item><term>root/item/category_name</term><description>カテゴリのルート要素子要素です。</description></item>
        /// <item><term>root/item/category_name/@type</term><description>カテゴリのルート要素子要素のデータタイプです。``object''</description></item>
        /// <item><term>...</term><description>カテゴリのルート要素子要素子要素です。</description></item>
        /// </List>
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="category">出力対象のカテゴリ名</param>
        /// <param name="unit">シリアライズ対象のユニット</param>
        protected virtual void WriteUnitDataCategoryTo(XmlDictionaryWriter writer, string category, UnitData unit)
        {
            if (!(unit.HasCategory(category)))
                return;

            // The category string is used as the element name, so it becomes the JSON key of a
            // nested object holding that category's items.
            writer.WriteStartElement(category);
            writer.WriteAttributeString(typeAttributeName, objectTypeAttributeValue);
            unit.ForEachCategory(category, item => this.WriteUnitDataItemTo(writer, item));
            writer.WriteEndElement();
        }

        /// <summary>
        /// XMLライターに各ユニットデータの項目を出力します。
        /// </summary>
        /// <remarks>
        /// <List type="table">
        /// <listheader><term>出力XML</term><description>ユニット項目のルート要素子要素情報</description></listheader>
        /// <item><term>root/item/category_name/item_name</term><description>ユニット項目のルート要素子要素です。</description></item>
        /// <item><term>root/item/category_name/item_name...</term><description>ユニット項目のルート要素子要素のデータです。</description></item>
        /// </List>
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="item">シリアライズ対象の項目データ</param>
        protected virtual void WriteUnitDataItemTo(XmlDictionaryWriter writer, UnitDataItem item)
        {
            // The item name becomes the JSON key and WriteValueTo fills in its value, so item
            // names repeated within one object give repeated keys in the output.
            writer.WriteStartElement(item.Name);
            this.WriteValueTo(writer, item.Value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// XMLライターにデータ項目の値を出力します。
        /// </summary>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="value">シリアライズ対象の項目データ</param>
        protected virtual void WriteValueTo(XmlDictionaryWriter writer, object value)
        {
            // Null is tested first, because the branches below call GetType and need a value.
            if (value == null)
            {
                this.WriteNullValueTo(writer);
            }
            else if (value is IEnumerable<UnitDataItem>)
            {
                this.WriteObjectValueTo(writer, value);
            }
            else if (value.GetType().IsValueType)
            {
                this.WriteNumberValueTo(writer, value);
            }
            else if (value.GetType().IsArray)
            {
                this.WriteArrayValueTo(writer, value);
            }
            else
            {
                this.WriteStringValueTo(writer, value);
            }
        }

        /// <summary>
        /// XMLライターに配列型の値を出力します。
        /// </summary>
        /// <remarks>
        /// <List type="table">
        /// <listheader><term>出力XML</term><description>要素に配列値を出力</description></listheader>
        /// <item><term>root/item/category_name/item_name/@type</term><description>ユニット項目のルート要素子要素のデータタイプです。``array''</description></item>
        /// <item><term>root/item/category_name/item_name/item</term><description>ユニット項目のルート要素子要素の中の配列要素です。</description></item>
        /// <item><term>root/item/category_name/item_name/item...</term><description>ユニット項目のルート要素子要素のデータである配列要素の値です。</description></item>
        /// </List>
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="value">シリアライズ対象の項目データ</param>
        protected virtual void WriteArrayValueTo(XmlDictionaryWriter writer, object value)
        {
            // Each array element goes into its own "item" element and passes back through
            // WriteValueTo, so elements may be null, numbers, strings, nested arrays or item
            // lists; for example an int array {1, 2} gives [1,2].
            writer.WriteAttributeString(typeAttributeName, arrayTypeAttributeValue);
            foreach (object item in (Array)value)
            {
                writer.WriteStartElement(itemElementName);
                this.WriteValueTo(writer, item);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// XMLライターにヌルとして値を出力します。
        /// </summary>
        /// <remarks>
        /// <List type="table">
        /// <listheader><term>出力XML</term><description>要素にヌル値を出力</description></listheader>
        /// <item><term>root/item/category_name/item_name/@type</term><description>ユニット項目のルート要素子要素のデータタイプです。``null''</description></item>
        /// </List>
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        protected virtual void WriteNullValueTo(XmlDictionaryWriter writer)
        {
            // Writes only the attribute and no content; the JSON writer then emits null for the
            // item.
            writer.WriteAttributeString(typeAttributeName, nullTypeAttributeValue);
        }

        /// <summary>
        /// XMLライターにオブジェクト型の値を出力します。
        /// </summary>
        /// <remarks>
        /// <List type="table">
        /// <listheader><term>出力XML</term><description>要素にオブジェクトとして値を出力</description></listheader>
        /// <item><term>root/item/category_name/item_name/@type</term><description>ユニット項目のルート要素子要素のデータタイプです。``object''</description></item>
        /// <item><term>root/item/category_name/item_name/...</term><description>ユニット項目の値を出力</description></item>
        /// </List>
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="value">シリアライズ対象の項目データ</param>
        protected virtual void WriteObjectValueTo(XmlDictionaryWriter writer, object value)
        {
            // The items in the list become keys of a nested JSON object, each written through
            // WriteUnitDataItemTo, so the nesting can go as deep as the data does.
            writer.WriteAttributeString(typeAttributeName, objectTypeAttributeValue);
            foreach (UnitDataItem item in value as IEnumerable<UnitDataItem>)
            {
                this.WriteUnitDataItemTo(writer, item);
            }
        }

        /// <summary>
        /// XMLライターに値型またはenum型の値を出力します。
        /// </summary>
        /// <remarks>
        /// <List type="table">
        /// <listheader><term>出力XML</term><description>要素に値型の値を出力</description></listheader>
        /// <item><term>root/item/category_name/item_name/@type</term><description>ユニット項目のルート要素子要素のデータタイプです。``number''</description></item>
        /// <item><term>root/item/category_name/item_name/...</term><description>ユニット項目のデータです。</description></item>
        /// </List>
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="value">シリアライズ対象の項目データ</param>
        protected virtual void WriteNumberValueTo(XmlDictionaryWriter writer, object value)
        {
            // The JSON writer outputs the text given by WriteValue without quotes when the element
            // is typed "number".
            writer.WriteAttributeString(typeAttributeName, numberTypeAttributeValue);
            writer.WriteValue(value);
        }

        /// <summary>
        /// XMLライターに文字列型の値を出力します。
        /// </summary>
        /// <remarks>
        /// <List type="table">
        /// <listheader><term>出力XML</term><description>要素に文字列型の値を出力</description></listheader>
        /// <item><term>root/item/category_name/item_name/@type</term><description>ユニット項目のルート要素子要素のデータタイプです。``string''</description></item>
        /// <item><term>root/item/category_name/item_name/...</term><description>ユニット項目のデータです。</description></item>
        /// </List>
        /// </remarks>
        /// <param name="writer">出力先XMLライター</param>
        /// <param name="value">シリアライズ対象の項目データ</param>
        protected virtual void WriteStringValueTo(XmlDictionaryWriter writer, object value)
        {
            // With type "string", the JSON writer puts the value text in quotes and escapes it as
            // JSON requires.
            writer.WriteAttributeString(typeAttributeName, stringTypeAttributeValue);
            writer.WriteValue(value);
        }
        #endregion
    }
}
