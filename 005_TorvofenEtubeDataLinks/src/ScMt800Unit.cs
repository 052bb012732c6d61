/*
 * Describes a BLE-connected SC unit that carries several firmware images: microcontroller
 * firmware, a boot patch, and a wireless-chip package of four download files. All three are tied
 * to this unit's own series and unit numbers. The static constructor builds one shared UnitSpec
 * with eight SC log items from SCUnitLogHelper. Each instance points spec at that shared object
 * and builds its own one-entry Buttons list. ScM9051Unit derives from this class and keeps both
 * the constructor's button setup and this firmware numbering.
 */
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class ScMt800Unit : MultipleFirmwareWirelessChipUnit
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

        /// <summary>
        /// Set only in the constructor; the private setter stops other code from replacing the
        /// list.
        /// </summary>
        public IEnumerable<SwitchButton> Buttons { get; private set; }


        static ScMt800Unit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SC,
                SeriesNo = 0x10,
                UnitNo = 0x02,
                ModelNo = "SC-MT800",
                MinimumBootloaderGenerationNo = 0x03,
                MaxConnectCount = 0x01,
                IsBleConnection = true,
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_SC_DFly,
            };

            #region マイコンファームウェアスペック定義

            // Built after unitSpec is assigned because the generation entries below read Spec.
            // Building it earlier would dereference a null spec.
            FirmwareSpec scFirmware = new FirmwareSpec()
            {
                //マイコンファームウェア
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SCMT800",
                    DownloadFileName = new string[]{
                        "SCMT800"
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]{
                        new UnitGenerationInfo()
                        {
                            // Spec returns the unitSpec just assigned, so this entry gets series
                            // 0x10 and unit 0x02.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4,1,0,0),
                            FirmwareSeriesNo = Spec.SeriesNo,
                            FirmwareUnitNo = Spec.UnitNo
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
                            BootloaderVersion = new BootloaderVersion(4,1,0,0),
                            FirmwareSeriesNo = Spec.SeriesNo,
                            FirmwareUnitNo = Spec.UnitNo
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

            #endregion

            // The firmware is attached only after both objects exist, since its entries were built
            // from the spec's numbers.
            unitSpec.Firmware = scFirmware;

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
            #endregion
        }

        public ScMt800Unit(byte slotNo) : base(slotNo)
        {
            // スペックはstatic定義の固定
            spec = unitSpec;
            // CreateSwitchButtonDefinition is private and not virtual, so derived classes such as
            // ScM9051Unit get this same definition through this constructor.
            Buttons = CreateSwitchButtonDefinition();
        }
        private IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // A new list is created on each call, so instances never share their Buttons list. It
            // holds one Adjust button with no condition and value 0x00.
            return new List<SwitchButton>() {
                //調整する
                new SwitchButton(SwitchButtonType.Adjust, SwitchConditionType.None, 0x00)
            };
        }

    }
}
