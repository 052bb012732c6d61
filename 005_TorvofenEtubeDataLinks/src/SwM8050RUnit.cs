/*
 * Describes the right-hand e-switch, which has a fixed role and no switch-type toggling. Its
 * static constructor builds one shared UnitSpec with PartNo 0x02 and no SwitchType, four shift
 * conditions as button choices, the same firmware specs as the left switch and log items for
 * buttons X and Y. Each log item reads the current button condition from the slot's unit and turns
 * it into localized report text. Every instance points its spec at the shared one.
 */
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// E-SWITCH SW-M8050-R
    /// </summary>
    public class SwM8050RUnit : SwitchFunctionalUnit
    {
        #region Properities

        /// <summary>
        /// Own static spec hiding the base member, assigned once in the static constructor.
        /// </summary>
        private new static UnitSpec unitSpec;

        /// <summary>
        /// Static access to the shared spec without an instance.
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
        /// Firmware and log definitions are set after the initializer since they read unitSpec,
        /// which is null until the initializer finishes.
        /// </summary>
        static SwM8050RUnit()
        {
            // Only front and rear shift up and down are offered as choices; SwitchType is not set,
            // and the class does not implement ISwitchTypeVariable.
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.SW,

                SeriesNo = 0x10,
                UnitNo = 0x01,
                PartNo = 0x02,

                ModelNo = "SW-M8050-R",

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
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_SwM8050_DFly,
            };

            // Identical to the left-switch classes, including SeriesNo 0x10 and UnitNo 0x01;
            // PartNo, the field that differs, is not part of the generation entry.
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

            // No SwitchType item is logged, only the X and Y button conditions.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                new UnitLogDefinitionItem
                {
                    Key = EBSwLogItemKey.SwitchX,
                    UnitKey = null,

                    //DCCReadLog
                    GetToShowValueInReport = (value, langName, modelNo) =>
                    {
                        // Maps the four shift conditions and the four DFlyCh values to label text.
                        // The DFlyCh values are not in SupportConditions yet still get labels, and
                        // any other value gives an empty string.
                        return
                            value == (int)SwitchConditionValue.FrontShiftUp ? TextTableManager.GetCommonTextUnitLog("Front Shift Up", langName) :
                            value == (int)SwitchConditionValue.FrontShiftDown ? TextTableManager.GetCommonTextUnitLog("Front Shift Down", langName) :
                            value == (int)SwitchConditionValue.RearShiftUp ? TextTableManager.GetCommonTextUnitLog("Rear Shift Up", langName) :
                            value == (int)SwitchConditionValue.RearShiftDown ? TextTableManager.GetCommonTextUnitLog("Rear Shift Down", langName) :
                            value == (int)SwitchConditionValue.DFlyCh1 ? TextTableManager.GetCommonTextUnitLog("D-FLY Ch1", langName) :
                            value == (int)SwitchConditionValue.DFlyCh2 ? TextTableManager.GetCommonTextUnitLog("D-FLY Ch2", langName) :
                            value == (int)SwitchConditionValue.DFlyCh3 ? TextTableManager.GetCommonTextUnitLog("D-FLY Ch3", langName) :
                            value == (int)SwitchConditionValue.DFlyCh4 ? TextTableManager.GetCommonTextUnitLog("D-FLY Ch4", langName) :
                            string.Empty;
                    },

                    //DCCReadStoredLog
                    GetUnitLogData = (slotNo) =>
                    {
                        // Reads from the unit UnitManager holds for the slot rather than from this
                        // instance.
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;

                        // A failed condition load returns null, so nothing is given for this key.
                        if (!unit.LoadSwitchCondition())
                            return null;

                        // First throws if Buttons lacks an X entry; the definition below supplies
                        // one on SW_A.
                        var cond = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.X);
                        return cond.ConditionValue;
                    }
                },
                new UnitLogDefinitionItem
                {
                    Key = EBSwLogItemKey.SwitchY,
                    UnitKey = null,

                    //DCCReadLog
                    GetToShowValueInReport = (value, langName, modelNo) =>
                    {
                        // Same label table as X, so both buttons report the same text for the same
                        // condition value.
                        return
                            value == (int)SwitchConditionValue.FrontShiftUp ? TextTableManager.GetCommonTextUnitLog("Front Shift Up", langName) :
                            value == (int)SwitchConditionValue.FrontShiftDown ? TextTableManager.GetCommonTextUnitLog("Front Shift Down", langName) :
                            value == (int)SwitchConditionValue.RearShiftUp ? TextTableManager.GetCommonTextUnitLog("Rear Shift Up", langName) :
                            value == (int)SwitchConditionValue.RearShiftDown ? TextTableManager.GetCommonTextUnitLog("Rear Shift Down", langName) :
                            value == (int)SwitchConditionValue.DFlyCh1 ? TextTableManager.GetCommonTextUnitLog("D-FLY Ch1", langName) :
                            value == (int)SwitchConditionValue.DFlyCh2 ? TextTableManager.GetCommonTextUnitLog("D-FLY Ch2", langName) :
                            value == (int)SwitchConditionValue.DFlyCh3 ? TextTableManager.GetCommonTextUnitLog("D-FLY Ch3", langName) :
                            value == (int)SwitchConditionValue.DFlyCh4 ? TextTableManager.GetCommonTextUnitLog("D-FLY Ch4", langName) :
                            string.Empty;
                    },

                    //DCCReadStoredLog
                    GetUnitLogData = (slotNo) =>
                    {
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;

                        // Y follows the X path: null on a failed load, otherwise the Y button's
                        // loaded condition.
                        if (!unit.LoadSwitchCondition())
                            return null;

                        var cond = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.Y);
                        return cond.ConditionValue;
                    }
                }
            };
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Runs the base constructor for the slot, then shares the static spec.
        /// </summary>
        public SwM8050RUnit(byte slotNo)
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
            // Initial assignment: X gives Rear Shift Up and Y gives Rear Shift Down. The right
            // switch thus defaults to rear shifting while the shift-mode left switch defaults to
            // front shifting; the dummies hold Invalid.
            return new[]
            {
                //スイッチX
                new SwitchButton(
                    SwitchButtonType.X,
                    SwitchConditionType.SW_A,
                    (byte)SwitchConditionValue.RearShiftUp),
                //スイッチY
                new SwitchButton(
                    SwitchButtonType.Y,
                    SwitchConditionType.SW_B,
                    (byte)SwitchConditionValue.RearShiftDown),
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
    }
}
