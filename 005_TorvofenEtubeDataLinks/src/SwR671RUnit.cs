/*
 * Describes the SW-R671-R switch, the right-hand counterpart of SW-R671-L, with X and Y buttons.
 * The shared static spec lists four shift conditions and ST6770 firmware whose numbers are read
 * from St6770LUnit's spec. It also holds two unit-log entries. For a given slot, each entry
 * locates the switch unit, reloads its conditions and returns one button's condition value as an
 * int, or null if loading fails. The override below defines the two buttons the base class works
 * with.
 */
using System.Collections.Generic;
using System.Linq;

using Torvofen.EtubeCommons;

using Commons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Unitクラスの実装 - SW-R671-R.
    /// </summary>
    /// <remarks>このUnitはスペシャルユニットです．</remarks>
    public class SwR671RUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// ユニットの仕様情報.
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// ユニットの仕様情報への参照を返します.
        /// </summary>
        public static UnitSpec Spec
        {
            get
            {
                return SwR671RUnit.unitSpec;
            }
        }

        /// <summary>
        /// 静的なメンバの初期化を行います.
        /// </summary>
        static SwR671RUnit()
        {   
            // Identical to the L-side spec except for PartNo 0x05 and the model name, so PartNo is
            // the field that tells the two apart.
            SwR671RUnit.unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 0x02,
                UnitNo = 0x01,
                PartNo = 0x05,
                ModelNo = "SW-R671-R",
                MaxConnectCount = 0x06,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte,string>>()
                    {
                        EtubeTuple.Create<byte, string>( 0x00, "Front Shift Up" ),
                        EtubeTuple.Create<byte, string>( 0x01, "Front Shift Down" ),
                        EtubeTuple.Create<byte, string>( 0x02, "Rear Shift Up" ),
                        EtubeTuple.Create<byte, string>( 0x03, "Rear Shift Down" ),
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly,
            };

            // Uses St6770LUnit's series and unit numbers, which runs that class's static
            // constructor before this one finishes; only generation 2 is listed.
            SwR671RUnit.unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "ST6770",
                    DownloadFileName = new string[] { "ST6770" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 2,
                            SubstrateNo = 2,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = St6770LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = St6770LUnit.Spec.UnitNo,
                        }
                    }
                }
            };

            SwR671RUnit.unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchX",
                    UnitKey = null,
                    GetUnitLogData = delegate( byte slotNo )
                    {
                        // Prefers a connected unit on the slot and otherwise takes the preset
                        // connecting unit with the same slot number, cast to SwitchFunctionalUnit.
                        var unit = UnitManager.Get( slotNo ) as SwitchFunctionalUnit 
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault( u=>u.SlotNo == slotNo ) as SwitchFunctionalUnit;
                        // Reloading first keeps the logged value current; if the load fails the
                        // entry yields null.
                        if ( unit.LoadSwitchCondition() == false ) {
                            return null;
                        }
                        // Returns the X button's condition value as an int.
                        var switchX = unit.Buttons.First( s=>s.ButtonType == SwitchButtonType.X );
                        return ( int )switchX.ConditionValue;
                    }
                },

                new UnitLogDefinitionItem()
                {
                    Key = "SwitchY",
                    UnitKey = null,
                    GetUnitLogData = delegate( byte slotNo )
                    {
                        var unit = UnitManager.Get( slotNo ) as SwitchFunctionalUnit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault( u=>u.SlotNo == slotNo ) as SwitchFunctionalUnit;
                        if ( unit.LoadSwitchCondition() == false ) {
                            return null;
                        }
                        // Reads the Y button; the local name does not change which button is used.
                        var switchX = unit.Buttons.First( s=>s.ButtonType == SwitchButtonType.Y );
                        return ( int )switchX.ConditionValue;
                    }
                }
            };
        }

        /// <summary>
        /// 引数付きコンストラクタ.
        /// </summary>
        /// <param name="slotNo">ユニットが接続されているスロット番号.</param>
        public SwR671RUnit( byte slotNo )
            : base( slotNo )
        {
            this.spec = SwR671RUnit.unitSpec;
        }

        /// <summary>
        /// スイッチのボタン定義を生成します.
        /// </summary>
        /// <returns>ボタンの定義リスト.</returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // X maps to SW_B with 0x03 and Y to SW_A with 0x02, where the L-side switch uses 0x01
            // and 0x00.
            return new SwitchButton[] {
                new SwitchButton( SwitchButtonType.X, SwitchConditionType.SW_B, 0x03 ),
                new SwitchButton( SwitchButtonType.Y, SwitchConditionType.SW_A, 0x02 ),
            };
        }
    }
}
