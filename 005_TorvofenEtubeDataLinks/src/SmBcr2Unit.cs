/*
 * Defines the SM-BCR2 PC interface: its USB vendor and product IDs, which PcInterfaceUtils matches
 * against, and its unit and firmware specs with a packet size of 4. Its EndUpdate finishes a
 * firmware write, resets the device and waits for it to reconnect. The data link's
 * reconnection-wait flag stays set for that whole sequence.
 */
using System.Threading;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks {
	public class SmBcr2Unit : PcInterfaceUnit {

		#region Static

		static PcInterfaceDeviceSpec info { get; set; }
		public static PcInterfaceDeviceSpec InterfaceDeviceSpec { get { return info; } private set { info = value; } }

		static UnitSpec spec { get; set; }
		public static UnitSpec Spec { get { return spec; } private set { spec = value; } }

		static SmBcr2Unit() {
			InterfaceDeviceSpec = new PcInterfaceDeviceSpec {
				Name = "SM-BCR2",
				VenderId = "VID_1E44",
				ProductId = "PID_7220",
				HasCapacitor = false
			};

			Spec = new UnitSpec {
				Category = UnitCategory.PCInterface,
				SeriesNo = 4,
				UnitNo = 9,
				ModelNo = "SM-BCR2",
				MaxConnectCount = 1,
				Customize = null,
				Diagnosis = null
			};
			Spec.Firmware = new FirmwareSpec {
				DcasFileSpec = new FirmwareFileSpec {
					BaseFileName = "SMBCR2",
					UnitGenerationSpecs = new UnitGenerationInfo[]{ 
						new UnitGenerationInfo
						{ GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(), FirmwareSeriesNo = Spec.SeriesNo, FirmwareUnitNo = Spec.UnitNo },  
					}
				},
				MaxPacketSize = 4,
			};
		}

		#endregion

		#region Ctor

		public SmBcr2Unit() {
			// Both specs come from the static constructor, so every instance shares the same
			// objects.
			this.devSpec = InterfaceDeviceSpec;
			base.spec = Spec;
		}

		#endregion

		protected override FirmwareUpdateResult EndUpdate() {
			// Set before any end-update call and cleared in finally, so it is reset even if a call
			// throws.
			Unit.datalink.IsWaitingForDeviceReconnection = true;
			var exec_res = CommunicationResult.Error;
			try {
				exec_res = Unit.datalink.dataLink.InstanceFirmware.EndUpdate( -1, true );

				//エンドアップデートに成功した事が前提でリセット
				if ( exec_res == CommunicationResult.Success ) {

					// A fixed one-second pause between a successful end-update and the reset.
					Thread.Sleep( 1000 );



					UnitManager.IsConnectStart = UnitConnecStatus.Connecting;
					// This result is overwritten below; the outcome depends only on whether the
					// device reconnects, which gives Success or TimeOut.
					exec_res = Unit.datalink.dataLink.InstanceFirmware.ResetTarget( -1, true );

					var rec_res = EtubeDataLinksPort.WaitForDeviceReconnection( false );
					if ( rec_res ) {
						exec_res = CommunicationResult.Success;
					}
					else {
						exec_res = CommunicationResult.TimeOut;
					}
				}
			}
			finally {
				Unit.datalink.IsWaitingForDeviceReconnection = false;
			}
			// A failed end-update and a failed reconnection both map to the same common end error.
			return exec_res == CommunicationResult.Success
				? FirmwareUpdateResult.Success
				: FirmwareUpdateResult.FirmwareUpdateEndError_CommonError;
		}
	}
}
