/*
 * Holds the layout and identity data for one chart group, plus string constants that name chart
 * info entries and chart images. BikeViewBaseInfomation is a plain bag of public fields. A new
 * instance starts with empty strings, empty Size, Point and Rectangle values, a null GroupFrame,
 * ConnectType true and ConnectStatus NotConnecting, and its second constructor copies all twelve
 * fields from another instance. ChartInfoKeys and ChartImageNameKeys hold only string constants;
 * each ChartInfoKeys value equals its member name, and both classes define StSwError with the same
 * text "StSwError", so a string lookup cannot tell the two apart. StSwDisplayCount keeps left and
 * right counts that start at zero, and ChartImageKey bundles an image key, a group key and a
 * ChartGroupName value that starts at NOSTRING.
 */
using System;
using System.Drawing;

namespace Torvofen.EtubeProject
{
	//===================================================================
	///<summary>チャート情報クラス</summary>
	///<remarks>
	/// EtubeProject.ChartAreaで使用するチャート情報を設定
	/// また、情報は当クラスを継承したインスタンス内に保持する
	///</remarks>
	//===================================================================
	public class BikeViewBaseInfomation
	{
		#region ----- Properties -----

		///<summary>名前(新規ではそれぞれのResource名にする事)</summary>
		public string GroupName = String.Empty;

		///<summary>コメント(ツールチップ表示用)(新規では空白)</summary>
		public string GroupComment = String.Empty;

		///<summary>ユニットのタイトル(新規では空白)</summary>
		public string UnitTitle1 = String.Empty;
		/// <summary>
		/// Title of the second unit, the counterpart of UnitTitle1 in the same way that UnitFrame2
		/// pairs with UnitFrame1; it starts empty like the first title.
		/// </summary>
		public string UnitTitle2 = String.Empty;

		///<summary>ラベルのサイズ</summary>
		public Size LabelSize = Size.Empty;

		///<summary>ラベル間のコネクトパターン(trueがArrow(仕様)</summary>
		public bool ConnectType = true;

		///<summary>コンポーネントを集約した矩形の開始ポイント</summary>
		public Point StartPoint = Point.Empty;

		///<summary>Unitタイトルの開始ポイント</summary>
		public Point StringPoint = Point.Empty;

		///<summary>グループ内ユニット間の罫線の点列座標</summary>
		public Point[] GroupFrame = null;

		///<summary>ユニット１の外部への接続を示す罫線の矩形</summary>
		public Rectangle UnitFrame1 = Rectangle.Empty;
		///<summary>ユニット２の外部への接続を示す罫線の矩形</summary>
		public Rectangle UnitFrame2 = Rectangle.Empty;

		///<summary>グループ内コンポーネント間の結合状態</summary>
		public ChartUnitStat ConnectStatus = ChartUnitStat.NotConnecting;

		#endregion

		#region ----- Constructor -----

		///<summary>コンストラクタ</summary>
		public BikeViewBaseInfomation(){}

		///<summary>ディープコピー用コンストラクタ</summary>
		public BikeViewBaseInfomation(BikeViewBaseInfomation src)
		{
			// src must not be null, because reading its first field would throw a
			// NullReferenceException before any field of the new instance is set. From here on,
			// each of the class's twelve fields is assigned once, so the new object starts out
			// matching src field for field.
			this.GroupName = src.GroupName;
			// Strings are immutable, so sharing the reference with src is enough: later assigning
			// a new comment to either instance never changes the other.
			this.GroupComment = src.GroupComment;
			// Both unit titles are carried over together so the copy keeps the same caption pair
			// that goes with the two unit frames copied further down.
			this.UnitTitle1 = src.UnitTitle1;
			this.UnitTitle2 = src.UnitTitle2;
			// Size is a value type, so the copy gets its own Width and Height; for example,
			// setting the copy's LabelSize to 80 by 20 leaves the source's size as it was.
			this.LabelSize = src.LabelSize;
			// A fresh instance defaults ConnectType to true, but here the source's value wins, so
			// a source holding false yields a copy holding false.
			this.ConnectType = src.ConnectType;
			// Point is a struct, so StartPoint and StringPoint are copied by value, and moving one
			// instance's start or string position does not move the other's.
			this.StartPoint = src.StartPoint;
			this.StringPoint = src.StringPoint;
			this.GroupFrame = src.GroupFrame;
			// Rectangle is also a struct, so each unit frame's X, Y, Width and Height are copied
			// as values rather than shared with the source.
			this.UnitFrame1 = src.UnitFrame1;
			this.UnitFrame2 = src.UnitFrame2;
			// The copy takes the source's current connection state instead of the NotConnecting
			// value a newly built instance starts with.
			this.ConnectStatus = src.ConnectStatus;
		}

