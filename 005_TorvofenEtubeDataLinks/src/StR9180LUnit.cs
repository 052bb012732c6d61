/*
 * Describes the ST-R9180-L switch unit as one static UnitSpec and a two-entry button list. It
 * offers only the four shift conditions, sets no per-switch customize lists and logs only SwitchX.
 * It reuses the "STR9150" firmware file, reading the series and unit numbers from
 * StR9150LUnit.Spec, which runs that type's static constructor if it has not run yet.
 */
using System.Collections.Generic;
using Commons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 電スイッチ（ST-R9180-L）
    /// </summary>
    public class StR9180LUnit : SwitchFunctionalUnit
    {

        #region 静的メンバー

        private static UnitSpec unitSpec;

        /// <summary>
        /// Runs once, before the first instance is created or Spec is first read. SwCustomizeSpecs
        /// is never assigned here, so it keeps whatever value UnitSpec gives it by default.
        /// </summary>
        static StR9180LUnit()
        {
            // PartNo 15. Customize offers only front and rear shift up and down, with no cycle
            // computer or D-FLY entries, although RequireDflySettingVersion is still set to the
            // ST-R9150 value.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 17,
                UnitNo = 1,
                PartNo = 15,
                ModelNo = "ST-R9180-L",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>> {
                        EtubeTuple.Create<byte, string>(Constants.SW_FD_SHIFT_UP,"Front Shift Up"),
                        EtubeTuple.Create<byte, string>(Constants.SW_FD_SHIFT_DOWN,"Front Shift Down"),
                        EtubeTuple.Create<byte, string>(Constants.SW_RD_SHIFT_UP,"Rear Shift Up"),
                        EtubeTuple.Create<byte, string>(Constants.SW_RD_SHIFT_DOWN,"Rear Shift Down"),
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_StR9150_DFly
            };

            // ファームウェア
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "STR9150",  // STR9180は共通
                    DownloadFileName = new string[] { "STR9150" },
                    UnitGenerationSpecs = new UnitGenerationInfo[] {
                        new UnitGenerationInfo() {
                            // The series and unit numbers (17 and 1) come from StR9150LUnit.Spec,
                            // so this entry follows any change to the ST-R9150-L numbers.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion= new Torvofen.EtubeCommons.BootloaderVersion(),
                            FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = StR9150LUnit.Spec.UnitNo
                        }
                    }
                },
                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = Torvofen.EtubeData.Constants.BootBatchIdentifier.Revision05,
                    UnitGenerationSpecs = new UnitGenerationInfo[] {
                        new UnitGenerationInfo() {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion= new Torvofen.EtubeCommons.BootloaderVersion(),
                            FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = StR9150LUnit.Spec.UnitNo
                        }
                    }
                }
            };

            // A single log item, matching the single real button.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX")
            };
        }

        // インスタンス生成時にはこっち
        public StR9180LUnit(byte slotNo) : base(slotNo)
        {
            spec = unitSpec;
        }

        // ユニットスペック
        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }

        #endregion

        /// <summary>
        /// スイッチボタンの定義
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // X is bound to SW_S with byte 03h, not to SW_A as on the ST-R9150 and ST-R9170 units.
            // The Dummy button takes SW_A with byte 0Fh. This class does not override
            // CreateDummyButtons.
            return new List<SwitchButton>() {
                // SW_X
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_S, 0x03),  // 03h
                // SW_DUMMY
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_A, 0x0F)  // 0Fh
            };
        }
    }
}
