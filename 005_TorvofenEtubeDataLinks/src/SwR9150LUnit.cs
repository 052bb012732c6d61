/*
 * Describes a BLE switch unit (series 0x11, unit 0x01, part 0x04) that allows up to six
 * connections and offers four selectable shift conditions. Its firmware and boot patch entries
 * take their series and unit numbers from StR9150LUnit.Spec. Its single log item, "SwitchX", finds
 * the switch unit for a slot, reloads its switch conditions, and returns the X button's condition
 * value. This class supplies its button list through the CreateSwitchButtonDefinition override;
 * Buttons itself belongs to SwitchFunctionalUnit.
 */
using Commons;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks
{
    public class SwR9150LUnit : SwitchFunctionalUnit
    {
        #region スペック定義

        public static UnitSpec Spec
        {
            get
            {
                return swSpec;
            }
        }
        private static UnitSpec swSpec;

        static SwR9150LUnit()
        {
            #region マイコンファームウェアスペック定義

            // Built before swSpec because its entries read StR9150LUnit.Spec, not this class's
            // spec. Reading that property runs StR9150LUnit's static constructor first if needed.
            FirmwareSpec etubeFirmware = new FirmwareSpec()
            {
                //マイコンファームウェア
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "STR9150",
                    DownloadFileName = new string[]{
                        "STR9150"
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]{
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = StR9150LUnit.Spec.UnitNo
                        }
                    }
                },
                //ブートパッチ
                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = BootBatchIdentifier.Revision05,
                    UnitGenerationSpecs = new UnitGenerationInfo[]{
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = StR9150LUnit.Spec.UnitNo
                        }
                    }
                }
            };

            #endregion


            swSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 0x11,
                UnitNo = 0x01,
                PartNo = 0x04,
                ModelNo = "SW-R9150-L",
                MinimumBootloaderGenerationNo = 0x03,
                MaxConnectCount = 0x06,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>(){
                        EtubeTuple.Create((byte)0, "Front Shift Up"),
                        EtubeTuple.Create((byte)1, "Front Shift Down"),
                        EtubeTuple.Create((byte)2, "Rear Shift Up"),
                        EtubeTuple.Create((byte)3, "Rear Shift Down")
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_StR9150_DFly,
            };
            // Attached after the spec initializer, so the firmware object built above ends up on
            // the shared spec.
            swSpec.Firmware = etubeFirmware;

            swSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchX",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        // First tries the unit UnitManager has registered for the slot. If that is
                        // missing or not a SwitchFunctionalUnit, it falls back to the first preset
                        // connecting unit with the same slot number.
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit ;
                        // Conditions are reloaded on every log read, so the value reflects the
                        // moment of the call. A failed load gives null instead of a stale value.
                        if (!unit.LoadSwitchCondition())
                        {
                            // 取得に失敗した場合は nullを返す
                            return null;
                        }
                        // First throws when no button has type X. The list built by
                        // CreateSwitchButtonDefinition below has exactly one X button.
                        var button = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.X);
                        return button.ConditionValue;
                    }
                },
            };

            #endregion
        }

        public SwR9150LUnit(byte slotNo) : base(slotNo)
        {
            // スペックはstatic定義の固定
            spec = swSpec;
        }

        /// <summary>
        /// Returns two entries, X first and then Dummy. Only the X button's value is reported by
        /// the "SwitchX" log item above.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new List<SwitchButton>() {
                //新世代SWは操作ボタンが1つ、左用
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_S, 0x03 ),
                //ダミーボタン(離脱判定がとても早いため。ここを通過している間にボタン離脱しているとGetUnit利用で対策できない)
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_A, 0x0F ),
            };
        }

    }
}
