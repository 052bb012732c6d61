/*
 * Describes one unit model and lets the program talk to it. A static constructor builds one shared
 * UnitSpec with firmware file details and two report log entries, and each instance points its
 * spec at that shared object. Each log entry finds the unit for a slot through UnitManager, or in
 * the preset-connecting list if it is not connected, and reads a value over the data link.
 * Instance methods build commands with first code 11 and different second codes. They read the
 * adjust level, set it with or without a checked reply, send a shift level, or set the shift mode.
 */
using Commons;
using Torvofen.EtubeCommons;
using System.Collections.Generic;
using System.Linq;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks {
	public class MuS705Unit : Unit {

		#region Static

		/// <summary>
		/// Built once by the static constructor, shared by every instance and exposed read-only
		/// through Spec.
		/// </summary>
		static UnitSpec muS705Spec { get; set; }

		public static UnitSpec Spec {
			get { return muS705Spec; }
		}

		static MuS705Unit() {
			muS705Spec = new UnitSpec {
				Category = UnitCategory.MU,
				SeriesNo = 6,
				UnitNo = 4,
				ModelNo = "MU-S705",
				MaxConnectCount = 1,
				IsBleConnection = true,
			};
			// Uses the spec's own SeriesNo and UnitNo, so it must be assigned after the UnitSpec
			// initializer above has run.
			muS705Spec.Firmware = new FirmwareSpec {
				DcasFileSpec = new FirmwareFileSpec {
					BaseFileName = "MUS705",
					DownloadFileName = new[] { "MUS705" },
					UnitGenerationSpecs = new UnitGenerationInfo[]{
						new UnitGenerationInfo
						{ GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new BootloaderVersion(), FirmwareSeriesNo = muS705Spec.SeriesNo, FirmwareUnitNo = muS705Spec.UnitNo },
					},
				},  
			};

			muS705Spec.UnitLogDefinitions = new List<UnitLogDefinitionItem>() {
				new UnitLogDefinitionItem()
				{ 
					Key = "AdjustLevel",
					UnitKey = null,
					GetToShowValueInReport = ( value, langName, modelNo ) => { return string.Format( "{0}",value ); },
					GetUnitLogData = (slotNo) => {
						// Connected units are tried first; a unit that is still being
						// preset-connected is found by matching SlotNo.
						var unit = UnitManager.Get( slotNo ) as MuS705Unit;
						if ( unit == null ) {
							unit = UnitManager.PresetConnectingUnitList.FirstOrDefault( u => u.SlotNo == slotNo ) as MuS705Unit;
						}
						var result = unit.GetAdjustLevel();
						// GetAdjustLevel returns null when the command fails, which becomes a null
						// log value; only the current level (Item1) is logged, not the maximum.
						if ( result == null ) {
							return null;
						}
						return new long?( result.Item1 );
					}
				},
				new UnitLogDefinitionItem()
				{
					Key = "UnitGear", 
					UnitKey = null, 
					GetToShowValueInReport = ( value, langName, modelNo ) => { return string.Format( EtubeCommons.TextTableManager.GetCommonTextUnitLog( "ShiftCount-plural", langName ),value ); },
					GetUnitLogData = ( slotNo ) => {
						byte[] preInfo;
						// The log value is the second byte of the buffer filled by GetGearMinMax,
						// and it is read only after a successful call.
						var result = MUUnitDataLink.GetGearMinMax( slotNo, out preInfo );
						if ( result != CommunicationResult.Success ) {
							return null;
						}
						return new long?( preInfo[ 1 ] );
					}
				},
			};

		}

		#endregion

		#region Ctor

		public MuS705Unit( byte slotNo ) : base( slotNo ) {
			this.spec = muS705Spec;
		}


		#endregion

		/// <summary>
		/// Sends a read request with one zero parameter byte and expects a two-byte reply. On
		/// success both bytes are read as signed values, so 0xFF becomes -1. Any result other than
		/// success returns null.
		/// </summary>
		public EtubeTuple<sbyte, sbyte> GetAdjustLevel() {

			var commandName = "EXTM_RA_ADJ_LV_GET";

			var setting = UnitCommandSetting.Make( this.SlotNo, 11, 20, new byte[ 1 ] )
				.SetCommandName( commandName )
				.SetReplyParamLength( 2 )
				.RemoveLogOutputTimings( CommunicationResult.Success );
			var result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
			if ( result.Result == CommunicationResult.Success ) {
				var current = (sbyte)result.Parameters[ 0 ];
				var max = (sbyte)result.Parameters[ 1 ];
				EtubeDataLinksLog.ReceiveNormalResponseLog( SlotNo, commandName, new[] { "current", current.ToString(), "max", max.ToString() } );
				return EtubeTuple.Create( current, max );
			}
			return null;
		}

		/// <summary>
		/// Sends the same four-byte payload as SetAdjust but does not wait for a reply, then logs
		/// the send; a signed level of -1 goes out as 0xFF.
		/// </summary>
		public void SendTargetAdjustLevel( sbyte targetLevel, sbyte maxLevel ) {

			var param = new byte[] { (byte)targetLevel, (byte)maxLevel, 0, 0 };

			EtubeDataLinksUnitCommand.SendUnitCommandData( 11, 16, param, this.SlotNo );
			EtubeDataLinksLog.SendCommandLog( SlotNo, "EXTM_RA_ADJ_LV_SET", new[] { "target", targetLevel.ToString(), "max", maxLevel.ToString() } );
		}

		/// <summary>
		/// Succeeds only when a one-byte reply arrives whose first byte equals the target cast to a
		/// byte; for example, a target of -2 needs a reply of 0xFE.
		/// </summary>
		public bool SetAdjust( sbyte targetLevel, sbyte maxLevel ) {

			var param = new byte[] { (byte)targetLevel, (byte)maxLevel, 0, 0 };

			var setting = UnitCommandSetting.Make( this.SlotNo, 11, 16, param )
				.SetCommandName( "EXTM_RA_ADJ_LV_SET" )
				.SetReplyParamLength( 1 )
				.SetReplyParamChecker( ( recvParam ) => ( recvParam[ 0 ] == (byte)targetLevel ) );
			var result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
			return result.Result == CommunicationResult.Success;
		}

		/// <summary>
		/// Sends two unsigned bytes without waiting for a reply; unlike the adjust commands, the
		/// payload is not padded to four bytes.
		/// </summary>
		public void SendTargetShiftLevel( byte targetLevel, byte maxLevel ) {

			var param = new byte[] { targetLevel, maxLevel };

			EtubeDataLinksUnitCommand.SendUnitCommandData( 11, 8, param, this.SlotNo );
			EtubeDataLinksLog.SendCommandLog( SlotNo, "EXTM_RA_SFT_LV_SET", new[] { "target", targetLevel.ToString(), "max", maxLevel.ToString() } );
		}

		/// <summary>
		/// モード設定 (0 : マニュアルモード, 1:アクティブモード, 2:フォローモード)
		/// </summary>
		/// <param name="shiftMode"></param>
		/// <returns></returns>
		public bool SetShiftMode( byte shiftMode ) {
			// No reply length or checker is set, so success depends only on the communication
			// result of the exchange.
			var param = new byte[] { shiftMode };

			var setting = UnitCommandSetting.Make( this.SlotNo, 11, 0, param )
				.SetCommandName( "EXTM_RA_SFT_MODE_SET" );
			var result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
			return result.Result == CommunicationResult.Success;
		}
	}
}
