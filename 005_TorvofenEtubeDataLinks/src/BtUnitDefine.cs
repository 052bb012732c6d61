/*
 * Turns a battery model number into display text: the two placeholder model numbers DuBtOthers and
 * DuBtUnknown are replaced by their common text, and any other value, null included, is returned
 * unchanged.
 */
using System;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;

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
			if (modelNo == Constants.Units.ModelNoes.DuBtOthers)
			{
				ret = TextTableManager.GetCommonText(Constants.Units.ModelNoes.DuBtOthers);
			}
			else if (modelNo == Constants.Units.ModelNoes.DuBtUnknown)
			{
				ret = TextTableManager.GetCommonText(Constants.Units.ModelNoes.DuBtUnknown);
			}
			else
			{
				ret = modelNo;
			}

			return ret;
		}
	}
}
