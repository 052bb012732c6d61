/*
 * Describes the SC-E8000 unit through a static UnitSpec that holds identity fields, main, boot
 * patch and wireless chip firmware, and nine SC log items. A separate static list of backup
 * definitions is built from DU helpers. Each instance shares that spec, builds its own single
 * display switching button when constructed, and carries display contents that callers set and
 * read through a plain property. C# runs the static constructor before the first use of the type,
 * so BackupDefinitions is filled before anyone reads it.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// SC-E8000 Unit class.
    /// </summary>
    public class ScE8000Unit : MultipleFirmwareWirelessChipUnit
    {
        #region Private memeber variables

        /// <summary>
        /// UnitSpec of SC-E8000
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// Display contents
        /// </summary>
        private ScDisplayContents displayContents = null;

        #endregion Private memeber variables

        #region Constructor

        /// <summary>
        /// Static constructor.
        /// </summary>
        static ScE8000Unit()
        {
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.SC,
                SeriesNo = 18,
                UnitNo = 2,
                ModelNo = "SC-E8000",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 1L,
                IsBleConnection = true
            };

            // Built after unitSpec is assigned because the generation entries read its SeriesNo 18
            // and UnitNo 2. The DCAS file and boot patch share generation 0, substrate 1 and
            // bootloader 4.1.0.0. The wireless chip set names four UPDATENRF-STEPS download files
            // with a 6000 update state timeout.
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "SCE8000",
                    UnitGenerationSpecs = new UnitGenerationInfo[]{ 
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1, 
                            BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                },
                BootPatchSpec = new FirmwareFileSpec
                {
                  BaseFileName = BootBatchIdentifier.Revision09,
                  UnitGenerationSpecs = new UnitGenerationInfo[]{ 
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                },
                WirelessChipSpec = new FirmwareSpec.WirelessChipFirmwareSpec
                {
                    FileSpec = new FirmwareFileSpec
                    {
                        BaseFileName = "UPDATENRF-STEPS",
                        DownloadFileName = new string[] { "UPDATENRF-STEPS-bt", "UPDATENRF-sd", "UPDATENRF-STEPS-ap", "Key_UPDATENRF-sd" },
                    },
                    UpdateStateTimeout = 6000
                }
            };

            // Each key passed to SCUnitLogHelper yields one log item, nine in all, from
            // DistanceUnit through BackLightBrightness.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                SCUnitLogHelper.CreateUnitLogDefinitionItem("DistanceUnit")
                ,
                SCUnitLogHelper.CreateUnitLogDefinitionItem("Beep")
                ,
                SCUnitLogHelper.CreateUnitLogDefinitionItem("Language")
                ,
                SCUnitLogHelper.CreateUnitLogDefinitionItem("DrivingTime")
                ,
                SCUnitLogHelper.CreateUnitLogDefinitionItem("AverageVelocity")
                ,
                SCUnitLogHelper.CreateUnitLogDefinitionItem("MaximumVelocity")
                ,
                SCUnitLogHelper.CreateUnitLogDefinitionItem("Cadence")
                ,
                SCUnitLogHelper.CreateUnitLogDefinitionItem("NowTime")
                ,
                SCUnitLogHelper.CreateUnitLogDefinitionItem("BackLightBrightness")
            };
            // BackupDefinitions is static with a public setter, so every instance shares the list
            // assigned here, and any later assignment replaces it for all of them. It holds eight
            // DU items, from tire circumference to shift number limit.
            BackupDefinitions = new List<UnitLogDefinitionItem>()
            {
                DUUnitLogHelper.CreateItemTireCircumference()
                , DUUnitLogHelper.CreateItemRearForm()
                , DUUnitLogHelper.CreateItemRearPowerType()
                , DUUnitLogHelper.CreateItemFrontTeeth()
                , DUUnitLogHelper.CreateItemRearTeeth()
                , DUUnitLogHelper.CreateItemLamp()
                , DUUnitLogHelper.CreateItemMountingAngle()
                , DUUnitLogHelper.CreateItemShiftNumberLimit()
            };
        }

        /// <summary>
        /// Create ScE8000Unit class instance.
        /// </summary>
        /// <param name="slotNo">Unit's slot number.</param>
        public ScE8000Unit(byte slotNo)
            : base(slotNo)
        {
            // Set after the base constructor so this slot reports the SC-E8000 spec. Buttons is
            // filled next, which gives each instance its own button array.
            this.spec = unitSpec;
            Buttons = CreateSwitchButtonDefinition();
        }

        #endregion Constructor

        #region Public method and property

        /// <summary>
        /// Unit spec of SC-E8000
        /// </summary>
        public static UnitSpec Spec
        {
            // Returns the same object that every instance's spec field points to.
            get { return unitSpec; }
        }

        /// <summary>
        /// Display contents
        /// </summary>
        public ScDisplayContents DisplayContents
        {
            get
            {
                // Stays null until a caller sets it, because the class assigns the field only in
                // its initializer and this setter.
                return this.displayContents;
            }
            set
            {
                this.displayContents = value;
            }
        }

        /// <summary>
        /// SW information.
        /// </summary>
        public IEnumerable<SwitchButton> Buttons { get; private set; }

        #endregion Public method and property

        #region Private method

        /// <summary>
        /// Create SwicthButton class instance.
        /// </summary>
        /// <returns>Instances of SwitchButton</returns>
        private IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Defines one button, DisplaySwitching on SW_A, with the DisplayChange value of
            // SWTypeTwo. The method is private and not virtual, and within this class only the
            // constructor calls it.
            return new SwitchButton[]{
                new SwitchButton(
                    SwitchButtonType.DisplaySwitching,
                    SwitchConditionType.SW_A,
                    (byte)SWTypeTwo.DisplayChange)
            };
        }

        /// <summary>
        /// Provide backup files extracting information. 
        /// </summary>
        public static IEnumerable<UnitLogDefinitionItem> BackupDefinitions { get; set; }

        #endregion Private method
    }
}
