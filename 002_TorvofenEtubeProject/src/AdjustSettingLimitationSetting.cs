/*
 * Provides one shared OptionSettingBase instance tied to a fixed data file name, and the private
 * constructor leaves Instance as the only way to obtain it.
 */
using Commons.Structure;

namespace Torvofen.EtubeProject
{
	public sealed class AdjustSettingLimitationSetting : OptionSettingBase
	{
		private static readonly AdjustSettingLimitationSetting instance = new AdjustSettingLimitationSetting();

		public static AdjustSettingLimitationSetting Instance
		{
			get
			{
				return instance;
			}
		}

		public override string FileName
		{
			get
			{
				return "_AdjustSettingLimitationSetting.dat";
			}
		}

		private AdjustSettingLimitationSetting()
		{
		}
	}
}
