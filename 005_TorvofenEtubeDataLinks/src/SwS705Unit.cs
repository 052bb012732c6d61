/*
 * Declares the SW-S705 switch unit on top of SwitchFunctionalUnit. Its shared static spec allows
 * up to six connections and two customizable conditions, and it takes its firmware numbers from
 * the ST6770 series. It also holds a report log entry for each of its two buttons. Each entry
 * loads the switch conditions for the unit in that slot and returns the condition value of button
 * X or Y, and the matching formatter turns that value into localized text.
 * CreateSwitchButtonDefinition supplies the two buttons.
 */
using Commons;
using Torvofen.EtubeCommons;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks {
	/// <summary>
	/// SW-S705
	/// </summary>
	public class SwS705Unit : SwitchFunctionalUnit {


		#region Static

		static UnitSpec unitSpec { get; set; }

		public static UnitSpec Spec {
			get {
				return unitSpec;
			}
		}

		static SwS705Unit() {
			unitSpec = new UnitSpec {
				Category = UnitCategory.SW,
				SeriesNo = 6,
				UnitNo = 1,
				PartNo = 3,
				ModelNo = "SW-S705",
				MaxConnectCount = 6,
				IsBleConnection = true,
				Customize = new SwitchCustomizeSpec {
					SupportConditions = new List<EtubeTuple<byte, string>> {
						EtubeTuple.Create<byte,string>( 0x2, "Rear Shift Up" ),
						EtubeTuple.Create<byte,string>( 0x3, "Rear Shift Down" ),
					},
				},
				RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly
			};
			// Series and unit numbers come from St6770LUnit's spec rather than this unit's, with
			// generation and substrate 2, and the file names are ST6770.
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

			unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>() {
				new UnitLogDefinitionItem()
				{ 
					Key = "SwitchX", 
					UnitKey = null, 
					GetToShowValueInReport = ( value, langName, modelNo ) =>
                    {
                        // Maps a stored condition code to localized text: 0x02 and 0x03 are the
                        // rear shift directions and 0x0a to 0x0d are the four D-FLY channels. Any
                        // other value, such as 0x01, gives an empty string.
                        switch( value )
                        {
                            case 0x02:
                                return TextTableManager.GetCommonTextUnitLog( "Rear Shift Up", langName );

                            case 0x03:
                                return TextTableManager.GetCommonTextUnitLog( "Rear Shift Down", langName );


                            case 0x0a:
                                return TextTableManager.GetCommonTextUnitLog( "D-FLY Ch1", langName );

                            case 0x0b:
                                return TextTableManager.GetCommonTextUnitLog( "D-FLY Ch2", langName );

                            case 0x0c:
                                return TextTableManager.GetCommonTextUnitLog( "D-FLY Ch3", langName );

                            case 0x0d:
                                return TextTableManager.GetCommonTextUnitLog( "D-FLY Ch4", langName );

                            default:
					        return string.Empty;
                        }
					},
					GetUnitLogData = ( slotNo ) => {
						// Connected units are tried first, then the preset-connecting list is
						// searched by slot.
						var unit = UnitManager.Get( slotNo ) as SwitchFunctionalUnit;
						if ( unit == null ) {
							unit = UnitManager.PresetConnectingUnitList.FirstOrDefault( u => u.SlotNo == slotNo ) as SwitchFunctionalUnit;
						}
						// Conditions are loaded before Buttons is read; a false result yields a
						// null log value.
						if ( unit.LoadSwitchCondition() == false ) {
							return null;
						}
						// First throws InvalidOperationException if Buttons has no X button.
						var val = unit.Buttons.First( s => s.ButtonType == SwitchButtonType.X );
						return new long?( val.ConditionValue );
					}
				},
				new UnitLogDefinitionItem()
				{ 
					Key = "SwitchY", 
					UnitKey = null, 
					GetToShowValueInReport = ( value, langName, modelNo ) =>
                    {
                        // Same code-to-text mapping as for SwitchX.
                        switch( value )
                        {
                            case 0x02:
                                return TextTableManager.GetCommonTextUnitLog( "Rear Shift Up", langName );

                            case 0x03:
                                return TextTableManager.GetCommonTextUnitLog( "Rear Shift Down", langName );


                            case 0x0a:
                                return TextTableManager.GetCommonTextUnitLog( "D-FLY Ch1", langName );

                            case 0x0b:
                                return TextTableManager.GetCommonTextUnitLog( "D-FLY Ch2", langName );

                            case 0x0c:
                                return TextTableManager.GetCommonTextUnitLog( "D-FLY Ch3", langName );

                            case 0x0d:
                                return TextTableManager.GetCommonTextUnitLog( "D-FLY Ch4", langName );

                            default:
					        return string.Empty;
                        }
					},
					GetUnitLogData = ( slotNo ) => {
						// Same as the SwitchX reader, except that it reports button Y.
						var unit = UnitManager.Get( slotNo ) as SwitchFunctionalUnit;
						if ( unit == null ) {
							unit = UnitManager.PresetConnectingUnitList.FirstOrDefault( u => u.SlotNo == slotNo ) as SwitchFunctionalUnit;
						}
						if ( unit.LoadSwitchCondition() == false ) {
							return null;
						}
						var val = unit.Buttons.First( s => s.ButtonType == SwitchButtonType.Y );
						return new long?( val.ConditionValue );
					}
				},
			};
		}
		#endregion

		#region Ctor

		/// <summary>
		/// Each instance adopts the shared unitSpec; the slot number is passed to the base class.
		/// </summary>
		public SwS705Unit( byte slotNo ) : base( slotNo ) {
			this.spec = unitSpec;
		}
		#endregion

		/// <summary>
		/// X is built with SW_B and 0x03, and Y with SW_A and 0x2. These are the two codes in
		/// SupportConditions, which the log formatters show as Rear Shift Down and Rear Shift Up.
		/// </summary>
		protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition() {
			return new[] {
				new SwitchButton( SwitchButtonType.X, SwitchConditionType.SW_B, 0x03 ),
				new SwitchButton( SwitchButtonType.Y, SwitchConditionType.SW_A, 0x2 ),
			};
		}
	}
}
