/*
 * Describes a BLE switch unit with series 0x11, unit 0x01 and part 0x08, allowing up to six
 * connections and four selectable shift conditions. Compared with SwR9150LUnit, only the part
 * number and model string differ; the firmware, boot patch, log item and buttons are the same. The
 * firmware entries take their numbers from StR9150LUnit.Spec. The "SwitchX" log item reloads
 * switch conditions for a slot and returns the X button's condition value.
 */
using Commons;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks
{
    public class SwR9160LUnit : SwitchFunctionalUnit
    {
        #region スペック定義

        public static UnitSpec Spec
        {
            get
            {
                return unitSpec;
            }
        }
        private static UnitSpec unitSpec;

        static SwR9160LUnit()
        {
            #region マイコンファームウェアスペック定義

            // Built before unitSpec because its entries read StR9150LUnit.Spec. Reading that
            // property runs StR9150LUnit's static constructor first if it has not run yet.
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
                            FirmwareSeriesNo =  StR9150LUnit.Spec.SeriesNo,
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


            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 0x11,
                UnitNo = 0x01,
                PartNo = 0x08,
                ModelNo = "SW-R9160-L",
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
            // the single shared spec.
            unitSpec.Firmware = etubeFirmware;

            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchX",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        // Uses the unit UnitManager.Get returns for the slot when it is a
                        // SwitchFunctionalUnit. Otherwise it takes the first preset connecting
                        // unit whose SlotNo matches.
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit ;
                        // Conditions are reloaded on every call, so each log read reflects the
                        // current state. When loading fails, null is returned instead of an old
                        // value.
                        if (!unit.LoadSwitchCondition())
                        {
                            // 取得に失敗した場合は nullを返す
                            return null;
                        }
                        // First throws if no button has type X. This class's
                        // CreateSwitchButtonDefinition adds exactly one.
                        var button = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.X);
                        return button.ConditionValue;
                    }
                },
            };

            #endregion
        }

        public SwR9160LUnit(byte slotNo) : base(slotNo)
        {
            // スペックはstatic定義の固定
            spec = unitSpec;
        }

        /// <summary>
        /// X comes first and Dummy second; the log item above reads only the X entry.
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
