/*
 * Describes the assist-mode variant of an e-switch unit and lets it change into the shift variant.
 * A static constructor builds one shared UnitSpec with identity numbers, button choices, firmware
 * specs and log readers, and each instance points its spec at it. The identity numbers equal the
 * shift variant's, so only SwitchType tells them apart. SetSwitchType may return a new
 * SwM8050LUnit that the caller must use instead.
 */
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// E-SWITCH SW-M8050-L for Assist
    /// </summary>
    public class SwM8050LAUnit : SwitchFunctionalUnit, ISwitchTypeVariable
    {
        #region Properities

        /// <summary>
        /// Hides the base member of the same name so this class keeps its own spec, filled once by
        /// the static constructor.
        /// </summary>
        private new static UnitSpec unitSpec;

        /// <summary>
        /// Static access lets SwM8050LUnit read this variant's SwitchType without holding an
        /// instance.
        /// </summary>
        public static UnitSpec Spec
        {
            get
            {
                return unitSpec;
            }
        }

        #endregion

        #region Static Constructor

        /// <summary>
        /// Runs once before the class is first used. Firmware and UnitLogDefinitions are set after
        /// the initializer because they read unitSpec, which is only assigned once the initializer
        /// has finished.
        /// </summary>
        static SwM8050LAUnit()
        {
            // Only Assist Up and Assist Down are offered as button choices, and
            // RequireDflySettingVersion is FirmwareVersion.Invalid where the shift variant names a
            // required version.
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.SW,

                SeriesNo = 0x10,
                UnitNo = 0x01,
                PartNo = 0x01,
                SwitchType = (byte)E_SWITCH_TYPE.FOR_ASSIST,
                ModelNo = "SW-M8050-L for Assist",

                MinimumBootloaderGenerationNo = 0x03, //gen3
                MaxConnectCount = 6,
                IsBleConnection = true,

                Customize = new SwitchCustomizeSpec
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>
                    {
                        EtubeTuple.Create((byte)SwitchConditionValue.EBikeAssistUp, "Assist Up"),
                        EtubeTuple.Create((byte)SwitchConditionValue.EBikeAssistDown, "Assist Down")
                    }
                },
                RequireDflySettingVersion = FirmwareVersion.Invalid,
            };

            // The normal firmware file and the boot patch carry identical single generation
            // entries, and the SWM8050 base name is shared with both other SW-M8050 classes.
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "SWM8050",
                    DownloadFileName = new[] { "SWM8050" },
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo
                        {
                            GenerationNo = 0x00,
                            SubstrateNo = 0x01,
                            BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                },

                BootPatchSpec = new FirmwareFileSpec
                {
                    BaseFileName = Constants.BootBatchIdentifier.Other,
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo
                        {
                            GenerationNo = 0x00,
                            SubstrateNo = 0x01,
                            BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                }
            };

            // Each item pairs a log key with a reader that fetches the value for a slot and a
            // formatter that turns that number into localized report text.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                new UnitLogDefinitionItem
                {
                    Key = EBSwLogItemKey.SwitchType,
                    UnitKey = null,

                    LogEnableVersion = CompatibilityConfig.RequiredFirmwareVersion_SwM8050L_3_3_0,

                    //DCCReadLog
                    GetToShowValueInReport = (value, langName, modelNo) =>
                    {
                        // FOR_SHIFT shows as "forShift"; every other value, including unexpected
                        // ones, shows as "forAssist".
                        return value == (int)E_SWITCH_TYPE.FOR_SHIFT ? TextTableManager.GetCommonTextUnitLog("forShift", langName) :
                            TextTableManager.GetCommonTextUnitLog("forAssist", langName);
                    },

                    //DCCReadLog
                    GetUnitLogData = (slotNo) =>
                    {
                        // Reads the static spec, not the device, so this yields FOR_ASSIST widened
                        // to long; the null branch only applies if SwitchType were unset.
                        return unitSpec.SwitchType == null ? (long?)null : unitSpec.SwitchType.GetValueOrDefault();
                    },
                },

                new UnitLogDefinitionItem
                {
                    Key = EBSwLogItemKey.SwitchX,
                    UnitKey = null,

                    //DCCReadLog
                    GetToShowValueInReport = (value, langName, modelNo) =>
                    {
                        return
                            value == (int)SwitchConditionValue.EBikeAssistUp ? TextTableManager.GetCommonTextUnitLog("Assist Up", langName) :
                            value == (int)SwitchConditionValue.EBikeAssistDown ? TextTableManager.GetCommonTextUnitLog("Assist Down", langName) :
                            string.Empty;
                    },

                    //DCCReadLog
                    GetUnitLogData = (slotNo) =>
                    {
                        // The unit is looked up by slot in UnitManager, so the value comes from
                        // whatever object is registered for that slot.
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;

                        // A failed load yields null so no value is given; on success Buttons
                        // reflects the conditions just read.
                        if (!unit.LoadSwitchCondition())
                            return null;

                        var cond = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.X);
                        return cond.ConditionValue;
                    },
                },
                new UnitLogDefinitionItem
                {
                    Key = EBSwLogItemKey.SwitchY,
                    UnitKey = null,

                    //DCCReadLog
                    GetToShowValueInReport = (value, langName, modelNo) =>
                    {
                        return
                            value == (int)SwitchConditionValue.EBikeAssistUp ? TextTableManager.GetCommonTextUnitLog("Assist Up", langName) :
                            value == (int)SwitchConditionValue.EBikeAssistDown ? TextTableManager.GetCommonTextUnitLog("Assist Down", langName) :
                            string.Empty;
                    },

                    //DCCReadLog
                    GetUnitLogData = (slotNo) =>
                    {
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;

                        if (!unit.LoadSwitchCondition())
                            return null;

                        var cond = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.Y);
                        return cond.ConditionValue;
                    },
                }
            };
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The base constructor runs first; assigning spec then makes every instance share the one
        /// static spec.
        /// </summary>
        public SwM8050LAUnit(byte slotNo)
            : base(slotNo)
        {
            spec = unitSpec;
        }

        #endregion

        #region Define Buttons

        /// <summary>
        /// スイッチ定義
        /// </summary>
        /// <returns>スイッチ定義リスト</returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Initial assignment: X gives Assist Up on SW_A, Y gives Assist Down on SW_B, and the
            // dummy entries on SW_C and SW_S hold Invalid.
            return new[]
            {
                //スイッチX
                new SwitchButton(
                    SwitchButtonType.X,
                    SwitchConditionType.SW_A,
                    (byte)SwitchConditionValue.EBikeAssistUp),
                //スイッチY
                new SwitchButton(
                    SwitchButtonType.Y,
                    SwitchConditionType.SW_B,
                    (byte)SwitchConditionValue.EBikeAssistDown),
                //コード挿抜対応
                new SwitchButton(
                    SwitchButtonType.Dummy1,
                    SwitchConditionType.SW_C,
                    (byte)SwitchConditionValue.Invalid),
                //シーケンス用
                new SwitchButton(
                    SwitchButtonType.Dummy2,
                    SwitchConditionType.SW_S,
                    (byte)SwitchConditionValue.Invalid)
            };
        }

        #endregion

        #region ISwitchTypeVariable

        /// <summary>
        /// Sends the new type to the device first. For example, take a successful call with the
        /// shift variant's value. It differs from FOR_ASSIST but matches
        /// SwM8050LUnit.Spec.SwitchType, so a shift object is built for the same slot with this
        /// object's instance data copied across. A failed command, or a value matching neither
        /// variant, returns null; in the latter case the command has already been sent.
        /// </summary>
        public Unit SetSwitchType(byte switchType)
        {
            CommunicationResult res = EtubeDataLinksDccCommand.SetSwitchType(SlotNo, switchType);
            if (res == CommunicationResult.Success)
            {
                if(switchType == UnitSpec.SwitchType) 
                { 
                    return this; 
                }
                else if (switchType == SwM8050LUnit.Spec.SwitchType)
                {
                    SwM8050LUnit switchUnit = new SwM8050LUnit(this.SlotNo);
                    this.CopyInstanceInfoTo(switchUnit);
                    return switchUnit;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the shift variant's type, the value to pass to SetSwitchType to flip this unit.
        /// </summary>
        public byte? GetOppositionSwitchValue()
        {
            return SwM8050LUnit.Spec.SwitchType;
        }

        #endregion
    }
}
