/*
 * Models the shift-mode variant of the SW-E8000-L switch and builds its shared UnitSpec once, in a
 * static constructor. The firmware entries borrow the series and unit numbers from SwM8050LUnit.
 * The log items read the X and Y button conditions from a connected or preset unit at the given
 * slot. SetSwitchType sends the mode change to the device and, on success, returns either the same
 * object or a new SwE8000LUnit carrying this instance's info. GetOppositionSwitchValue always
 * reports SwE8000LUnit's switch type for comparison.
 */
using System.Linq;
using System.Collections.Generic;
using Commons;
using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// SW-E8000-L for Shift用Unitクラス
    /// </summary>
    public class SwE8000LSUnit : SwitchFunctionalUnit, ISwitchTypeVariable
    {
        /// <summary>
        /// 対象となるユニットの仕様
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// static constructor
        /// </summary>
        static SwE8000LSUnit()
        {
            // SwitchType 0 is this class's mode; the SwitchType log item shows 0 as "forShift" and
            // any other value as "forAssist". The four SupportConditions codes, 0 to 3, match the
            // gear-shift entries in SwitchConditionCommons.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 18,
                UnitNo = 1,
                PartNo = 1,
                SwitchType = 0,
                ModelNo = "SW-E8000-L for Shift",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>(){
                        EtubeTuple.Create<byte, string>(0, "Front Shift Up"),
                        EtubeTuple.Create<byte, string>(1, "Front Shift Down"),
                        EtubeTuple.Create<byte, string>(2, "Rear Shift Up"),
                        EtubeTuple.Create<byte, string>(3, "Rear Shift Down")
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_SwM8050_DFly
            };
            // The firmware identity is not this unit's own SeriesNo 18 and UnitNo 1. It comes from
            // SwM8050LUnit.Spec, and the DCAS file base name is likewise "SWM8050".
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SWM8050",
                    UnitGenerationSpecs = new UnitGenerationInfo [] {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4,1,0,0),
                            FirmwareSeriesNo = SwM8050LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = SwM8050LUnit.Spec.UnitNo,
                        },
                    }
                },

                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = BootBatchIdentifier.Other,
                    UnitGenerationSpecs = new UnitGenerationInfo [] {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4,1,0,0),
                            FirmwareSeriesNo = SwM8050LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = SwM8050LUnit.Spec.UnitNo,
                        },
                    }
                }
            };

            // Each item supplies a reader (GetUnitLogData) and a formatter
            // (GetToShowValueInReport) that turns the stored number into localized report text.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    // The reader ignores slotNo and returns the static spec's SwitchType, so this
                    // class always logs 0. LogEnableVersion ties the item to the firmware version
                    // in CompatibilityConfig.
                    Key = "SwitchType",
                    LogEnableVersion = CompatibilityConfig.RequiredFirmwareVersion_SwE8000L_3_3_0,
                    GetToShowValueInReport = (value, langName, modelNo) => value == 0 ? TextTableManager.GetCommonTextUnitLog("forShift", langName) : TextTableManager.GetCommonTextUnitLog("forAssist", langName),
                    GetUnitLogData = (slotNo) => unitSpec.SwitchType
                },
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchX",
                    GetToShowValueInReport = (value, langName, modelNo) =>
                    {
                        // Codes 0–3 map to shift conditions and 10–13 to D-FLY channels, so 11
                        // gives the localized "D-FLY Ch2". Any other code, including 4 to 9, gives
                        // an empty string.
                        switch(value)
                        {
                        case 0: return TextTableManager.GetCommonTextUnitLog("Front Shift Up", langName);
                        case 1: return TextTableManager.GetCommonTextUnitLog("Front Shift Down", langName);
                        case 2: return TextTableManager.GetCommonTextUnitLog("Rear Shift Up", langName);
                        case 3: return TextTableManager.GetCommonTextUnitLog("Rear Shift Down", langName);
                        case 10: return TextTableManager.GetCommonTextUnitLog("D-FLY Ch1", langName);
                        case 11: return TextTableManager.GetCommonTextUnitLog("D-FLY Ch2", langName);
                        case 12: return TextTableManager.GetCommonTextUnitLog("D-FLY Ch3", langName);
                        case 13: return TextTableManager.GetCommonTextUnitLog("D-FLY Ch4", langName);
                        default: return string.Empty;
                        }
                    },
                    GetUnitLogData = (slotNo) =>
                    {
                        // The unit is looked up among connected units first; only if that returns
                        // nothing, or not a SwitchFunctionalUnit, is the preset connecting list
                        // searched for the same slot number.
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit ??
                            UnitManager.PresetConnectingUnitList
                                .FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
                        // If the switch conditions cannot be loaded, the reader returns a null
                        // long?, so no value is logged for this item.
                        if (!unit.LoadSwitchCondition())
                        {
                            return default(long?);
                        }
                        // The first button typed X is used; CreateSwitchButtonDefinition defines X
                        // bound to SW_A.
                        var button = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.X);

                        // ConditionValue is cast to long to fit the long? result type that the
                        // formatter receives.
                        return (long)button.ConditionValue;
                    }
                },
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchY",
                    GetToShowValueInReport = (value, langName, modelNo) =>
                    {
                        // This mapping is identical to SwitchX's, so the two must be edited
                        // together.
                        switch(value)
                        {
                        case 0: return TextTableManager.GetCommonTextUnitLog("Front Shift Up", langName);
                        case 1: return TextTableManager.GetCommonTextUnitLog("Front Shift Down", langName);
                        case 2: return TextTableManager.GetCommonTextUnitLog("Rear Shift Up", langName);
                        case 3: return TextTableManager.GetCommonTextUnitLog("Rear Shift Down", langName);
                        case 10: return TextTableManager.GetCommonTextUnitLog("D-FLY Ch1", langName);
                        case 11: return TextTableManager.GetCommonTextUnitLog("D-FLY Ch2", langName);
                        case 12: return TextTableManager.GetCommonTextUnitLog("D-FLY Ch3", langName);
                        case 13: return TextTableManager.GetCommonTextUnitLog("D-FLY Ch4", langName);
                        default: return string.Empty;
                        }
                    },
                    GetUnitLogData = (slotNo) =>
                    {
                        // The lookup order matches SwitchX: connected units first, then the preset
                        // list.
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit ??
                            UnitManager.PresetConnectingUnitList
                                .FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
                        // A failed condition load again returns null rather than a stale value.
                        if (!unit.LoadSwitchCondition())
                        {
                            return default(long?);
                        }
                        // The Y button is the one CreateSwitchButtonDefinition binds to SW_B.
                        var button = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.Y);

                        return (long)button.ConditionValue;
                    }
                }
            };
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="slotNo">一意のスロットNo</param>
        public SwE8000LSUnit(byte slotNo)
            : base(slotNo)
        {
            this.spec = unitSpec;
        }

        /// <summary>
        /// ユニット仕様情報（EUpdateExternalの仕様のため、カテゴリ名、ユニット名は最後に実装）
        /// </summary>
        public static UnitSpec Spec
        {
            get { return SwE8000LSUnit.unitSpec; }
        }

        /// <summary>
        /// サブクラスで作成されたSwitchButtonオブジェクトの定義を生成して返却するメソッド。
        /// </summary>
        /// <returns>SwitchButtonオブジェクト</returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Four buttons are returned. X and Y map to SW_A and SW_B with third arguments 1 and
            // 0, while Dummy1 and Dummy2 map to SW_C and SW_S and both pass 15.
            return new[] {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 1),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 0),
                new SwitchButton(SwitchButtonType.Dummy1, SwitchConditionType.SW_C, 15),
                new SwitchButton(SwitchButtonType.Dummy2, SwitchConditionType.SW_S, 15),
            };
        }

        /// <summary>
        /// 動作設定の変更
        /// </summary>
        /// <param name="switchType">変更後の動作設定番号</param>
        /// <returns>変更後に再生成されたUnitオブジェクト</returns>
        public Unit SetSwitchType(byte switchType)
        {
            // The device command is sent first; the object is kept or replaced only if the command
            // returns NOERROR.
            var commResult = EtubeDataLinksDccCommand.SetSwitchType(SlotNo, switchType);
            if (commResult == CommunicationResult.NOERROR)
            {
                // Asking for the type this instance's spec already has keeps the same object.
                if (switchType == this.UnitSpec.SwitchType)
                {
                    return this;
                }
                // Asking for SwE8000LUnit's type builds that class at the same slot and copies
                // this instance's info into it. The caller must then use the returned object in
                // place of this one.
                if (switchType == SwE8000LUnit.Spec.SwitchType)
                {
                    var unitAfterChanged = new SwE8000LUnit(this.SlotNo);
                    this.CopyInstanceInfoTo(unitAfterChanged);
                    return unitAfterChanged;
                }
            }
            // Null means either the command failed or the requested type matched neither this spec
            // nor SwE8000LUnit's.
            return null;
        }

        /// <summary>
        /// 対抗するユニットと比較して用いる、動作設定番号を取得する
        /// </summary>
        /// <returns>対抗するユニットの動作設定番号(nullを返すと比較できなかったとみなす）</returns>
        public byte? GetOppositionSwitchValue()
        {
            // This never returns null here; it always gives the switch type of the SwE8000LUnit
            // counterpart.
            return SwE8000LUnit.Spec.SwitchType;
        }
    }
}
