using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks {
	/// <summary>
	/// SM-BTR2 unit. Like SM-BMR2 it is a master unit, with its own series number 5.
	/// </summary>
	public class SmBtr2Unit : Unit {

		#region Static
		static UnitSpec btr2Spec { get; set; }

		public static UnitSpec Spec {
			get {
				return btr2Spec;
			}
		}

		static SmBtr2Unit() {
			btr2Spec = new UnitSpec {
				Category = UnitCategory.BTR2,
				SeriesNo = 5,
				UnitNo = 0,
				ModelNo = "SM-BTR2",
				MaxConnectCount = 1,
				IsMaster = true, 
				Customize = null,
			};
			btr2Spec.Firmware = new FirmwareSpec {
				DcasFileSpec = new FirmwareFileSpec {
					BaseFileName = "SMBTR2",
					UnitGenerationSpecs = new UnitGenerationInfo[]{ 
						new UnitGenerationInfo
						{ GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(), FirmwareSeriesNo = btr2Spec.SeriesNo, FirmwareUnitNo = btr2Spec.UnitNo },  
					}
				},
				RequiredMinimumVersion = CompatibilityConfig.RequiredFirmwareVersion,
			};
		}
		#endregion
		#region Ctor
		public SmBtr2Unit( byte slotNo ) : base( slotNo ) {
			this.spec = btr2Spec;
		}
		#endregion
	}
}