		#endregion

	}
	///<summary>情報インスタンスを格納する連想配列のキー名</summary>
	public class ChartInfoKeys
	{
		#region ----- Properties -----

		///<summary>連想配列名:からげシステム</summary>
		public const String PcLinkageDevice = "PcLinkageDevice";

		///<summary>連想配列名:マスタ短ケーブル左接続</summary>
		public const String MasterShortL = "MasterShortL";

		///<summary>連想配列名:マスタ短ケーブル右接続</summary>
		public const String MasterShortR = "MasterShortR";

		///<summary>連想配列名:マスタ長ケーブル接続</summary>
		public const String MasterLong = "MasterLong";

		///<summary>連想配列名:バッテリ</summary>
		public const String Battery = "Battery";

		///<summary>連想配列名:ジャンクション</summary>
		public const String Junction = "Junction";

		///<summary>連想配列名:リアシフティング短ケーブル左接続</summary>
		public const String RearShiftingShortL = "RearShiftingShortL";

		///<summary>連想配列名:リアシフティング短ケーブル右接続</summary>
		public const String RearShiftingShortR = "RearShiftingShortR";

		///<summary>連想配列名:リアシフティング長ケーブル接続</summary>
		public const String RearShiftingLong = "RearShiftingLong";

		///<summary>連想配列名:フロントシフティング短ケーブル左接続</summary>
		public const String FrontShiftingShortL = "FrontShiftingShortL";

		///<summary>連想配列名:フロントシフティング短ケーブル右接続</summary>
		public const String FrontShiftingShortR = "FrontShiftingShortR";

		///<summary>連想配列名:フロントシフティング長ケーブル接続</summary>
		public const String FrontShiftingLong = "FrontShiftingLong";

		///<summary>連想配列名:サスペンションフロントフォーク</summary>
		public const String SusFrontFork = "SusFrontFork";

		///<summary>連想配列名:サスペンションリアショック</summary>
		public const String SusRearShock = "SusRearShock";

		///<summary>連想配列名:サスペンションコントロールスイッチ</summary>
		public const String SusControlSwitch = "SusControlSwitch";

		///<summary>連想配列名:スイッチスイッチ左</summary>
		public const String StSwL = "StSwL";

		///<summary>連想配列名:スイッチ右</summary>
		public const String StSwR = "StSwR";

		///<summary>連想配列名:スイッチ左右</summary>
		public const String StSwError = "StSwError";

		///<summary>連想配列名:SW-E8000左</summary>
		public const String SwForAssistL = "SwForAssistL";
		
		///<summary>連想配列名:SW-E8000右</summary>
		public const String SwForAssistR = "SwForAssistR";
		
		///<summary>連想配列名:SW-E8000長ケーブル接続</summary>
		public const String SwForAssistLong = "SwForAssistLong";

		///<summary>連想配列名:wireless接続</summary>
		public const String Wireless = "Wireless";

		///<summary>予備</summary>
		public const String Unknown = "Unknown";

		#endregion
	}

	///<summary>コネクトサラウンド表示図イメージファイルキー文字列定義クラス</summary>
	public class ChartImageNameKeys
	{
		#region ----- Properties -----

		///<summary>コード名 SM_BMR2</summary>
		public const String BMR = "SM_BMR2";

		///<summary>コード名 ST_BT2</summary>
		public const String BTR2 = "ST_BT2";

		///<summary>コンポーネント名 DU_E6000</summary>
		public const String DU = "DU_E6000";
		///<summary>コンポーネント名 DU_E8080</summary>
		public const String DUE8000 = "DU_E8080";

		///<summary>コード名 EW_EX010</summary>
		public const String EX = "EW_EX010";
		///<summary>コンポーネント名 BT_E6000</summary>
		public const String BT = "BT_E6000";

		///<summary>コード名 SM_EW67_A_E</summary>
		public const String EW1 = "SM_EW67_A_E";
		///<summary>コード名 SM_EW90_A</summary>
		public const String EW2 = "SM_EW90_A";

		///<summary>コード名 JCT_A_EWRS910</summary>
		public const String RS910 = "JCT_A_EWRS910";
		///<summary>コード名 JCT_A_EWRS911</summary>
		public const String RS911 = "JCT_A_EWRS911";

