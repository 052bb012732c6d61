using Commons;
using Torvofen.EtubeCommons;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks {
	/// <summary>
	/// ST-S705
	/// </summary>
	public class StS705Unit : SwitchFunctionalUnit {

		#region Static

		static UnitSpec unitSpec { get; set; }

		public static UnitSpec Spec {
			get {
				return unitSpec;
			}
		}

		static StS705Unit() {
			unitSpec = new UnitSpec {
				Category = UnitCategory.ST,
				SeriesNo = 6,
				UnitNo = 1,
				PartNo = 2,
				ModelNo = "ST-S705-R",
				MaxConnectCount = 6,
				IsBleConnection = true,
				Customize = new SwitchCustomizeSpec {
					SupportConditions = new List<EtubeTuple<byte, string>> {
						EtubeTuple.Create<byte,string>( 0x2, "Rear Shift Up" ),
						EtubeTuple.Create<byte,string>( 0x3, "Rear Shift Down" ),
					},
				},
				RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly,
			};
			unitSpec.Firmware = new FirmwareSpec {
				DcasFileSpec = new FirmwareFileSpec {
					BaseFileName = "ST6770",
					DownloadFileName = new[] { "ST6770" },
					UnitGenerationSpecs = new UnitGenerationInfo[]{
						new UnitGenerationInfo
						{ GenerationNo = 2, SubstrateNo = 2, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(), FirmwareSeriesNo = St6770LUnit.Spec.SeriesNo, FirmwareUnitNo = St6770LUnit.Spec.UnitNo },
					},
				},  
			};

			// ST-S705 uses the shared helper, while SW-S705 defines its log entries inline.
			unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>() {
				StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
				StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY")
			};
		}
		#endregion

		#region Ctor
		public StS705Unit( byte slotNo ) : base( slotNo ) {
			this.spec = unitSpec;
		}
		#endregion

		protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition() {
			// Button X maps to SW_A with default 0x03 and Y to SW_B with default 0x02. SwS705Unit
			// has the reverse mapping.
			return new[] {
				new SwitchButton( SwitchButtonType.X, SwitchConditionType.SW_A, 0x03 ),
				new SwitchButton( SwitchButtonType.Y, SwitchConditionType.SW_B, 0x02 ),
			};
		}
	}
}
