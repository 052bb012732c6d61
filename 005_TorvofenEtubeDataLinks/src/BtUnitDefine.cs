using System;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
	public class BtUnitDefine
	{
		/// <summary>
		/// バッテリー名を取得する
		/// </summary>
		/// <param name="modelNo"></param>
		/// <returns></returns>
		public static string GetDuBatteryName(string modelNo)
		{
			string ret = String.Empty;
			if (modelNo == Text.OTHERS)
			{
				ret = TextTableManager.GetCommonText(Text.OTHERS);
			}
			else if (modelNo == Text.UNKNOWN)
			{
				ret = TextTableManager.GetCommonText(Text.UNKNOWN);
			}
			else
			{
				ret = modelNo;
			}

			return ret;
		}
	}
}