		///<summary>コード名 SC_M9050</summary>
		public const String SC1 = "SC_M9050";
		///<summary>コード名 SC_E6010</summary>
		public const String SC2 = "SC_E6010";

		///<summary>コンポーネント名 front_derailleur</summary>
		public const String FD = "front_derailleur";

		///<summary>コンポーネント名 rear_derailleur</summary>
		public const String RD = "rear_derailleur";

		///<summary>コード名 MU_S705</summary>
		public const String MU = "MU_S705";

		///<summary>コード名 SM_MU70</summary>
		public const String FSUS = "SM_MU70";

		///<summary>コード名 SM_MU75</summary>
		public const String RSUS = "SM_MU75";

		///<summary>コンポーネント名 SW_RL70</summary>
		public const String SUSSW = "SW_RL70";

		///<summary>コンポーネント名(規定値) shift_brake_lever</summary>
		public const String STBL = "shift_brake_lever";
		///<summary>ST-RS9071R左</summary>
		public const String ST9071 = "ST_RS9071R";
		///<summary>ST-R9160右</summary>
		public const String STR9160 = "ST_R9160";

		///<summary>SW-9071L左</summary>
		public const String SWE9071 = "SW_9071";
		///<summary>SW-E6000右</summary>
		public const String SWE6000 = "SW_E6000";
		///<summary>SW-E6010左</summary>
		public const String SWE6010L = "SW_E6010_L";
		///<summary>SW-E6010右</summary>
		public const String SWE6010R = "SW_E6010_R";
		///<summary>コンポーネント名 shisting_switch のキー文字列</summary>
		public const String SWSS = "shisting_switch";

		///<summary>コード名 SW_R600左</summary>
		public const String SWR600 = "SW_R600";

		///<summary>SW-R9150左</summary>
		public const String SWR9150 = "SW_R9150";
		///<summary>SW-R9160左</summary>
		public const String SWR9160 = "SW_R9160";

		///<summary>コード名 SM_EWW01</summary>
		public const String EWW = "SM_EWW01";

		//エラー時の結線状態図
		///<summary>PCリンクエラー</summary>
		public const String PcLinkageDeviceError = "PcLinkageDeviceError";
		///<summary>表示できないエラー</summary>
		public const String UnknownError = "UnknownError";
		///<summary>マスタエラー</summary>
		public const String MasterError = "MasterError";
		///<summary>バッテリエラー</summary>
		public const String BtError = "BtError";
		///<summary>E-bikeエラー</summary>
		public const String EbikeError = "EbikeError";
		///<summary>ジャンクションエラー</summary>
		public const String JunctionError = "JunctionError";
		///<summary>スイッチエラー</summary>
		public const String StSwError = "StSwError";
		///<summary>リアシフトエラーエラー</summary>
		public const String RshiftError = "RshiftError";
		///<summary>フロントシフトエラー</summary>
		public const String FshiftError = "FshiftError";
		///<summary>E-tubeワイヤレスエラー</summary>
		public const String EwwError = "EwwError";
		///<summary>サスペンションフロントエラー</summary>
		public const String SusFrontError = "SusFrontError";
		///<summary>サスペンションリアエラー</summary>
		public const String SusRearError = "SusRearError";
		///<summary>サスペンションコントロールエラー</summary>
		public const String SusControlError = "SusControlError";

		#endregion
	}
	///<summary>インスタンスに保持するE-TUBEワイヤレス表示数格納用</summary>
	///<remarks>E-TUBEワイヤレス図表示への切り替わり等に使用する</remarks>
	public class StSwDisplayCount
	{
		#region ----- Properties -----

		///<summary>連想配列名:スイッチスイッチ左のカウント数</summary>
		public int Left = 0;

		///<summary>連想配列名:スイッチ右のカウント数</summary>
		public int Right = 0;

		#endregion
	}
	/// <summary>ChartControlのインプット用構造体</summary>
	/// <remarks>ハッシュテーブルに記録してChatControlに渡す際に使用する</remarks>
	public class ChartImageKey
	{
		#region ----- Constructor -----
		/// <summary>コンストラクタ</summary>
		public ChartImageKey(){}
		#endregion

		#region ----- Properties -----

		/// <summary>ラベルのイメージファイル名</summary>
		public String imageKey = String.Empty;
		/// <summary>構成群識別文字列</summary>
		public String groupKey = String.Empty;
		/// <summary>群グループ化識別キー</summary>
		public ChartGroupName nameKey = ChartGroupName.NOSTRING;

		#endregion
	}
}
