/*
 * Groups UnitDataItem objects by their Category string, keeping each category's items in the order
 * they were added; Get and ForEachCategory treat an unknown category as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks {

	/// <summary>
	/// ユニット情報のコレクションを作る
	/// </summary>
	public class UnitData {
		/// <summary>
		/// 接続したユニットの情報をMap型でストアする。
		/// </summary>
		private readonly IDictionary<string, IList<UnitDataItem>> items = new Dictionary<string, IList<UnitDataItem>>();

		public UnitData() {
		}

		public bool IsEmpty {
			get { return items.Count == 0; }
		}

		public bool HasCategory(string category) {
			return items.ContainsKey(category);
		}

		public void Add(UnitDataItem item) {
			if (!items.ContainsKey(item.Category)) {
				// The first item of a category creates its list, so HasCategory and IsEmpty change
				// only on that first Add.
				items[item.Category] = new List<UnitDataItem>();
			}
			items[item.Category].Add(item);
		}

		public void ForEachCategory(string category, Action<UnitDataItem> action) {
			foreach (UnitDataItem item in this.Get(category)) {
				action(item);
			}
		}

		public IEnumerable<UnitDataItem> Get(string category) {
			if (!items.ContainsKey(category)) {
				return Enumerable.Empty<UnitDataItem>();
			}
			return items[category];
		}
	}
}
