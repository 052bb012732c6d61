/*
 * Describes the ST-6871-R switch unit, the right-hand twin of St6871LUnit. It shares SeriesNo
 * 0x07, UnitNo 0x01, the firmware files and the St6770LUnit-derived firmware numbers. It differs
 * only in PartNo 0x09, its model name and the default codes of its buttons. The static constructor
 * builds the one UnitSpec that every instance and the Spec property return.
 */
using System.Collections.Generic;

using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// ST-6871-R Functional Unit
	/// </summary>
	public class St6871RUnit : SwitchFunctionalUnit
	{
		public St6871RUnit(byte slotNo)
			: base(slotNo)
		{
			this.spec = unitSpec;
		}

		public static UnitSpec Spec
		{
			get { return St6871RUnit.unitSpec; }
		}

		protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
		{
			// X defaults to 0x03 (Rear Shift Down) and Y to 0x02 (Rear Shift Up), the rear-shift
			// pair, whereas the left unit maps its buttons to the front-shift codes 0x01 and 0x00.
			return new SwitchButton[]{
				new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_B, 0x03),
				new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_A, 0x02),
			};
		}

		static St6871RUnit()
		{
			unitSpec = new UnitSpec()
			{
				Category = UnitCategory.ST,
				SeriesNo = 0x07,
				UnitNo = 0x01,
				PartNo = 0x09,
				ModelNo = "ST-6871-R",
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
				RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly,
			};

			unitSpec.Firmware = new FirmwareSpec()
			{
				DcasFileSpec = new FirmwareFileSpec()
				{
					BaseFileName = "ST6770",
					DownloadFileName = new string[] { "ST6770" },
					UnitGenerationSpecs = new UnitGenerationInfo[] {
						new UnitGenerationInfo(){
							// GenerationNo is zero-based, so 0x02 is the third generation for the
							// shared ST6770 firmware file.
							GenerationNo = 0x02,	// ZeroBase
							SubstrateNo = 0x02,		// ST-6871 基板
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
