/*
 * Stores values in a two-level dictionary keyed by entry name, then by field. Set creates the
 * inner dictionary on first use and overwrites a repeated field, so setting x to 1 then 2 under
 * one name leaves 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
	/// <summary>
	/// 保証書、switch要素内のデータ格納クラス
	/// 保証書のみのデータは登録しない
	/// </summary>
	public class WarrantySwitchInfo
	{
		private Dictionary<string, Dictionary<string, object>> item = new Dictionary<string, Dictionary<string, object>>();
		public Dictionary<string, Dictionary<string, object>> Get()
		{
			return item;
		}

		public void Set(string name, KeyValuePair<string, object> value)
		{
			if (!item.Keys.Contains(name)) {
				item.Add(name, new Dictionary<string, object>());
			}

			if (!item[name].Keys.Contains(value.Key)) {
				item[name].Add(value.Key, value.Value);
			} else {
				item[name][value.Key] = value.Value;
			}
		}
	}
}
