/*
 * Describes the SW-R671-L switch, a SwitchFunctionalUnit with X and Y buttons. Its static
 * constructor builds a shared spec listing four supported shift conditions and ST6770 firmware
 * whose series and unit numbers come from St6770LUnit's spec. The spec also holds two unit-log
 * entries. Each entry, given a slot, finds the switch unit, reloads its switch conditions and
 * returns one button's condition value as an int, or null when loading fails.
 * CreateSwitchButtonDefinition supplies the button layout the base class uses.
 */
using System.Collections.Generic;
using System.Linq;

using Torvofen.EtubeCommons;

using Commons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Unitクラスの実装 - SW-R671-L.
    /// </summary>
    /// <remarks>このUnitはスペシャルユニットです．</remarks>
    public class SwR671LUnit : SwitchFunctionalUnit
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
                return SwR671LUnit.unitSpec;
            }
        }

        /// <summary>
        /// 静的なメンバの初期化を行います.
        /// </summary>
        static SwR671LUnit()
        {
            // PartNo 0x06 is what separates this spec from SW-R671-R, which has the same series
            // and unit numbers but PartNo 0x05; codes 0x00–0x03 are the conditions offered for
            // customization.
            SwR671LUnit.unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 0x02,
                UnitNo = 0x01,
                PartNo = 0x06,
                ModelNo = "SW-R671-L",
                MaxConnectCount = 0x06,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<Commons.EtubeTuple<byte, string>>()
                    {
                        EtubeTuple.Create<byte, string>( 0x00, "Front Shift Up" ),
                        EtubeTuple.Create<byte, string>( 0x01, "Front Shift Down" ),
                        EtubeTuple.Create<byte, string>( 0x02, "Rear Shift Up" ),
                        EtubeTuple.Create<byte, string>( 0x03, "Rear Shift Down" ),
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly,
            };

            // Reading St6770LUnit.Spec here runs that class's static constructor first, so these
            // firmware entries carry St6770LUnit's series and unit numbers, not this unit's. Only
            // generation 2 is listed.
            SwR671LUnit.unitSpec.Firmware = new FirmwareSpec()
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

            SwR671LUnit.unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchX",
                    UnitKey = null,
                    GetUnitLogData = delegate( byte slotNo )
                    {
                        // Looks among connected units first and falls back to the preset
                        // connecting list entry with the same slot number; either result is cast
                        // to SwitchFunctionalUnit.
                        var unit = UnitManager.Get( slotNo ) as SwitchFunctionalUnit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault( u => u.SlotNo == slotNo ) as SwitchFunctionalUnit;
                        // Conditions are reloaded before reading, so the logged value reflects the
                        // unit at log time; a failed load logs null.
                        if ( unit.LoadSwitchCondition() == false ) {
                            return null;
                        }
                        // Finds the X button created by CreateSwitchButtonDefinition and returns
                        // its condition value as an int.
                        var switchX = unit.Buttons.First( s => s.ButtonType == SwitchButtonType.X );
                        return (int)switchX.ConditionValue;
                    }
                },

                new UnitLogDefinitionItem()
                {
                    Key = "SwitchY",
                    UnitKey = null,
                    GetUnitLogData = delegate( byte slotNo )
                    {
                        var unit = UnitManager.Get( slotNo ) as SwitchFunctionalUnit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault( u => u.SlotNo == slotNo ) as SwitchFunctionalUnit;
                        // Same lookup and reload as the SwitchX entry, but the value comes from
                        // the Y button.
                        if ( unit.LoadSwitchCondition() == false ) {
                            return null;
                        }
                        var switchY = unit.Buttons.First( s => s.ButtonType == SwitchButtonType.Y );
                        return (int)switchY.ConditionValue;
                    }
                }
            };
        }

        /// <summary>
        /// 引数付きコンストラクタ.
        /// </summary>
        /// <param name="slotNo">ユニットが接続されているスロット番号.</param>
        public SwR671LUnit( byte slotNo )
            : base( slotNo )
        {
            this.spec = SwR671LUnit.unitSpec;
        }

        /// <summary>
        /// スイッチのボタン定義を生成します.
        /// </summary>
        /// <returns>ボタンの定義リスト.</returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // X maps to SW_B with 0x01 and Y to SW_A with 0x00; the R-side switch uses 0x03 and
            // 0x02 for the same buttons.
            return new SwitchButton[] {
                new SwitchButton( SwitchButtonType.X, SwitchConditionType.SW_B, 0x01 ),
                new SwitchButton( SwitchButtonType.Y, SwitchConditionType.SW_A, 0x00 ),
            };
        }
    }
}
