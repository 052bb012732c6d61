/*
 * Wraps one warranty record as two dictionaries taken from a response Data: flat warranty fields
 * and a list of per-switch entries. Most properties read a key and return string.Empty when it is
 * missing, while GetToString returns null and GetToInt returns 0. Several members turn numeric
 * codes into text through DUSettingDefine. The constructor caches report number, dates and status
 * once, and CompareTo orders by that cached number for the sort in WarrantyRepository.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
	/// <summary>
	/// 保証情報の Value Object
	/// </summary>
	public class WarrantySnapshot : IComparable<WarrantySnapshot>
	{
		/// <summary>
		/// Set only by the Data constructor; the parameterless constructor leaves it null.
		/// </summary>
		private readonly string report_no;
		private WarrantyStatus warranty_state;
		private DateTime updateDate;
		private DateTime addDate;

		// 保証書データ
		private Dictionary<String, String> warrantyDataDic = new Dictionary<string, string>();
		private List<Dictionary<string, string>> switchDataDics = new List<Dictionary<string, string>>();

		public string GetToString(string key)
		{
			return warrantyDataDic.ContainsKey(key) ? warrantyDataDic[key] : null;
		}

		public int GetToInt(string key)
		{
			int result = 0;
			// A missing key and a non-integer value both give 0, so 12a and an absent key look
			// alike.
			return warrantyDataDic.ContainsKey(key) ? (int.TryParse(GetToString(key), out result) ? result : 0) : 0;
		}

		public string GetToString(int index, string key)
		{
			// index must lie within SwitchDatas, or the List indexer throws
			// ArgumentOutOfRangeException. A missing key gives null.
			return switchDataDics[index].ContainsKey(key) ? switchDataDics[index][key] : null;
		}

		public int GetToInt(int index, string key)
		{
			int result = 0;
			return switchDataDics[index].ContainsKey(key) ? (int.TryParse(GetToString(index,key), out result) ? result : 0) : 0;
		}

		public void Set(string key, Dictionary<string, string> value)
		{
			// The key argument is not used; the dictionary is simply appended to the switch
			// entries.
			switchDataDics.Add(value);
		}

		/// <summary>
		/// 初期値使用。
		/// </summary>
		public WarrantySnapshot()
		{

		}

		public WarrantySnapshot(GetWarrantyResponse.Data getData)
		{
			// The dictionaries must be assigned first, because the cached fields below are read
			// through properties that look them up.
			warrantyDataDic = getData.GetWarrantyData();
			switchDataDics = getData.GetSwitchData();

			//保証書受付No.
			report_no = Report_no;
			//追加日
			addDate = Add_date;
			//更新日
			updateDate = UpdateDate;
			// These copies do not follow later edits to WarrantyData, while the property getters
			// do.
			warranty_state = Warranty_state;
		}

		/// <summary>
		/// D/U の情報が入ってれば true
		/// フレーム交換のみ 24年 (Di2(光明), Di2(有線))でも入らない。
		/// 本来開発が想定していない保証申請の為(24年Di2)、他電動とは異なる登録方法となっている
		/// フレーム型番のみ登録されています。
		/// </summary>
		public bool IsDUDefective
		{
			// Only key presence counts, not the value, so a key holding an empty string still
			// makes this true. Any one of the twelve keys is enough.
			get
			{
				//空文字を登録しているものは、保証申請入力で使用していない項目となります。
				return (warrantyDataDic.ContainsKey("light_connect_kbn")
				|| warrantyDataDic.ContainsKey("wheel_dimension")
				|| warrantyDataDic.ContainsKey("rear_num")
				|| warrantyDataDic.ContainsKey("rear_teeth_pattern")
				|| warrantyDataDic.ContainsKey("chainwheel_num")
				|| warrantyDataDic.ContainsKey("gear_num")
				|| warrantyDataDic.ContainsKey("gear_shift_kbn")
				|| warrantyDataDic.ContainsKey("method_kbn")
				|| warrantyDataDic.ContainsKey("angle_num")
				|| warrantyDataDic.ContainsKey("destination_factory")
				|| warrantyDataDic.ContainsKey("destination_oem"))
				|| warrantyDataDic.ContainsKey("lighting_time"); //24年D/U Di2(光明)・Di2(有線)のみ登録される項目
			}
		}

		#region 保証書項目
		public string User_id
		{
			get
			{
				// Like the other record fields below, a missing key yields string.Empty rather
				// than null.
				return warrantyDataDic.ContainsKey("user_id") ? warrantyDataDic["user_id"] : string.Empty;
			}
		}
		/// <summary>
		/// 保証書No.
		/// </summary>
		public string Report_no
		{
			get
			{
				return warrantyDataDic.ContainsKey("report_no") ? warrantyDataDic["report_no"] : string.Empty;
			}
		}

		public string Lock_version
		{
			get
			{
				return warrantyDataDic.ContainsKey("lock_version") ? warrantyDataDic["lock_version"] : string.Empty;
			}
		}

		/// <summary>
		/// 車体種類
		/// </summary>
		public string Bike_type
		{
			get
			{
				return warrantyDataDic.ContainsKey("bike_type") ? warrantyDataDic["bike_type"] : string.Empty;
			}
		}

		/// <summary>
		/// 会社名
		/// </summary>
		public string Company_name
		{
			get
			{
				return warrantyDataDic.ContainsKey("company_name") ? warrantyDataDic["company_name"] : string.Empty;
			}
		}

		/// <summary>
		/// お客様コード
		/// </summary>
		public string Customer_no
		{
			get
			{
				return warrantyDataDic.ContainsKey("customer_no") ? warrantyDataDic["customer_no"] : string.Empty;
			}
		}

		/// <summary>
		/// 郵便番号
		/// </summary>
		public string Zip_code
		{
			get
			{
				return warrantyDataDic.ContainsKey("zip_code") ? warrantyDataDic["zip_code"] : string.Empty;
			}
		}

		/// <summary>
		/// 住所1
		/// </summary>
		public string Address1
		{
			get
			{
				return warrantyDataDic.ContainsKey("address1") ? warrantyDataDic["address1"] : string.Empty;
			}
		}

		/// <summary>
		/// 住所2
		/// </summary>
		public string Address2
		{
			get
			{
				return warrantyDataDic.ContainsKey("address2") ? warrantyDataDic["address2"] : string.Empty;
			}
		}

		/// <summary>
		/// 連絡先担当者名
		/// </summary>
		public string Contact_person
		{
			get
			{
				return warrantyDataDic.ContainsKey("contact_person") ? warrantyDataDic["contact_person"] : string.Empty;
			}
		}

		/// <summary>
		/// 電話番号
		/// </summary>
		public string Telefon
		{
			get
			{
				return warrantyDataDic.ContainsKey("telefon") ? warrantyDataDic["telefon"] : string.Empty;
			}
		}

		/// <summary>
		/// E-BIKE メーカー
		/// </summary>
		public string Ebike_manufacturer
		{
			get
			{
				return warrantyDataDic.ContainsKey("ebike_manufacturer") ? warrantyDataDic["ebike_manufacturer"] : string.Empty;
			}
		}


		/// <summary>
		/// E-BIKE 型番
		/// </summary>
		public string Ebike_modelname
		{
			get
			{
				return warrantyDataDic.ContainsKey("ebike_modelname") ? warrantyDataDic["ebike_modelname"] : string.Empty;
			}
		}

		/// <summary>
		/// 製造年
		/// </summary>
		public string Production_year
		{
			get
			{
				return warrantyDataDic.ContainsKey("production_year") ? warrantyDataDic["production_year"] : string.Empty;
			}
		}

		/// <summary>
		/// 購入年月日
		/// </summary>
		public string Purchase_date
		{
			get
			{
				return warrantyDataDic.ContainsKey("purchase_date") ? warrantyDataDic["purchase_date"] : string.Empty;
			}
		}

		/// <summary>
		/// 不良が発生したパーツ
		/// </summary>
		public string Defective_component
		{
			get
			{
				return warrantyDataDic.ContainsKey("defective_component") ? warrantyDataDic["defective_component"] : string.Empty;
			}
		}

		/// <summary>
		/// シリアル番号、DCAS
		/// 24年のフレーム交換手配の場合、フレーム型番が登録されるため、
		/// フレーム型番をこちらに登録しています。
		/// </summary>
		public string Serial_number
		{
			get
			{
				return warrantyDataDic.ContainsKey("serial_number") ? warrantyDataDic["serial_number"] : string.Empty;
			}
		}

		/// <summary>
		/// DCAS識別番号
		/// </summary>
		public string DCASSerial_number
		{
			get
			{
				return warrantyDataDic.ContainsKey("dcas_serial_no") ? warrantyDataDic["dcas_serial_no"] : string.Empty;
			}
		}

		/// <summary>
		/// 不良内容
		/// </summary>
		public string Description_error
		{
			get
			{
				return warrantyDataDic.ContainsKey("description_error") ? warrantyDataDic["description_error"] : string.Empty;
			}
		}

		/// <summary>
		/// 弊社記入欄
		/// </summary>
		public string Warranty_memo
		{
			get
			{
				return warrantyDataDic.ContainsKey("warranty_memo") ? warrantyDataDic["warranty_memo"] : string.Empty;
			}
		}
		#endregion

		// ==================================================================================
		// 保証書ステータス更新

		public WarrantyStatus Warranty_state
		{
			get
			{
				// データが存在しない場合は未処理
				if (warrantyDataDic.ContainsKey("warranty_state")) {

					string State;
					State = warrantyDataDic["warranty_state"];

					// Codes 1 to 5 map in order to Initial, InProgress, Completed, Done and
					// Reject. Any other text, such as 0 or an empty value, falls back to Initial,
					// as does a missing key. ToCode in WarrantyStatusExtension maps back.
					switch (State) {
						case "1":
							return WarrantyStatus.Initial;

						case "2":
							return WarrantyStatus.InProgress;

						case "3":
							return WarrantyStatus.Completed;

						case "4":
							return WarrantyStatus.Done;

						case "5":
							return WarrantyStatus.Reject;
						default:
							return WarrantyStatus.Initial;

					}
				} else {

					return WarrantyStatus.Initial;
				}
			}
		}

		/// <summary>
		/// 更新日
		/// アップデート日が存在しない場合は追加日を返却する
		/// </summary>
		public DateTime UpdateDate
		{
			get
			{
				// ParseExact accepts only this layout, with a one- or two-digit hour, and throws
				// FormatException otherwise. Without update_date the add date is used.
				return warrantyDataDic.ContainsKey("update_date") ? DateTime.ParseExact(warrantyDataDic["update_date"], "yyyy/MM/dd H:mm:ss", CultureInfo.InvariantCulture) : Add_date;
			}
		}

		/// <summary>
		/// 追加日
		/// </summary>
		public DateTime Add_date
		{
			get
			{
				// Without add_date the current UTC time is returned, so two reads can differ; the
				// constructor caches one such value.
				return warrantyDataDic.ContainsKey("add_date") ? DateTime.ParseExact(warrantyDataDic["add_date"], "yyyy/MM/dd H:mm:ss", CultureInfo.InvariantCulture) : DateTime.UtcNow;
			}
		}

		/// <summary>
		/// 最新かどうか
		/// </summary>
		public bool isDuLatest
		{
			get
			{
				// Only the exact text 1 counts as latest. 0, an empty value or a missing key give
				// false.
				return warrantyDataDic.ContainsKey("du_latest_flg") ? warrantyDataDic["du_latest_flg"] == "1" : false;
			}
		}
		
		/// <summary>
		/// ライト線結線有無（0：結線ナシ、1：結線アリ）
		/// </summary>
		public string LightConnected(string langName)
		{
			// byte.Parse throws when the stored code is not a number from 0 to 255. The same holds
			// for the other code-to-text members.
			return warrantyDataDic.ContainsKey("light_connect_kbn") ? DUSettingDefine.GetStringLampConnection(byte.Parse(warrantyDataDic["light_connect_kbn"]), langName) : string.Empty;
		}

		/// <summary>
		/// ホイール径（ 0：３９．５～３５．６９２ｍｍ、１～非対象品）
		/// </summary>
		public string WheelDimension
		{
			get
			{
				return warrantyDataDic.ContainsKey("wheel_dimension") ? warrantyDataDic["wheel_dimension"] : string.Empty;
			}
		}
		
		/// <summary>
		/// リア歯数（１０～１４、１６～２３）
		/// </summary>
		public string NumberOfRearTeeth
		{
			get
			{
				return warrantyDataDic.ContainsKey("rear_num") ? warrantyDataDic["rear_num"] : string.Empty;
			}
		}

		/// <summary>
		/// リア歯数パターン
		/// （0：ノーマル・トップ～１２段、１：ＴＤＦｌａｔ・トップ～１０段）
		/// </summary>
		public string RearTeethPattern
		{
			get
			{
				// Unlike the other code-to-text members, this lookup takes no language name.
				return warrantyDataDic.ContainsKey("rear_teeth_pattern") ? DUSettingDefine.GetStringRearToothSetPattern(byte.Parse(warrantyDataDic["rear_teeth_pattern"])) : string.Empty;
			}
		}

		/// <summary>
		/// フロント歯数（ 28～54）
		/// </summary>
		public string NumberOfFrontTeeth
		{
			get
			{
				return warrantyDataDic.ContainsKey("chainwheel_num") ? warrantyDataDic["chainwheel_num"] : string.Empty;
			}
		}
		
		/// <summary>
		/// 段数（ 9～12）
		/// </summary>
		public string NumberOfGear
		{
			// Empty whenever the defective component equals the model number in DuE8000Unit.Spec,
			// even if gear_num is stored. Otherwise it returns the stored value, or empty.
			get
			{
				//24年Di2向けに、段数KEYが存在する場合、 Di2は表示しない。
				if (Defective_component != DuE8000Unit.Spec.ModelNo) {
					return warrantyDataDic.ContainsKey("gear_num") ? warrantyDataDic["gear_num"] : string.Empty;
				} else {
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// シフト方式
		/// </summary>
		public string GearShift(string langName)
		{
			return warrantyDataDic.ContainsKey("gear_shift_kbn") ? DUSettingDefine.GetStringRearForm(byte.Parse(warrantyDataDic["gear_shift_kbn"]), langName) : string.Empty;
		}

		public string GearShiftData {
			get {
				// Unlike GearShift, this returns the raw code and throws KeyNotFoundException when
				// gear_shift_kbn is missing. MethodData behaves the same for method_kbn.
				return warrantyDataDic["gear_shift_kbn"];
			}
		}
		/// <summary>
		/// 方式
		/// </summary>
		public string Method(string langName)
		{
			return warrantyDataDic.ContainsKey("method_kbn") ? DUSettingDefine.GetStringRearPowerType(byte.Parse(warrantyDataDic["method_kbn"]), langName) : string.Empty;
		}

		public string MethodData {
			get {
				return warrantyDataDic["method_kbn"];
			}
		}
		/// <summary>
		/// 取付角度（ 0～166.7）
		/// </summary>
		public string InstallationAngle
		{
			get
			{
				return warrantyDataDic.ContainsKey("angle_num") ? warrantyDataDic["angle_num"] : string.Empty;
			}
		}

		/// <summary>
		/// 仕向け地（3：日、2：欧、1：米、0：指定なし）
		/// デバイスは工場出荷時にOEM仕向け地が書きこまれる為、OEM仕向け地情報が登録されていたらOEM情報を採用する。
		/// </summary>
		public string Destination(string langName)
		{
			// Both keys must be present. An OEM value other than 255 takes precedence: factory 1
			// with OEM 2 gives 2, and factory 1 with OEM 255 gives 1.
			if (warrantyDataDic.ContainsKey("destination_factory") && warrantyDataDic.ContainsKey("destination_oem")) {
				byte destinationFactory = byte.Parse(warrantyDataDic["destination_factory"]);
				byte destinationOem = byte.Parse(warrantyDataDic["destination_oem"]);
				byte destout = 255;

				//Oem仕向け地が存在する場合はOemを採用する。
				if(destinationOem != 255) {
					destout = destinationOem;
				} else {
					destout = destinationFactory;
				}

				return DUSettingDefine.GetStringDestination(destout, langName);
			} else return string.Empty;
		}

		/// <summary>
		/// 使用時間
		/// </summary>
		public string LightingTime
		{
			get
			{
				return warrantyDataDic.ContainsKey("lighting_time") ? warrantyDataDic["lighting_time"] : string.Empty;
			}
		}

		public Dictionary<string, String> WarrantyData
		{
			get
			{
				// Returns the live dictionary, so changes show in every getter except the fields
				// cached by the constructor.
				return warrantyDataDic;
			}
		}

		public List<Dictionary<string, string>> SwitchDatas {
			get {
				// Also live; Set appends to this same list.
				return switchDataDics;
			}
		}

		public int CompareTo(WarrantySnapshot other)
		{
			// Culture-sensitive string comparison, not numeric, so report number 10 sorts before
			// 9.
			return this.report_no.CompareTo(other.report_no);
		}
	}
}
