/*
 * Describes the ST-6871-L switch unit. A static constructor fills one shared UnitSpec with
 * identity numbers, four supported shift conditions, firmware files and two log items, and each
 * instance, made for a slot number, points its spec at it. CreateSwitchButtonDefinition gives the
 * base class the two buttons and their default condition codes, taken from the same 0x00 to 0x03
 * code set listed in SupportConditions.
 */
using System.Collections.Generic;

using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// ST-6871-L Functional Unit
	/// </summary>
	public class St6871LUnit : SwitchFunctionalUnit
	{
		public St6871LUnit(byte slotNo)
			: base(slotNo)
		{
			this.spec = unitSpec;
		}

		public static UnitSpec Spec
		{
			get { return St6871LUnit.unitSpec; }
		}

		protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
		{
			// Button X starts at code 0x01 (Front Shift Down) and Y at 0x00 (Front Shift Up). The
			// three-argument SwitchButton constructor uses that byte as both default and diagnosis
			// value, and X and Y are enabled from the start.
			return new SwitchButton[]{
				new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_B, 0x01),
				new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_A, 0x00),
			};
		}

		static St6871LUnit()
		{
			unitSpec = new UnitSpec()
			{
				Category = UnitCategory.ST,
				SeriesNo = 0x07,
				UnitNo = 0x01,
				PartNo = 0x0A,
				ModelNo = "ST-6871-L",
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
				RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly
			};

			unitSpec.Firmware = new FirmwareSpec()
			{
				DcasFileSpec = new FirmwareFileSpec()
				{
					BaseFileName = "ST6770",
					DownloadFileName = new string[] { "ST6770" },
					UnitGenerationSpecs = new UnitGenerationInfo[]{
						new UnitGenerationInfo(){
							GenerationNo = 2,	// ZeroBase
							SubstrateNo = 2,	// ST-6871 基板
							BootloaderVersion = new BootloaderVersion(),
							FirmwareSeriesNo = St6770LUnit.Spec.SeriesNo,
							FirmwareUnitNo = St6770LUnit.Spec.UnitNo,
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
