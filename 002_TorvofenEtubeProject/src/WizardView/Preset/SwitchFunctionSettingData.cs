/*
 * Builds one switch button's setting from a unit spec, a button type and a default bit value,
 * storing the type, the bit value and a display name. The constructor computes the name from the
 * incoming default first. Afterwards, for two button types, it may replace the stored bit value
 * based on the model number or the default. SwitchSettingName is static. It checks model-specific
 * D-Fly overrides for four button types, returns empty for ButtonType_Non, and otherwise maps the
 * bit value through a fixed text table.
 */
using System;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Preset
{
	/// <summary>
	/// Switchの機能設定値
	/// </summary>
	public class SwitchFunctionSettingData : WizardContentPanel
	{
		/// <summary>SWのButtonType</summary>
		public SwitchButtonType swSettingType;
		/// <summary>SWのBit値</summary>
		public byte swSettingValue;
		/// <summary>SWのNane</summary>
		public string swSettingName;

		/// <summary>
		/// SW設定値を初期化
		/// </summary>
		/// <param name="spec">ユニット情報</param>
		/// <param name="ButtonType">SWのButtonType</param>
		/// <param name="DefaultConditionValue">SWのデフォルト設定値</param>
		public SwitchFunctionSettingData(UnitSpec spec, SwitchButtonType ButtonType, Byte DefaultConditionValue)
		{
			// The name below is built from this original value, before any model override changes
			// it.
			swSettingValue = DefaultConditionValue;

			// Button types without a case here, such as ButtonType_Non, set nothing more.
			// swSettingType then keeps its enum default and swSettingName stays null.
			switch (ButtonType)
			{
				//--SW-R6000 / SW-E6000
				case SwitchButtonType.ButtonType_2234:
					{
						swSettingType = SwitchButtonType.ButtonType_2234;
						// For "SW-E6000 for Shift" with a default of 5, the name comes from the
						// "D-Fly Ch2" key, and the value then becomes 11.
						swSettingName = SwitchSettingName(spec, swSettingType, swSettingValue);

						// spec must not be null, because ModelNo is read here and inside
						// SwitchSettingName.
						if (spec.ModelNo == "SW-E6000 for Shift")
						{
							//SW-E6000：D_FLYシフトチャンネルに変更する
							swSettingValue = 11;
						}

						break;
					}

				case SwitchButtonType.ButtonType_6699:
					{
						swSettingType = SwitchButtonType.ButtonType_6699;
						swSettingName = SwitchSettingName(spec, swSettingType, swSettingValue);
						break;
					}
				case SwitchButtonType.ButtonType_6600:
					{
						swSettingType = SwitchButtonType.ButtonType_6600;
						swSettingName = SwitchSettingName(spec, swSettingType, swSettingValue);
						break;
					}

				case SwitchButtonType.ButtonType_0709:
					{
						swSettingType = SwitchButtonType.ButtonType_0709;
						swSettingName = SwitchSettingName(spec, swSettingType, swSettingValue);
						break;
					}

				case SwitchButtonType.ButtonType_1211:
					{
						swSettingType = SwitchButtonType.ButtonType_1211;
						swSettingName = SwitchSettingName(spec, swSettingType, swSettingValue);
						break;
					}

				//--SW-E6010-L / SW-E6010-R
				case SwitchButtonType.ButtonType_0910:
					{
						swSettingType = SwitchButtonType.ButtonType_0910;
						swSettingName = SwitchSettingName(spec, swSettingType, swSettingValue);

						// On other models, a default of 5 becomes 11 and any other default becomes
						// 10. For example, a default of 4 stores 10, while its name was built from
						// 4.
						if (spec.ModelNo == "SW-E6010-R")
						{
							//SW-E6010-R：シフトチャンネルに該当するBitのみの設定値
							swSettingValue = 11;
						}
						else if (spec.ModelNo == "SW-E6010-L for Shift")
						{
							//SW-E6010-L：D_FLY CH1シフトチャンネルに設定する。
							swSettingValue = 10;
						}
						else
						{
							if (DefaultConditionValue == 5)
							{
								//DefaultSettingChannel::D_FLY_CH1
								swSettingValue = 11;
							}
							else
							{
								//DefaultSettingChannel::D_FLY_CH0
								swSettingValue = 10;
							}
						}
						break;
					}

				case SwitchButtonType.ButtonType_0911:
					{
						swSettingType = SwitchButtonType.ButtonType_0911;
						swSettingName = SwitchSettingName(spec, swSettingType, swSettingValue);
						break;
					}
			}
		}

		/// <summary>
		/// SW種類/Bit値で決まるNnameを取得
		/// </summary>
		/// <param name="spec">ユニット情報</param>
		/// <param name="ButtonType">SWのButtonType</param>
		/// <param name="ConditionValue">SWのBit値</param>
		/// <returns>SWのNname</returns>
		public static string SwitchSettingName(UnitSpec spec, SwitchButtonType ButtonType, byte ConditionValue)
		{

			//SW種類：D_FLY_CH1	
			if (ButtonType == SwitchButtonType.ButtonType_0910
				|| ButtonType == SwitchButtonType.ButtonType_2234
				|| ButtonType == SwitchButtonType.ButtonType_1211
				|| ButtonType == SwitchButtonType.ButtonType_6600
				)
			{
				// These model overrides apply only to the value 5; every other value goes on to
				// the checks below.
				if ((spec.ModelNo == "SW-E6000 for Shift"
					|| spec.ModelNo == "SW-E6010-R")
					&& ConditionValue == 5)
				{
					return TextTableManager.GetCommonText("D-Fly Ch2");
				}
				else if ((spec.ModelNo == "SW-E6010-L for Shift")
									 && (ConditionValue == 5))
				{
					return TextTableManager.GetCommonText("D-Fly Ch1");
				}
				else if (ButtonType == SwitchButtonType.ButtonType_0910)
				{
					// For 0910 without a model match, 5 and 4 get D-Fly names here. Any other
					// value falls through to the general table.
					if (ConditionValue == 5)
					{
						return TextTableManager.GetCommonText("D-Fly Ch2");
					}
					else if (ConditionValue == 4)
					{
						return TextTableManager.GetCommonText("D-Fly Ch1");
					}
				}
			}

			//SW種類：無し		
			if (ButtonType == SwitchButtonType.ButtonType_Non)
			{
				// This check comes after the D-Fly block, which never handles ButtonType_Non.
				return string.Empty;
			}

			// Values 4 to 7, and any value above 13, return empty. For example, a 6600 button with
			// value 5 on a model not named above gets an empty name.
			switch (ConditionValue)
			{
				//Front Shift up
				case 0:		return TextTableManager.GetCommonText("Front Shift Up");

				//Front Shift Down
				case 1:		return TextTableManager.GetCommonText("Front Shift Down");

				//Rear Shift Up
				case 2:		return TextTableManager.GetCommonText("Rear Shift Up");

				//Rear Shift Down
				case 3:		return TextTableManager.GetCommonText("Rear Shift Down");

				//Firmer
				case 8:		return TextTableManager.GetCommonText("Firmer");

				//Softer
				case 9:		return TextTableManager.GetCommonText("Softer");

				//D_FLY ch1
				case 10:	return TextTableManager.GetCommonText("D-Fly Ch1");

				//D_FLY ch2
				case 11:	return TextTableManager.GetCommonText("D-Fly Ch2");

				//D_FLY ch3
				case 12:	return TextTableManager.GetCommonText("D-Fly Ch3");

				//D_FLY ch4
				case 13:	return TextTableManager.GetCommonText("D-Fly Ch4");

				default: return string.Empty;
			}
		}
	}
}
