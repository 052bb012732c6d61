/*
 * Describes the ST-R9180-R switch unit as one static UnitSpec and a two-entry button list. It
 * matches StR9180LUnit except for ModelNo, PartNo 14 and the X button's byte. It offers only the
 * four shift conditions and no per-switch customize lists. Its firmware reuses the "STR9150" file,
 * with series and unit numbers read from StR9150LUnit.Spec, which runs that type's static
 * constructor if needed.
 */
using System.Collections.Generic;
using Commons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 電スイッチ（ST-R9180-R）
    /// </summary>
    public class StR9180RUnit : SwitchFunctionalUnit
    {

        #region 静的メンバー

        private static UnitSpec unitSpec;

        /// <summary>
        /// Runs once, before the first instance is created or Spec is first read. SwCustomizeSpecs
        /// is left unassigned, as on the left-hand ST-R9180.
        /// </summary>
        static StR9180RUnit()
        {
            // PartNo 14, one lower than the left-hand ST-R9180-L's 15. Customize lists only front
            // and rear shift up and down, yet the ST-R9150 D-FLY requirement is still set.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 17,
                UnitNo = 1,
                PartNo = 14,
                ModelNo = "ST-R9180-R",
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
                    BaseFileName = "STR9150", // STR9180は共通
                    DownloadFileName = new string[] { "STR9150" },
                    UnitGenerationSpecs = new UnitGenerationInfo[] {
                        new UnitGenerationInfo() {
                            // The generation entry copies series 17 and unit 1 from
                            // StR9150LUnit.Spec rather than from this spec.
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

            // Only SwitchX is logged, since X is the only button not marked as a dummy.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX")
            };
        }

        // インスタンス生成時にはこっち
        public StR9180RUnit(byte slotNo) : base(slotNo)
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
            // X is bound to SW_S with byte 02h, where the left-hand model uses 03h. The Dummy
            // button takes SW_A with 0Fh, as on the left-hand model. No CreateDummyButtons
            // override is given here.
            return new List<SwitchButton>() {
                // SW_X
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_S, 0x02),  // 02h
                // SW_DUMMY
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_A, 0x0F)  // 0Fh
            };
        }
    }
}
