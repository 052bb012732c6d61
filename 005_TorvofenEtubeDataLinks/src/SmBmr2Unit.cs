/*
 * Declares the SM-BMR2 unit. A static constructor builds one shared spec, marked as master and
 * with no customize spec, plus firmware details that require at least CompatibilityConfig's
 * general required version.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks {
	public class SmBmr2Unit : Unit {

		#region Static
		static UnitSpec bmr2Spec { get; set; }

		public static UnitSpec Spec {
			get {
				return bmr2Spec;
			}
		}

		static SmBmr2Unit() {
			bmr2Spec = new UnitSpec {
				Category = UnitCategory.BMR,
				SeriesNo = 4,
				UnitNo = 0,
				ModelNo = "SM-BMR2",
				MaxConnectCount = 1,
				IsMaster = true,
				Customize = null
			};
			bmr2Spec.Firmware = new FirmwareSpec {
				DcasFileSpec = new FirmwareFileSpec {
					BaseFileName = "SMBMR2",
					UnitGenerationSpecs = new UnitGenerationInfo[]{ 
						new UnitGenerationInfo
						{ GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(), FirmwareSeriesNo = bmr2Spec.SeriesNo, FirmwareUnitNo = bmr2Spec.UnitNo },  
					}
				},
				RequiredMinimumVersion = CompatibilityConfig.RequiredFirmwareVersion,
			};

		}

		#endregion

		#region Ctor
		/// <summary>
		/// Instances differ only in slot number, and all of them share bmr2Spec.
		/// </summary>
		public SmBmr2Unit( byte slotNo ) : base( slotNo ) {
			this.spec = bmr2Spec;
		}
		#endregion
	}
}
