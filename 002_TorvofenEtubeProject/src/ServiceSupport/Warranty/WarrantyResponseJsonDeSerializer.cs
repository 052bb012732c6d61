/*
 * Turns a warranty API JSON reply into a GetWarrantyResponse by walking the XML view that
 * JsonReaderWriterFactory builds from the JSON. Each element name becomes the current key, and
 * text under it is stored. Closing item elements flush what was collected: at depth 5 one switch
 * entry, at depth 3 one warranty entry plus the switch entries gathered before it. dataList and
 * the result values are never reset, so one instance serves one reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
	/// <summary>
	/// Json→Dictionary 変換クラス
	/// </summary>
	internal class WarrantyResponseJsonDeSerializer
	{

		// 認証情報はパースしない
        #region なんかいろいろ
        private const String authElementName = "auth";
        private const String accessElementName = "access";
        private const String resultClassElementName = "class";
        private const String codeElementName = "code";

        /// <summary>
        /// JSON array entries appear as elements named item in the XML view.
        /// </summary>
        private const String itemElementName = "item";
        private const String switchElementName = "sw";
		#endregion

		GetWarrantyResponse response;

		private Dictionary<String, String> dataInfo;
		private Dictionary<string, String> switchInfo;
		private List<Dictionary<String, String>> switchInfoList;

		GetWarrantyResponse.Data data;
		List<GetWarrantyResponse.Data> dataList;

		string result_class, code;

		private XmlDictionaryReader xmlReader;

		string key;

		public WarrantyResponseJsonDeSerializer()
		{
			dataInfo = new Dictionary<String, String>();
			switchInfo = new Dictionary<string, String>();
			switchInfoList = new List<Dictionary<string, string>>();

			dataList = new List<GetWarrantyResponse.Data>();
        }

		public GetWarrantyResponse DeSerialize(String json)
        {
			xmlReader = JsonReaderWriterFactory.CreateJsonReader(UTF8Encoding.UTF8.GetBytes(json), XmlDictionaryReaderQuotas.Max);

			while (xmlReader.Read()) {
				//要素（Element）：Json要素に含まれる全ての文字列
				//属性（Attribute）：エレメントに付与できる文字列

				switch (xmlReader.NodeType) {
					case XmlNodeType.Element:

						// 要素名 が設定されている場合、キーを取得する
						if (xmlReader.Name.Equals(switchElementName)) {
							break;
						} else {
							setKey();
						}

						break;
					case XmlNodeType.Text:
						// key still holds the last element name, so text directly under sw or item
						// is skipped.
						if (key.Equals(switchElementName) || key.Equals(itemElementName)) {
							break;
						} else {
							setValue();
						}
						break;

					case XmlNodeType.EndElement:

						setDictionary();
						break;

					case XmlNodeType.Attribute:
						// 現在はパースしない
						break;
				}


            }

			response = new GetWarrantyResponse( result_class, code, dataList);
			return response;
		}
		#region Json解析メソッド
		/// <summary>
		/// キーの取得
		/// </summary>

		protected virtual void setKey() {
			// The depth-0 root element is not a JSON key, so it never replaces key.
			if (xmlReader.Depth != 0) {
				key = xmlReader.Name;
			}
		}

		/// <summary>
		/// 値の取得
		/// </summary>
		protected virtual void setValue() {
			switch (key) {
				case authElementName:
					break;
				case accessElementName:
					break;
				case resultClassElementName:
					result_class = xmlReader.Value;
					break;
				case codeElementName:
					code = xmlReader.Value;
					break;
				default:
					// 保証情報取得の場合の処理

					if(key.StartsWith(switchElementName)) {
						//switch要素でのデータ処理
						if (switchInfo.ContainsKey(key)) {
							// Keys starting with sw go to the current switch entry, and others go
							// to the warranty entry. Text for a key already seen in the same entry
							// is appended, so pieces ab and c give abc.
							switchInfo[key] = switchInfo[key] + xmlReader.Value;
						} else {
							switchInfo[key] = xmlReader.Value;
						}
					} else {
						if (dataInfo.ContainsKey(key)) {
							dataInfo[key] = dataInfo[key] + xmlReader.Value;
						} else {
							dataInfo[key] = xmlReader.Value;
						}
						
					}
					break;
			}

		}

		/// <summary>
		/// 辞書項目を作成・初期化
		/// </summary>
		protected virtual void setDictionary() {
			// 保証情報取得の場合の処理

			// データ
			if (xmlReader.Name.Equals(itemElementName)) {
				switch (xmlReader.Depth) {

					// Switch items close before their parent warranty item, so switchInfoList is
					// complete here and is handed over before being replaced.
					case 3: //保証書全体のデータ
						if (dataInfo != null) {
							data = new GetWarrantyResponse.Data(dataInfo, switchInfoList);
							dataList.Add(data);
							switchInfoList = new List<Dictionary<string,string>>();
						}
						dataInfo = new Dictionary<string, string>();
						break;
					case 5: //switch内のデータ
						// Empty switch entries are dropped. A new dictionary follows, so the added
						// one is not changed later.
						if (switchInfo != null && switchInfo.Count != 0) {
							switchInfoList.Add(switchInfo);
						}
						switchInfo = new Dictionary<string, string>();
						break;
					default:
						break;
				}
			}
		}

		#endregion

	}
}
