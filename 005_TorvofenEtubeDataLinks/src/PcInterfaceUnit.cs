/*
 * Abstract base for PC interface devices. It starts at slot 0 and normally reports the data link's
 * PC application slot number, and it adds a COM port name and a device spec. During a firmware
 * update it switches to its own base slot, sets that slot to 255 and runs the base update. A
 * finally block then restores the earlier slot, so a failure cannot leave the override active.
 * StartUpdate does nothing, and firmware data goes through the data link's firmware instance.
 */
using System;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks {
	public abstract class PcInterfaceUnit : Unit {

		protected PcInterfaceDeviceSpec devSpec;

		/// <summary>
		/// When false, SlotNo ignores the stored slot; UpdateFirmware sets it true only while an
		/// update runs.
		/// </summary>
		protected bool useBaseSlotNo = false;


		public PcInterfaceUnit()
			: base( 0 ) {
		}

		public PcInterfaceDeviceSpec PcInterfaceDeviceSpec {
			get {
				return this.devSpec;
			}
		}

		string ctx;
		public string ComPortName {
			get { return this.ctx; }
			set { this.ctx = value; }
		}

		public override byte SlotNo {
			get {
				if (useBaseSlotNo) {
					return base.SlotNo;
				}
				return Unit.datalink.PCAppliSlotNo;
			}
		}

		private volatile bool isPowerInfoSend;
		public bool IsPowerInfoSend {
			get {
				return this.isPowerInfoSend;
			}
			internal set {
				this.isPowerInfoSend = value;
			}
		}

		/// <summary>
		/// True only when UnitManager has no master unit; OperationalMode takes its value from
		/// this.
		/// </summary>
		public override bool IsMaster {
			get { return (UnitManager.Master == null); }
		}

		public byte OperationalMode {
			get { return ((IsMaster) ? (byte)0x20 : (byte)0); }
		}

		protected override FirmwareUpdateResult StartUpdate( FirmwareUpdatePattern updatePattern ) {
			return FirmwareUpdateResult.Success;
		}

		protected override FirmwareUpdateResult SendUpdateData( byte[] firmwareData, EtubeCommons.UpdateRemainingTime.MiconType type ) {
			// The packet size comes from the subclass firmware spec, for example 4 for SM-BCR2;
			// any result other than success maps to the common send error.
			var result = Unit.datalink.dataLink.InstanceFirmware.SendUpdateData( firmwareData, this.UnitSpec.Firmware.MaxPacketSize, true, 3000, true );
			return ( result == CommunicationResult.Success ) ? FirmwareUpdateResult.Success : FirmwareUpdateResult.SendFirmwareDataError_CommonError;
		}

		/// <summary>
		/// ユニットにファームウェアを書き込む
		/// </summary>
		/// <param name="firmwareData">
		/// 書き込むPackedFirmware
		/// </param>
		/// <param name="userInfo">InformationSectorに書き込むユーザー情報</param>
		public override FirmwareUpdateResult UpdateFirmware(  GenerationFirmwareFileSet firmwareData, byte[] userInfo ) {
			// Read before useBaseSlotNo is set, so this holds the PC application slot number,
			// which is later written back into the base slot.
			byte originalSlotNo = SlotNo;

			try {
				useBaseSlotNo = true;
				SlotNo = 255;

				var result = base.UpdateFirmware( firmwareData, userInfo );

				if ( result == FirmwareUpdateResult.Success ) {
					//成功時のみアップデート時のバージョンを設定
					UnitManager.PcInterfaceInfo.Unit.Version = firmwareData.Version;
				}
				return result;
			}
			finally {
				SlotNo = originalSlotNo;
				useBaseSlotNo = false;
			}
		}

	}
}
