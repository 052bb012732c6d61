/*
 * Describes the ST-R785-L switch unit. One static UnitSpec, built before first use, carries its
 * identity (SeriesNo 0x05, PartNo 0x01), four supported shift conditions, the ST9070 firmware
 * files and two log items, and every instance points at it. Besides its two active buttons, the
 * unit reports two placeholder buttons through CreateDummyButtons.
 */
using System.Collections.Generic;

using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// ST-R785-L Unit.
	/// </summary>
	public class StR785LUnit : SwitchFunctionalUnit
	{
		public StR785LUnit(byte slotNo)
			: base(slotNo)
		{
			this.spec = unitSpec;
		}

		public static UnitSpec Spec
		{
			get { return StR785LUnit.unitSpec; }
		}

		protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
		{
			// Unlike the ST-6871 units, X is bound to SW_A and Y to SW_B; their defaults 0x00 and
			// 0x01 are the Front Shift Up and Front Shift Down codes.
			return new SwitchButton[]{
				new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 0x00),
				new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 0x01),
			};
		}

		protected override IEnumerable<SwitchButton> CreateDummyButtons()
		{
			// The two-argument SwitchButton constructor gives each dummy the default code 0x0F,
			// and the Dummy type makes InitializeEnabled leave its enabled state unset. The
			// initializer then sets IsEnabled to false, so these buttons read as disabled and
			// IsAvailalbilityConfirmationRequired returns false instead of true.
			return new SwitchButton[]{
				new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_S){ IsEnabled = false },
				new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_C){ IsEnabled = false }
			};
		}

		static StR785LUnit()
		{
			unitSpec = new UnitSpec()
			{
				Category = UnitCategory.ST,
				SeriesNo = 0x05,
				UnitNo = 0x01,
				PartNo = 0x01,
				ModelNo = "ST-R785-L",
				MaxConnectCount = 6,
				IsBleConnection = true,
				Customize = new SwitchCustomizeSpec()
				{
					SupportConditions = new List<EtubeTuple<byte, string>>()
					{
						// Condition TypeをFWに送信する値に修正する
						EtubeTuple.Create<byte, string>((byte)0x00, "Front Shift Up"),
						EtubeTuple.Create<byte, string>((byte)0x01, "Front Shift Down"),
						EtubeTuple.Create<byte, string>((byte)0x02, "Rear Shift Up"),
						EtubeTuple.Create<byte, string>((byte)0x03, "Rear Shift Down"),
					},
				},
				// TECH_CLIENT-774
				RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St9070_DFly,
			};

			unitSpec.Firmware = new FirmwareSpec()
			{
				DcasFileSpec = new FirmwareFileSpec()
				{
					BaseFileName = "ST9070",
					DownloadFileName = new string[] { "ST9070" },
					UnitGenerationSpecs = new UnitGenerationInfo[]{
						new UnitGenerationInfo(){
							GenerationNo = 0x00,		// ZeroBase
							SubstrateNo = 0x01,		// ST-R785 基板
							BootloaderVersion = new BootloaderVersion(),
							FirmwareSeriesNo = St9070LUnit.Spec.SeriesNo,
							FirmwareUnitNo = St9070LUnit.Spec.UnitNo,
						}
					}
				}
			};
			
			// TECH_CLIENT-47 TECH_CLIENT-48 TECH_CLIENT-49 TECH_CLIENT-50
			unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
			{
				StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
				StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
			};
		}

		private static UnitSpec unitSpec;
	}
}
