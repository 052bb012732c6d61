/*
 * Subclass of SwRl70Unit with one shared static spec: category SUSSW, series 0x9, unit 0x5,
 * minimum bootloader generation 0x02, one BLE connection, and its own firmware identity. Its unit
 * log has nine items giving the front, rear and CTD conditions for each of three switch positions.
 * Each item resolves its unit from a slot number through the connected units or, failing that, the
 * preset connecting list. Only the first item loads settings from the unit and records success in
 * IsCompleteLoadSettingForUnitLog. The other eight read that flag and the loaded Setting, so the
 * first item has to be evaluated before the rest for a given slot.
 */
using System.Linq;
using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// RL-7100ユニット(SW-RL71)
    /// </summary>
    public class SwRl71Unit : SwRl70Unit
    {
        /// <summary>
        /// ユニットスペック
        /// </summary>
        private static UnitSpec swRl71Spec;
        
        
        public static UnitSpec Spec
        {
            get { return swRl71Spec; }
        }
        
        static SwRl71Unit()
        {
            // SW-RL71
            swRl71Spec = new UnitSpec
            {
                Category = UnitCategory.SUSSW,
                SeriesNo = 0x9,
                UnitNo = 0x5,
                ModelNo = "820-09-006 (3-position Switch)",
                MinimumBootloaderGenerationNo = 0x02,
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };
            swRl71Spec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "SWRL71",
                    DownloadFileName = new string[] { "SWRL71" },
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo
                        {
                            // A single generation 0x00 on substrate 0x01 with a default
                            // BootloaderVersion, pointing at this spec's own series 0x9 and unit
                            // 0x5.
                            GenerationNo = 0x00,     SubstrateNo = 0x01,     BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = swRl71Spec.SeriesNo,          FirmwareUnitNo = swRl71Spec.UnitNo
                        }
                    }
                }
            };
            // Keys follow sus_pos{n}_{front|rear|ctd}, where n runs from 1 to 3 and reads
            // Setting.Positions[n-1], so Positions must hold at least three entries. UnitKey is
            // null on every item.
            swRl71Spec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem
                {
                    // This is the only item that loads from the unit; the eight after it depend on
                    // the state it leaves behind.
                    Key = "sus_pos1_front",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        // ユニットを取得できない時もユニットログ取得する必要があるのでnullチェックをしていない
                        var u = UnitManager.Get(slotNo) as SwRl70Unit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(x => x.SlotNo == slotNo) as SwRl70Unit;
                        // Stores the LoadSetting result on the unit so later items for the same
                        // slot can check it without loading again. A failed load makes all nine
                        // items return null.
                        u.IsCompleteLoadSettingForUnitLog = u.LoadSetting();   // 設定を取得してユニットログにも保存
                        if (!u.IsCompleteLoadSettingForUnitLog)
                        {
                            return null;
                        }
                        // The condition is cast to int, so the log holds a number. Position 1 is
                        // index 0.
                        return (int)u.Setting.Positions[0].FrontCondition;
                    }
                },
                new UnitLogDefinitionItem
                {
                    Key = "sus_pos1_rear",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        // Same lookup as the first item. UnitManager.Get is tried first; if it
                        // gives null or a non-SwRl70Unit, the first PresetConnectingUnitList entry
                        // with a matching SlotNo is used. Because `as` binds tighter than `??`,
                        // each side is cast separately.
                        var u = UnitManager.Get(slotNo) as SwRl70Unit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(x => x.SlotNo == slotNo) as SwRl70Unit;
                        // Reads the flag set by the sus_pos1_front item instead of loading again;
                        // if that item has not run for this unit, the flag holds whatever an
                        // earlier load left.
                        if (!u.IsCompleteLoadSettingForUnitLog)
                        {
                            return null;
                        }
                        // Reads the same Positions[0] as the front item, so the front and rear
                        // values for position 1 come from one load.
                        return (int)u.Setting.Positions[0].RearCondition;
                    }
                },
                new UnitLogDefinitionItem
                {
                    Key = "sus_pos1_ctd",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        var u = UnitManager.Get(slotNo) as SwRl70Unit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(x => x.SlotNo == slotNo) as SwRl70Unit;
                        if (!u.IsCompleteLoadSettingForUnitLog)
                        {
                            return null;
                        }
                        // CTD condition of position 1. The same pattern repeats below for
                        // Positions[1] (sus_pos2_*) and Positions[2] (sus_pos3_*).
                        return (int)u.Setting.Positions[0].CtdCondition;
                    }
                },
                new UnitLogDefinitionItem
                {
                    Key = "sus_pos2_front",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        var u = UnitManager.Get(slotNo) as SwRl70Unit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(x => x.SlotNo == slotNo) as SwRl70Unit;
                        if (!u.IsCompleteLoadSettingForUnitLog)
                        {
                            return null;
                        }
                        return (int)u.Setting.Positions[1].FrontCondition;
                    }
                },
                new UnitLogDefinitionItem
                {
                    Key = "sus_pos2_rear",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        var u = UnitManager.Get(slotNo) as SwRl70Unit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(x => x.SlotNo == slotNo) as SwRl70Unit;
                        if (!u.IsCompleteLoadSettingForUnitLog)
                        {
                            return null;
                        }
                        return (int)u.Setting.Positions[1].RearCondition;
                    }
                },
                new UnitLogDefinitionItem
                {
                    Key = "sus_pos2_ctd",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        var u = UnitManager.Get(slotNo) as SwRl70Unit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(x => x.SlotNo == slotNo) as SwRl70Unit;
                        if (!u.IsCompleteLoadSettingForUnitLog)
                        {
                            return null;
                        }
                        return (int)u.Setting.Positions[1].CtdCondition;
                    }
                },
                new UnitLogDefinitionItem
                {
                    Key = "sus_pos3_front",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        var u = UnitManager.Get(slotNo) as SwRl70Unit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(x => x.SlotNo == slotNo) as SwRl70Unit;
                        if (!u.IsCompleteLoadSettingForUnitLog)
                        {
                            return null;
                        }
                        return (int)u.Setting.Positions[2].FrontCondition;
                    }
                },
                new UnitLogDefinitionItem
                {
                    Key = "sus_pos3_rear",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        var u = UnitManager.Get(slotNo) as SwRl70Unit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(x => x.SlotNo == slotNo) as SwRl70Unit;
                        if (!u.IsCompleteLoadSettingForUnitLog)
                        {
                            return null;
                        }
                        return (int)u.Setting.Positions[2].RearCondition;
                    }
                },
                new UnitLogDefinitionItem
                {
                    Key = "sus_pos3_ctd",
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        var u = UnitManager.Get(slotNo) as SwRl70Unit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(x => x.SlotNo == slotNo) as SwRl70Unit;
                        if (!u.IsCompleteLoadSettingForUnitLog)
                        {
                            return null;
                        }
                        // Last item. Like every item after the first, it returns null when the
                        // flag is false, so one failed load empties all three positions.
                        return (int)u.Setting.Positions[2].CtdCondition;
                    }
                }
            };
        }
        
        public SwRl71Unit(byte slotNo)
            : base(slotNo)
        {
            // Runs after the SwRl70Unit constructor, so this spec replaces the base one, and a
            // fresh SwitchSettingData replaces any Setting the base assigned.
            this.spec = swRl71Spec;
            this.Setting = new SwitchSettingData();
        }

        /// <summary>
        /// These override the base log numbers: positions 1 to 3 use 0x02, 0x03 and 0x04, and the
        /// failure count uses 0x01.
        /// </summary>
        public override byte Position1LogNumber { get { return 0x02; } }
        public override byte Position2LogNumber { get { return 0x03; } }
        public override byte Position3LogNumber { get { return 0x04; } }
        public override byte SusSwFailureCountLogNumber { get { return 0x01; } }
    }
}
