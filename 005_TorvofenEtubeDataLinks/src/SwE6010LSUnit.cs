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
    /// SW-E6010-L for Shift用Unitクラス
    /// </summary>
    public class SwE6010LSUnit : SwitchFunctionalUnit, ISwitchTypeVariable
    {
        /// <summary>
        /// 対象となるユニットの仕様
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// static constructor
        /// </summary>
        static SwE6010LSUnit()
        {
            // Spec for the shift-side setting of this switch; SwitchType 0 marks it as the shift
            // variant, and SetSwitchType compares against it to decide whether the unit object
            // must be replaced.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 21,
                UnitNo = 1,
                PartNo = 1,
                SwitchType = 0,
                ModelNo = "SW-E6010-L for Shift",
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
            };
            // Firmware is taken from the SWE6010 files, shared with SW-E6010-R.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SWE6010",
                    UnitGenerationSpecs = new UnitGenerationInfo [] {
                        new UnitGenerationInfo()
                        {
                            // Generation 0 on substrate 1 is the only generation listed, so
                            // firmware matching for this model has just this one entry to work
                            // from.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    }
                },

                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = BootBatchIdentifier.Revision05,
                    UnitGenerationSpecs = new UnitGenerationInfo [] {
                        new UnitGenerationInfo()
                        {
                            // Kept identical to the DCAS generation entry so the boot patch and
                            // the firmware resolve to the same generation.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    }
                }
            };

            // Log items are read per slot when a report is built; each Key names the logged value
            // and GetToShowValueInReport turns the stored number into localized text.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    // Logged only from the firmware version in LogEnableVersion onward; the value
                    // comes from the static spec, not from the device, so it always reports 0 (for
                    // Shift) for this class.
                    Key = "SwitchType",
                    GetToShowValueInReport = (value, langName, modelNo) => value == 0 ? TextTableManager.GetCommonTextUnitLog("forShift", langName) : TextTableManager.GetCommonTextUnitLog("forAssist", langName),
                    GetUnitLogData = (slotNo) => unitSpec.SwitchType
                },
                // SwitchX / SwitchY are read from the unit in the slot, the same as for SW-E8000-L for Shift.
            }.Concat(SwE8000LSUnit.Spec.UnitLogDefinitions.Where(d => d.Key != "SwitchType")).ToList();
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="slotNo">一意のスロットNo</param>
        public SwE6010LSUnit(byte slotNo)
            : base(slotNo)
        {
            // Every instance shares the single static spec object.
            this.spec = unitSpec;
        }

        /// <summary>
        /// ユニット仕様情報（EUpdateExternalの仕様のため、カテゴリ名、ユニット名は最後に実装）
        /// </summary>
        public static UnitSpec Spec
        {
            // Exposed statically so other units (such as SwE6010LUnit) can compare switch types
            // without an instance.
            get { return SwE6010LSUnit.unitSpec; }
        }

        /// <summary>
        /// サブクラスで作成されたSwitchButtonオブジェクトの定義を生成して返却するメソッド。
        /// </summary>
        /// <returns>SwitchButtonオブジェクト</returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // X defaults to condition 1 and Y to 0; the two dummy buttons hold 15, a value outside
            // the listed conditions, so they show no function.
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
            // The device is told first; the unit object is replaced only once the command reports
            // NOERROR.
            var commResult = EtubeDataLinksDccCommand.SetSwitchType(SlotNo, switchType);
            if (commResult == CommunicationResult.NOERROR)
            {
                // Unchanged type: the current object stays valid and is returned as-is.
                if (switchType == this.UnitSpec.SwitchType)
                {
                    return this;
                }
                // Switching to the assist type needs a new unit class; instance state is copied so
                // the slot keeps its data.
                if (switchType == SwE6010LUnit.Spec.SwitchType)
                {
                    var unitAfterChanged = new SwE6010LUnit(this.SlotNo);
                    this.CopyInstanceInfoTo(unitAfterChanged);
                    return unitAfterChanged;
                }
            }
            // Null covers both a failed command and a type this class has no target unit for.
            return null;
        }

        /// <summary>
        /// 対抗するユニットと比較して用いる、動作設定番号を取得する
        /// </summary>
        /// <returns>対抗するユニットの動作設定番号(nullを返すと比較できなかったとみなす）</returns>
        public byte? GetOppositionSwitchValue()
        {
            // Always returns the assist variant's type, the counterpart this shift unit is
            // compared with.
            return SwE6010LUnit.Spec.SwitchType;
        }
    }
}
