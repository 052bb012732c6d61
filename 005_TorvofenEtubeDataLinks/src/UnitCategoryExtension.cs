/*
 * Turns UnitCategory values into display text and category lists. Names come from a TextAttribute
 * on the enum member, read by reflection. Descriptions come from TextTableManager under the key
 * "Category-" plus the enum name, with "Unknown" when the table has none, and ST and SW are joined
 * into one label. A second part keeps one static list of categories for a bike type:
 * CreateCategoryCheckList must run before the clear, get and single-list calls, which all read or
 * replace that shared list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Commons.Attributes;

using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// 機能種別のExtension Method.
	/// </summary>
	public static class UnitCategoryExtension
	{
		/// <summary>
		/// 機能種別の名称を返す(FunctionalUnit.Nameと同じになる)
		/// </summary>
		/// <remarks>
		/// mMUはmmUかmUか判断できないため、UIUnitCategoryから移動しました。
		/// </remarks>
		public static string GetCategoryName(this UnitCategory cate)
		{
			// Falls back to the enum's ToString name when the member carries no TextAttribute, for
			// example a value that has no named member.
			TextAttribute attr = GetTextAttribute(cate);
			return (attr != null) ? attr.Text : cate.ToString();
		}

		/// <summary>
		/// 機能種別の名称を返す(比較的一般的)
		/// </summary>
		public static string GetCategoryNameConversion(this UnitCategory cate)
		{
			// ST and SW both yield the same combined text, ST's description then SW's, joined by a
			// slash. BMR and BTR2 share one group text, and every other category gets its bare
			// enum name, not its description.
			if (cate == UnitCategory.ST || cate == UnitCategory.SW)
			{
				return GetCategoryDescription(UnitCategory.ST) + "/" + GetCategoryDescription(UnitCategory.SW);
			}
			else if (cate == UnitCategory.BMR || cate == UnitCategory.BTR2)
			{
				return GetGroupDescription(cate);
			}
			return cate.ToString();
		}

		/// <summary>
		/// 機能種別の説明を返す。
		/// </summary>
		public static string GetCategoryDescription(this UnitCategory cate)
		{
			string key = "Category-" + cate.ToString();
			// A missing table entry (null) becomes the literal "Unknown", which ToFullString tests
			// for.
			return TextTableManager.GetCommonText(key) ?? "Unknown";
		}

		/// <summary>
		/// 機能種別のBMR/BMR2(BMR/BTR2 SHOW UP)説明を返す。
		/// </summary>
		public static string GetGroupDescription(this UnitCategory cate)
		{
			// The category argument is not used; every caller gets the single "Master" text.
			return TextTableManager.GetCommonText("Master") ?? "Unknown";
		}

		/// <summary>
		/// 機能種別の説明を言語テーブルから検索して上げる
		/// </summary>
		public static string GetCategoryDescriptionUnitLog(this UnitCategory cate, string langName)
		{
			string key = "Category-" + cate.ToString();
			// Same key as GetCategoryDescription, but looked up in the table for the given
			// language name.
			return TextTableManager.GetCommonTextUnitLog(key, langName) ?? "Unknown";
		}

		/// <summary>
		/// 指定の機能種別に対応する Unit の UnitSpec を返す。
		/// </summary>
		/// <param name="cate"></param>
		/// <returns></returns>
		public static IEnumerable<UnitSpec> GetCategoryUnits(this UnitCategory cate)
		{
			// The filter is deferred, so Unit.AllSpecs is scanned again on each enumeration of the
			// result.
			return Unit.AllSpecs.Where(s => s.Category == cate);
		}

		/// <summary>
		/// カテゴリ名 (カテゴリの正式名称) (choice +)の文字列に整形して返す。
		/// </summary>
		public static string ToFullString(this UnitCategory cate)
		{
			// SW is treated as ST from here on, so both produce the same combined text.
			if (cate == UnitCategory.SW) cate = UnitCategory.ST;

			string cateName = GetCategoryName(cate);
			string cateDesc = GetCategoryDescription(cate);
			// Only ST's description is tested; if it is "Unknown", just the name is returned even
			// for ST, so the SW half is dropped. Otherwise, e.g. ST with name N1 and description
			// D1 and SW with N2 and D2 gives "N1 (D1)/N2 (D2)".
			if (cateDesc == "Unknown")
			{
				return cateName;
			}
			else if (cate == UnitCategory.ST)
			{
				return string.Format("{0} ({1})/{2} ({3})", cateName, cateDesc, GetCategoryName(UnitCategory.SW), GetCategoryDescription(UnitCategory.SW));
			}
			else
			{
				return string.Format("{0} ({1})", cateName, cateDesc);
			}
		}

		/// <summary>
		/// TextAttributeを取得
		/// </summary>
		private static TextAttribute GetTextAttribute(UnitCategory cate)
		{
			// GetMember looks up the member by the enum's name; a value with no named member
			// (ToString gives a number) finds nothing and the method returns null. Only
			// TextAttributes declared directly on the member are read.
			MemberInfo member = typeof(UnitCategory).GetMember(cate.ToString()).FirstOrDefault();
			if (member != null)
			{
				return member.GetCustomAttributes(typeof(TextAttribute), false).FirstOrDefault() as TextAttribute;
			}
			return null;
		}

		/// <summary>
		/// Shared by all callers and null until CreateCategoryCheckList first runs.
		/// </summary>
		private static List<UnitCategory> biketypeCategory;

		/// <summary>
		/// カテゴリ名のリストを作る
		/// </summary>
		public static void CreateCategoryCheckList(BikeType cType)
		{
			// A new list replaces the old one on every call. A BikeType with no case below leaves
			// it empty, and each case keeps its categories in the order they are added.
			biketypeCategory = new List<UnitCategory>();

			switch (cType)
			{
				case BikeType.Road:		// ロードバイク
					biketypeCategory.Add(UnitCategory.BMR);
					biketypeCategory.Add(UnitCategory.BTR2);
					biketypeCategory.Add(UnitCategory.EW);
					biketypeCategory.Add(UnitCategory.SC);
					biketypeCategory.Add(UnitCategory.FD);
					biketypeCategory.Add(UnitCategory.RD);
					biketypeCategory.Add(UnitCategory.ST);
					biketypeCategory.Add(UnitCategory.SW);
					biketypeCategory.Add(UnitCategory.EWW);
					biketypeCategory.Add(UnitCategory.DU);
					biketypeCategory.Add(UnitCategory.Di2Adapter);	// ロードまで？
					biketypeCategory.Add(UnitCategory.MU);
					biketypeCategory.Add(UnitCategory.CJ);		// MTBから移動
					break;
				case BikeType.MTB:		// マウンテンバイク
					biketypeCategory.Add(UnitCategory.BMR);
					biketypeCategory.Add(UnitCategory.BTR2);
					biketypeCategory.Add(UnitCategory.EW);
					biketypeCategory.Add(UnitCategory.SC);
					biketypeCategory.Add(UnitCategory.FD);
					biketypeCategory.Add(UnitCategory.RD);
					biketypeCategory.Add(UnitCategory.MU);
					biketypeCategory.Add(UnitCategory.ST);
					biketypeCategory.Add(UnitCategory.SW);
					biketypeCategory.Add(UnitCategory.EWW);
					biketypeCategory.Add(UnitCategory.RSUS);
					biketypeCategory.Add(UnitCategory.SUSSW);
					biketypeCategory.Add(UnitCategory.FSUS);
					biketypeCategory.Add(UnitCategory.DU);
					biketypeCategory.Add(UnitCategory.Di2Adapter);
					biketypeCategory.Add(UnitCategory.MU);
					biketypeCategory.Add(UnitCategory.CJ);		// MTBから移動
					break;
				case BikeType.UrbanCity:		// アーバンシティバイク
					biketypeCategory.Add(UnitCategory.BMR);
					biketypeCategory.Add(UnitCategory.BTR2);
					biketypeCategory.Add(UnitCategory.EW);
					biketypeCategory.Add(UnitCategory.SC);
					biketypeCategory.Add(UnitCategory.RD);
					biketypeCategory.Add(UnitCategory.MU);
					biketypeCategory.Add(UnitCategory.ST);
					biketypeCategory.Add(UnitCategory.SW);
					biketypeCategory.Add(UnitCategory.DU);
					biketypeCategory.Add(UnitCategory.Di2Adapter);
					biketypeCategory.Add(UnitCategory.MU);
					biketypeCategory.Add(UnitCategory.CJ);		// MTBから移動
					break;
				case BikeType.CityTrekking:		// シティ・トレッキングバイク
					biketypeCategory.Add(UnitCategory.DU);
					biketypeCategory.Add(UnitCategory.BT);
					biketypeCategory.Add(UnitCategory.SC);
					biketypeCategory.Add(UnitCategory.MU);
					biketypeCategory.Add(UnitCategory.CJ);
					biketypeCategory.Add(UnitCategory.SW);
					biketypeCategory.Add(UnitCategory.Other);
					biketypeCategory.Add(UnitCategory.BMR);
					biketypeCategory.Add(UnitCategory.BTR2);
					biketypeCategory.Add(UnitCategory.Di2Adapter);
					biketypeCategory.Add(UnitCategory.EW);	// 追加 
					biketypeCategory.Add(UnitCategory.RD);	// 追加
					biketypeCategory.Add(UnitCategory.ST);	// 追加
					break;
				case BikeType.EMTB:		// e-MTB
					biketypeCategory.Add(UnitCategory.DU);
					biketypeCategory.Add(UnitCategory.BT);
					biketypeCategory.Add(UnitCategory.SC);
					biketypeCategory.Add(UnitCategory.RD);
					biketypeCategory.Add(UnitCategory.SW);
					biketypeCategory.Add(UnitCategory.Other);
					biketypeCategory.Add(UnitCategory.BMR);
					biketypeCategory.Add(UnitCategory.BTR2);
					biketypeCategory.Add(UnitCategory.Di2Adapter);
					biketypeCategory.Add(UnitCategory.EW);	// 追加 
					biketypeCategory.Add(UnitCategory.MU);	// 追加
					biketypeCategory.Add(UnitCategory.CJ);	// 追加
					biketypeCategory.Add(UnitCategory.ST);	// 追加
					break;
				case BikeType.OtherEBike:		// その他 e-Bike
					biketypeCategory.Add(UnitCategory.Di2Adapter);
					biketypeCategory.Add(UnitCategory.Other);
					biketypeCategory.Add(UnitCategory.MU);
					biketypeCategory.Add(UnitCategory.SW);
					biketypeCategory.Add(UnitCategory.BT);	// 追加
					biketypeCategory.Add(UnitCategory.BMR);
					biketypeCategory.Add(UnitCategory.BTR2);
					biketypeCategory.Add(UnitCategory.DU);
					biketypeCategory.Add(UnitCategory.RD);	// 追加
					biketypeCategory.Add(UnitCategory.CJ);	// 追加
					biketypeCategory.Add(UnitCategory.ST);	// 追加
					break;
				case BikeType.Single:		// シングル
					biketypeCategory.Add(UnitCategory.BMR);
					biketypeCategory.Add(UnitCategory.BTR2);
					biketypeCategory.Add(UnitCategory.DU);
					biketypeCategory.Add(UnitCategory.Di2Adapter);
					biketypeCategory.Add(UnitCategory.EW);
					biketypeCategory.Add(UnitCategory.SC);
					biketypeCategory.Add(UnitCategory.MU);
					biketypeCategory.Add(UnitCategory.FD);
					biketypeCategory.Add(UnitCategory.RD);
					biketypeCategory.Add(UnitCategory.MU);
					biketypeCategory.Add(UnitCategory.CJ);		// 追加 
					biketypeCategory.Add(UnitCategory.ST);		// 追加
					biketypeCategory.Add(UnitCategory.SW);		// 追加
					biketypeCategory.Add(UnitCategory.EWW);		// 追加
					biketypeCategory.Add(UnitCategory.RSUS);	// 追加
					biketypeCategory.Add(UnitCategory.SUSSW);	// 追加
					biketypeCategory.Add(UnitCategory.FSUS);	// 追加
					biketypeCategory.Add(UnitCategory.BT);		// 追加
					biketypeCategory.Add(UnitCategory.Other);	// 追加
					biketypeCategory.Add(UnitCategory.PCInterface);	// 追加
					break;
			}
		}

		/// <summary>
		/// カテゴリ名のリストをクリアする
		/// </summary>
		public static void ClearCagegoryCheckList()
		{
			// Empties the current list object in place, so any reference handed out earlier by
			// GetBiketypeCategory becomes empty too; the list must have been created first.
			biketypeCategory.Clear();
		}

		/// <summary>
		/// カテゴリ名のリストを返す
		/// </summary>
		public static List<UnitCategory> GetBiketypeCategory(BikeType cType)
		{
			// The argument is not used: this returns the live list from the last
			// CreateCategoryCheckList call, not a copy, so changes by the caller alter the shared
			// list.
			return biketypeCategory;
		}

		/// <summary>
		/// カテゴリ名のリストを返す(BikeType.Singleのみ)
		/// </summary>
		/// <returns>単体診断カテゴリリスト</returns>
		public static List<UnitCategory> GetBiketypeCategorySingle()
		{
			// Saves a copy of the current list, builds the Single list and copies it, then puts a
			// fresh copy of the saved categories back, so the earlier bike-type selection
			// survives. The first clear empties the old list object itself, so references obtained
			// before this call no longer hold those categories.
			List<UnitCategory> ret = new List<UnitCategory>(biketypeCategory);

			ClearCagegoryCheckList();

			CreateCategoryCheckList(BikeType.Single);
			List<UnitCategory> single = new List<UnitCategory>(biketypeCategory);

			ClearCagegoryCheckList();

			biketypeCategory = new List<UnitCategory>(ret);

			return single;
		}
	}
}
