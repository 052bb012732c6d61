/*
 * Defines the shared static spec and firmware file details for the SC-S705 unit, and ties its
 * preset checks to one firmware version threshold from CompatibilityConfig. A version at or above
 * that threshold counts as supporting display time, and preset is allowed only for such units. A
 * candidate firmware version is compatible when it lies on the same side of the threshold as the
 * unit's current version.
 */
using System;

namespace Torvofen.EtubeDataLinks {
	public class ScS705Unit : Unit {

		#region Static

		static UnitSpec unitSpec { get; set; }

		public static UnitSpec Spec {
			get { return unitSpec; }
		}

		static ScS705Unit() {
			unitSpec = new UnitSpec {
				Category = UnitCategory.SC,
				SeriesNo = 6,
				UnitNo = 2,
				ModelNo = "SC-S705",
				MaxConnectCount = 1,
			};
			unitSpec.Firmware = new FirmwareSpec {
				DcasFileSpec = new FirmwareFileSpec {
					BaseFileName = "SCS705",
					UnitGenerationSpecs = new UnitGenerationInfo[]{
						new UnitGenerationInfo
						{ GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(), FirmwareSeriesNo = unitSpec.SeriesNo, FirmwareUnitNo = unitSpec.UnitNo },
					},
				},  
			};
		}

		#endregion

		#region Ctor
		public ScS705Unit( byte slotNo ) : base( slotNo ) {
			base.spec = unitSpec;
		}

		#endregion




		#region Preset

		public override bool IsPossibleToPreset {
			get {
				// A null Version makes preset impossible.
				return ( Version != null ) && !( Version.CompareTo( CompatibilityConfig.RequiredFirmwareVersion_ScS705_DisplayTime ) < 0 );
			}
		}

		#endregion

		#region DisplayTime
		/// <summary>
		/// いまメモリーに鎮座しているユニットが、標準時間表示の対応を満たすかどうかを示す
		/// 信頼できるかどうか判断するためにはUpdateより以後に取得しないとならないプロパティ！
		/// </summary>
		public bool IsSupportedVersionToDisplayTime {
			get {
				return ( Version != null ) && !( Version.CompareTo( CompatibilityConfig.RequiredFirmwareVersion_ScS705_DisplayTime ) < 0 );
			}
		}

		/// <summary>
		/// 指定したバージョンの標準時間表示の対応状態が、現在のユニットの対応状態と一致するかどうかを返す
		/// </summary>
		/// <param name="fwVersion"></param>
		/// <returns>
		/// 対応状態が一致すればtrue
		/// </returns>
		public override bool IsCompatibleToPreset( Torvofen.EtubeCommons.FirmwareVersion fwVersion ) {
			// Compares integer forms here, while the property uses CompareTo. For example, if the
			// unit is supported and fwVersion is null, b is false and the method returns false.
			var b = ( fwVersion != null ) && !( fwVersion.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_ScS705_DisplayTime.ToInteger() );
			if ( ( IsSupportedVersionToDisplayTime && b )
				|| ( !IsSupportedVersionToDisplayTime && !b ) ) {
				return true;
			}
			return false;
		}

#endregion


	}
}
