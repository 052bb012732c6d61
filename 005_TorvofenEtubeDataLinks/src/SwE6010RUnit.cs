using Commons;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// A switch unit whose settings all come from the single static spec below; each instance
    /// points its spec field at that one object rather than holding its own copy.
    /// </summary>
    public class SwE6010RUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// Only some fields are set here: Firmware and UnitLogDefinitions are added by the static
        /// constructor. SupportConditions pairs a message code with a name, and its codes 5, 2 and
        /// 3 are the same values the button definitions and GetSwitchConditionText use.
        /// </summary>
        private static UnitSpec unitSpec = new UnitSpec()
        {
            Category = UnitCategory.SW,
            SeriesNo = 21,
            UnitNo = 1,
            PartNo = 2,
            SwitchType = 0,
            ModelNo = "SW-E6010-R",
            MinimumBootloaderGenerationNo = 3,
            MaxConnectCount = 6,
            IsBleConnection = true,
            Customize = new SwitchCustomizeSpec()
            {
                IsAllowDuplicatedButtonSettings = false,
                SupportConditions = new List<EtubeTuple<byte, string>>()
                {
                    // Value値は「903_SW_E6010_スペック表.xlsx」の「Message Code Table」より
                    EtubeTuple.Create((byte)5, "Display"),
                    EtubeTuple.Create((byte)2, "Rear Shift Up"),
                    EtubeTuple.Create((byte)3, "Rear Shift Down")
                }
            },
        };

        /// <summary>
        /// Runs once, before the first instance is built or Spec is read, so callers never see the
        /// spec without firmware and log definitions. It reads SeriesNo and UnitNo, which the field
        /// initializer has already set to 21 and 1.
        /// </summary>
        static SwE6010RUnit()
        {
            // Both file specs list one generation entry: generation 0, substrate 1, firmware
            // series 21 and unit 1, taken from the spec itself.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SWE6010",
                    DownloadFileName = new string[] { "SWE6010" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                },
                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = BootBatchIdentifier.Revision05,
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            // The boot patch uses the same generation entry as the main firmware
                            // file and differs only in its base file name.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                }
            };

            // Each log item pairs a reader, which fetches a raw value for a slot, with a
            // formatter, which turns that value into report text for a language. The three button
            // items share one formatter and differ only in the button type they read.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    // The raw value is the spec's fixed SwitchType of 0, so the report shows the
                    // "forShift" text; a nonzero value would show "forAssist".
                    Key = "SwitchType",
                    UnitKey = null,
                    GetToShowValueInReport = (value, langName, modelNo) =>
                        value == 0
                            ? TextTableManager.GetCommonTextUnitLog("forShift", langName)
                            : TextTableManager.GetCommonTextUnitLog("forAssist", langName),
                    GetUnitLogData = slotNo => (long?)unitSpec.SwitchType
                },
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchX",
                    UnitKey = null,
                    GetToShowValueInReport = (value, langName, modelNo) => GetSwitchConditionText(value, langName),
                    GetUnitLogData = slotNo => GetSwitchConditionValue(slotNo, SwitchButtonType.X)
                },
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchY",
                    UnitKey = null,
                    GetToShowValueInReport = (value, langName, modelNo) => GetSwitchConditionText(value, langName),
                    GetUnitLogData = slotNo => GetSwitchConditionValue(slotNo, SwitchButtonType.Y)
                },
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchA",
                    UnitKey = null,
                    GetToShowValueInReport = (value, langName, modelNo) => GetSwitchConditionText(value, langName),
                    GetUnitLogData = slotNo => GetSwitchConditionValue(slotNo, SwitchButtonType.A)
                }
            };
        }

        /// <summary>
        /// All instances share the static spec object, so a change made to it through one instance
        /// is seen by every other.
        /// </summary>
        public SwE6010RUnit(byte slotNo) : base(slotNo) { spec = unitSpec; }

        public static UnitSpec Spec { get { return unitSpec; } }

        // ユニットに定義されているボタンタイプから条件タイプへの対応リスト

        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Ties each button to a condition type and a code: X to 2, Y to 3, A to 5.
            return new SwitchButton[] {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A,  2),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B,  3),
                new SwitchButton(SwitchButtonType.A, SwitchConditionType.SW_S,  5),
            };
        }

        private static string GetSwitchConditionText(int value, string langName)
        {
            // Maps a stored condition code to localized text. Codes 2, 3 and 5 are the listed
            // SupportConditions, and codes 10 to 13 also get text. Any other value, for example 0,
            // gives an empty string.
            switch (value)
            {
                case 5:
                    return TextTableManager.GetCommonTextUnitLog("Display", langName);
                case 2:
                    return TextTableManager.GetCommonTextUnitLog("Rear Shift Up", langName);
                case 3:
                    return TextTableManager.GetCommonTextUnitLog("Rear Shift Down", langName);
                case 10:
                    return TextTableManager.GetCommonTextUnitLog("D-FLY Ch1", langName);
                case 11:
                    return TextTableManager.GetCommonTextUnitLog("D-FLY Ch2", langName);
                case 12:
                    return TextTableManager.GetCommonTextUnitLog("D-FLY Ch3", langName);
                case 13:
                    return TextTableManager.GetCommonTextUnitLog("D-FLY Ch4", langName);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Looks first for the unit registered in the slot. If there is none, or it is not a switch
        /// unit, it takes the first preset connecting unit with the same slot number. It returns
        /// null when loading the switch condition reports failure, so the log entry has no value.
        /// </summary>
        private static long? GetSwitchConditionValue(byte slotNo, SwitchButtonType buttonType)
        {
            SwitchFunctionalUnit unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;
            if (unit == null)
            {
                unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
            }
            if (!unit.LoadSwitchCondition())
            {
                return null;
            }
            // Takes the condition value from the first button of the requested type, read only
            // after the load above has succeeded.
            return unit.Buttons.First(s => s.ButtonType == buttonType).ConditionValue;
        }

    }
}
