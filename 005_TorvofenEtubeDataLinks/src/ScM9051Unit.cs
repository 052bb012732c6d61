/*
 * Describes an SC unit that derives from ScMt800Unit and hides the parent's static Spec, using
 * series 0x13, unit 0x02 and its own model string. The firmware spec has the same three parts as
 * the parent: microcontroller firmware, boot patch and wireless-chip files. But every generation
 * entry takes its series and unit numbers from ScMt800Unit.Spec, so the firmware it describes is
 * the parent's. The Buttons list and the rest of the behavior come from ScMt800Unit; the
 * constructor only swaps in this spec.
 */
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class ScM9051Unit : ScMt800Unit
    {
        #region スペック定義

        public new static UnitSpec Spec
        {
            get
            {
                return unitSpec;
            }
        }
        private static UnitSpec unitSpec;

        /// <summary>
        /// Builds a new log definition list rather than reusing the parent's, so the two specs hold
        /// separate lists with the same eight keys.
        /// </summary>
        static ScM9051Unit()
        {
            // スペック定義
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SC,
                SeriesNo = 0x13,
                UnitNo = 0x02,
                ModelNo = "SC-M9051",
                MinimumBootloaderGenerationNo = 0x03,
                MaxConnectCount = 0x01,
                IsBleConnection = true,
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_SC_DFly,
            };

            // Unlike ScMt800Unit, the microcontroller file spec here has no DownloadFileName list,
            // only a base file name.
            FirmwareSpec firmware = new FirmwareSpec()
            {
                //マイコンファームウェア
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SCMT800",
                    UnitGenerationSpecs = new UnitGenerationInfo[]{
                        new UnitGenerationInfo()
                        {
                            // Reading ScMt800Unit.Spec runs the parent's static constructor first
                            // if needed, so the numbers copied here are the parent's 0x10 and
                            // 0x02.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(4,1,0,0),
                            FirmwareSeriesNo = ScMt800Unit.Spec.SeriesNo,
                            FirmwareUnitNo = ScMt800Unit.Spec.UnitNo
                        }
                }
                },

                //ブートパッチ
                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = BootBatchIdentifier.Revision03, //旧BJ, リビジョン名
                    UnitGenerationSpecs = new UnitGenerationInfo[]{
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(4,1,0,0),
                            FirmwareSeriesNo = ScMt800Unit.Spec.SeriesNo,
                            FirmwareUnitNo = ScMt800Unit.Spec.UnitNo
                        }
                    }
                },

                //無線通信モジュール
                WirelessChipSpec = new FirmwareSpec.WirelessChipFirmwareSpec()
                {
                    FileSpec = new FirmwareFileSpec()
                    {
                        BaseFileName = "UPDATENRF-DI2",
                        DownloadFileName = new string[] {
                            "UPDATENRF-DI2-bt",
                            "UPDATENRF-sd",
                            "UPDATENRF-DI2-ap",
                            "Key_UPDATENRF-sd"
                        }
                    },
                    UpdateStateTimeout = 6000 //無線マイコンが更新時に停止する時間(ms)
                }
            };
            unitSpec.Firmware = firmware;

            // The eight items match the parent's list key for key: two display settings and six
            // suspension states.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>(){
                SCUnitLogHelper.CreateUnitLogDefinitionItem("Beep"),
                SCUnitLogHelper.CreateUnitLogDefinitionItem("DisplayTime"),

                SCUnitLogHelper.CreateUnitLogDefinitionItem("SusFClimbState"),
                SCUnitLogHelper.CreateUnitLogDefinitionItem("SusRClimbState"),
                SCUnitLogHelper.CreateUnitLogDefinitionItem("SusFTrailState"),
                SCUnitLogHelper.CreateUnitLogDefinitionItem("SusRTrailState"),
                SCUnitLogHelper.CreateUnitLogDefinitionItem("SusFDescendState"),
                SCUnitLogHelper.CreateUnitLogDefinitionItem("SusRDescendState"),
            };
        }

        /// <summary>
        /// The base constructor sets the parent's spec and builds Buttons. This assignment then
        /// replaces the spec but leaves Buttons as the parent built it.
        /// </summary>
        public ScM9051Unit(byte slotNo) : base(slotNo)
        {
            // スペックはstatic定義の固定
            spec = unitSpec;
        }

        #endregion
    }
}
