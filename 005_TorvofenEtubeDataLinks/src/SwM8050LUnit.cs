/*
 * Describes the shift-mode variant of the e-switch, the counterpart of SwM8050LAUnit with the same
 * series, unit and part numbers and a different SwitchType. A static constructor fills one shared
 * UnitSpec, including firmware specs and log readers, and each instance points its spec at it.
 * SetSwitchType sends the new type to the device and on success returns this object or a
 * replacement SwM8050LAUnit for the same slot.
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
    /// E-SWITCH SW-M8050-L for Shift
    /// </summary>
    public class SwM8050LUnit : SwitchFunctionalUnit, ISwitchTypeVariable
    {
        #region Properities

        /// <summary>
        /// Hides the base member so this class has its own static spec, assigned once by the static
        /// constructor.
        /// </summary>
        private new static UnitSpec unitSpec;

        /// <summary>
        /// Lets SwM8050LAUnit compare against this variant's SwitchType without an instance.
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
        /// Firmware and log definitions are assigned after the initializer because they read
        /// unitSpec, which stays null until the initializer completes.
        /// </summary>
        static SwM8050LUnit()
        {
            // Six conditions are offered here: front and rear shift up and down plus assist Firmer
            // and Softer. A D-FLY setting version is also required, unlike the assist variant.
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.SW,

                SeriesNo = 0x10,
                UnitNo = 0x01,
                PartNo = 0x01,
                SwitchType = (byte)E_SWITCH_TYPE.FOR_SHIFT,
                ModelNo = "SW-M8050-L for Shift",

                MinimumBootloaderGenerationNo = 0x03, //gen3
                MaxConnectCount = 6,
                IsBleConnection = true,

                Customize = new SwitchCustomizeSpec
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>
                    {
                        EtubeTuple.Create((byte)SwitchConditionValue.FrontShiftUp, "Front Shift Up"),
                        EtubeTuple.Create((byte)SwitchConditionValue.FrontShiftDown, "Front Shift Down"),
                        EtubeTuple.Create((byte)SwitchConditionValue.RearShiftUp, "Rear Shift Up"),
                        EtubeTuple.Create((byte)SwitchConditionValue.RearShiftDown, "Rear Shift Down"),
                        EtubeTuple.Create((byte)SwitchConditionValue.EBikeAssistHi, "Firmer"),
                        EtubeTuple.Create((byte)SwitchConditionValue.EBikeAssistLo, "Softer")
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_SwM8050_DFly,
            };

            // Same firmware file base name and generation entry as the other SW-M8050 classes,
            // built from this spec's SeriesNo and UnitNo.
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

            // Unlike the assist variant, these items set no GetToShowValueInReport, only the
            // readers.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                new UnitLogDefinitionItem
                {
                    Key = EBSwLogItemKey.SwitchType,
                    UnitKey = null,

                    LogEnableVersion = CompatibilityConfig.RequiredFirmwareVersion_SwM8050L_3_3_0,

                    //DCCReadLog
                    GetUnitLogData = (slotNo) =>
                    {
                        // Always FOR_SHIFT from the static spec, widened to long; the device is
                        // not queried.
                        return unitSpec.SwitchType == null ? (long?)null : unitSpec.SwitchType.GetValueOrDefault();
                    },
                },

                new UnitLogDefinitionItem
                {
                    Key = EBSwLogItemKey.SwitchX,
                    UnitKey = null,

                    //DCCReadLog
                    GetUnitLogData = (slotNo) =>
                    {
                        // Fetches the unit registered for the slot. A false LoadSwitchCondition
                        // returns null; otherwise the X button's loaded condition is returned, and
                        // First throws if no X button exists.
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;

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
                    GetUnitLogData = (slotNo) =>
                    {
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;

                        if (!unit.LoadSwitchCondition())
                            return null;

                        // Same as X but for the Y button.
                        var cond = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.Y);
                        return cond.ConditionValue;
                    },
                }
            };
        }

        #endregion

        #region Constructor

        public SwM8050LUnit(byte slotNo)
            : base(slotNo)
        {
            // Every instance shares the one static spec.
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
            // Initial assignment: X on SW_A gives Front Shift Down and Y on SW_B gives Front Shift
            // Up; the dummies hold Invalid.
            return new[]
            {
                //スイッチX
                new SwitchButton(
                    SwitchButtonType.X,
                    SwitchConditionType.SW_A,
                    (byte)SwitchConditionValue.FrontShiftDown),
                //スイッチY
                new SwitchButton(
                    SwitchButtonType.Y,
                    SwitchConditionType.SW_B,
                    (byte)SwitchConditionValue.FrontShiftUp),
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
        /// Mirror of SwM8050LAUnit.SetSwitchType. After a successful command, the same type returns
        /// this object, and the assist type returns a new SwM8050LAUnit for the slot with instance
        /// data copied, which the caller must use instead. Any other outcome returns null.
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
                else if (switchType == SwM8050LAUnit.Spec.SwitchType)
                {
                    SwM8050LAUnit switchUnit = new SwM8050LAUnit(this.SlotNo);
                    this.CopyInstanceInfoTo(switchUnit);
                    return switchUnit;
                }
            }

            return null;
        }

        /// <summary>
        /// .Value unwraps the assist spec's SwitchType, which its static constructor always sets,
        /// and the result is rewrapped as byte?.
        /// </summary>
        public byte? GetOppositionSwitchValue()
        {
            return SwM8050LAUnit.Spec.SwitchType.Value;
        }

        #endregion
    }
}
