/*
 * Builds, for each family of units, a map from groups of acquisition events to the ordered list of
 * data items to read, and provides helpers that read firmware versions, production serial numbers,
 * correction coefficients and zero offsets. Each builder carries a UnitDataDefinition attribute
 * naming the unit types it serves and returns two entries: a full list of setting, use-history and
 * failure-history items, and a setting-only list. Many builders borrow item sets defined for other
 * models, so editing one shared set changes several definitions at once. The helpers, apart from
 * the firmware-version one, take the unit as object and return null unless it is an FcR9100PUnit.
 * Every helper also returns null when its read fails. GetFwVersion and GetUnitDataCorrCoef also
 * read the shared static IcType, so it must be set before they are called.
 */
using System;
using System.Collections.Generic;
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 単体データ取得定義です
    /// </summary>
    public static partial class UnitDataDefinitions
    {
//***** SMMU75 *************************************************************
        /// <summary>
        /// SMMU75の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units=new Type[] { typeof(SmMu75Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSmMu75UnitDataDefinition()
        {
            // The map always ends up with exactly two entries. Each key is a single value made by
            // OR-ing several UnitDataAcquisitionEvent members, so one list serves a whole group of
            // events rather than one entry per event.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
            
            // The list keeps the append order below: setting items first, then use history, then
            // failure history.
            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            // SMMU75 has no setting or use-history sets of its own here; it reuses the SMMU70
            // ones. Any edit to those SMMU70 sets therefore also changes what is defined for
            // SMMU75.
            def.AddRange(SmMu70UnitDataDefinitionSetting2);

            def.AddRange(SmMu70UnitDataDefinitionUseHistory);

            // Only the failure-history set is specific to SMMU75. The SMMU76 builder reuses it as
            // well.
            def.AddRange(SmMu75UnitDataDefinitionFailureHistory);

            // The connection, preset-applying and no-compatibility group gets the full three-part
            // list.
            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // A fresh list is required here. The previous list object is now stored in defs, so
            // calling AddRange on it again would silently extend the first entry as well.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(SmMu70UnitDataDefinitionSetting2);

            // The customize, preset-applied and warranty group gets only the setting items, with
            // no use or failure history.
            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            // Example: if the setting, use-history and failure-history sets held 4, 3 and 2 items,
            // the first entry would hold 9 items and the second 4.
            return defs;
        }

//***** SMMU76 *************************************************************
        /// <summary>
        /// SMMU76の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units=new Type[] { typeof(SmMu76Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSmMu76UnitDataDefinition()
        {
            // Same two-entry shape as the SMMU75 builder, with the SMMU71 setting and use-history
            // sets in place of the SMMU70 ones.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            def.AddRange(SmMu71UnitDataDefinitionSetting2);

            def.AddRange(SmMu71UnitDataDefinitionUseHistory);

            // The failure-history set is the SMMU75 one. SMMU75 and SMMU76 therefore share failure
            // history while their setting and use-history sets differ.
            def.AddRange(SmMu75UnitDataDefinitionFailureHistory);

            // The full list goes to the connection and preset-applying group, as in every builder
            // in this class.
            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // A new list keeps the first stored entry from being extended by the setting-only
            // additions.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(SmMu71UnitDataDefinitionSetting2);

            // The second group gets only the SMMU71 setting items.
            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }

//***** SWRL70 *************************************************************
        /// <summary>
        /// SWRL70の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units=new Type[] { typeof(SwRl70Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwRl70UnitDataDefinition()
        {
            // Unlike the SMMU builders, all three sets used here are the unit's own SWRL70 sets;
            // nothing is borrowed from another model.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            def.AddRange(SwRl70UnitDataDefinitionSetting2);

            def.AddRange(SwRl70UnitDataDefinitionUseHistory);

            def.AddRange(SwRl70UnitDataDefinitionFailureHistory);

            // The combined key must match the one used by the other builders exactly, since it is
            // a single OR-ed value rather than separate events.
            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // The list is rebuilt rather than reused so the stored full list stays intact.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(SwRl70UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }

//***** SWRL71 *************************************************************
        /// <summary>
        /// SWRL71の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units=new Type[] { typeof(SwRl71Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwRl71UnitDataDefinition()
        {
            // Mirrors the SWRL70 builder, using the SWRL71 sets throughout.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            def.AddRange(SwRl71UnitDataDefinitionSetting2);

            def.AddRange(SwRl71UnitDataDefinitionUseHistory);

            def.AddRange(SwRl71UnitDataDefinitionFailureHistory);

            // Full list for the connection and preset-applying group.
            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // New list, for the same reason as in the other builders: the first one is already
            // held by defs.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(SwRl71UnitDataDefinitionSetting2);

            // Setting-only list for the customize, preset-applied and warranty group.
            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }
//***** ST6770 *************************************************************
        /// <summary>
        /// ST6770の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units=new Type[] { typeof(St6770LUnit), typeof(St6770RUnit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSt6770UnitDataDefinition()
        {
            // The attribute names both the left and right unit types, so both sides receive this
            // one definition. The builder itself has no side-specific logic.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            // St6770UnitDataDefinitionSetting2 is also used by the ST9071, STR785 and STS705
            // builders. A change to it reaches all four definitions.
            def.AddRange(St6770UnitDataDefinitionSetting2);

            def.AddRange(St6770UnitDataDefinitionUseHistory);

            def.AddRange(St6770UnitDataDefinitionFailureHistory);

            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // A fresh list is needed because the three-part list is already stored under the first
            // key.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(St6770UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }

//***** ST9070 *************************************************************
        /// <summary>
        /// ST9070の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units=new Type[] { typeof(St9070LUnit), typeof(St9070RUnit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSt9070UnitDataDefinition()
        {
            // Covers left and right units with the ST9070 sets only.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            // St9070UnitDataDefinitionSetting2 is reused by the STR9150 builder, so it feeds two
            // definitions.
            def.AddRange(St9070UnitDataDefinitionSetting2);

            def.AddRange(St9070UnitDataDefinitionUseHistory);

            def.AddRange(St9070UnitDataDefinitionFailureHistory);

            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // New list so the stored full list is not changed.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(St9070UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }

//***** ST9071 *************************************************************
        /// <summary>
        /// ST9071の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units=new Type[] { typeof(St9071LUnit), typeof(St9071RUnit), typeof(St6871LUnit), typeof(St6871RUnit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSt9071UnitDataDefinition()
        {
            // The attribute covers four types: the ST9071 and ST6871 left and right units all
            // share this definition.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            // The setting items come from ST6770, while the use-history and failure-history sets
            // are ST9071's own.
            def.AddRange(St6770UnitDataDefinitionSetting2);

            // St9071UnitDataDefinitionUseHistory is also used by the STR785 and STS705 builders.
            def.AddRange(St9071UnitDataDefinitionUseHistory);

            def.AddRange(St9071UnitDataDefinitionFailureHistory);

            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // New list, since the first one is already held in defs.
            def = new List<UnitDataDefinitionItem>();

            // The setting-only entry is therefore identical in content to the ST6770 one.
            def.AddRange(St6770UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }

//***** STR785 *************************************************************
        /// <summary>
        /// STR785単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units=new Type[] { typeof(StR785LUnit), typeof(StR785RUnit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateStR785UnitDataDefinition()
        {
            // Shares the setting set (from ST6770) and the use-history set (from ST9071) with the
            // ST9071 builder. Only the failure-history set belongs to STR785.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            def.AddRange(St6770UnitDataDefinitionSetting2);

            def.AddRange(St9071UnitDataDefinitionUseHistory);

            // This is the only set that distinguishes STR785 from ST9071 in the full list.
            def.AddRange(StR785UnitDataDefinitionFailureHistory);

            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // Rebuilt list for the setting-only group; its content matches the ST6770 and ST9071
            // setting-only entries.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(St6770UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }

//***** STS705 *************************************************************
        /// <summary>
        /// STS705単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units=new Type[] { typeof(StS705Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateStS705UnitDataDefinition()
        {
            // Serves a single unit type. The sharing is the same as for STR785: ST6770 settings
            // and ST9071 use history.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            def.AddRange(St6770UnitDataDefinitionSetting2);

            def.AddRange(St9071UnitDataDefinitionUseHistory);

            // The STS705 failure-history set is the only part specific to this unit.
            def.AddRange(StS705UnitDataDefinitionFailureHistory);

            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // A new list keeps the stored full entry unchanged.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(St6770UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }
//***** ST6870 *************************************************************
        /// <summary>
        /// ST6870の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units=new Type[] { typeof(St6870LUnit), typeof(St6870RUnit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSt6870UnitDataDefinition()
        {
            // Left and right ST6870 units use the ST6870 sets throughout, with no borrowing.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            def.AddRange(St6870UnitDataDefinitionSetting2);

            def.AddRange(St6870UnitDataDefinitionUseHistory);

            def.AddRange(St6870UnitDataDefinitionFailureHistory);

            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // A new list is required because the full list is already the value of the first key.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(St6870UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }


//***** STR9150 *************************************************************
        /// <summary>
        /// ST9150の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units = new Type[] { typeof(StR9150LUnit), typeof(StR9150RUnit), typeof(StR8050LUnit), typeof(StR8050RUnit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateStR9150UnitDataDefinition()
        {
            // The attribute covers the STR9150 and STR8050 left and right units, four types in
            // all.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            // The setting items are borrowed from ST9070, while use and failure history are
            // STR9150's own.
            def.AddRange(St9070UnitDataDefinitionSetting2);

            def.AddRange(StR9150UnitDataDefinitionUseHistory);

            def.AddRange(StR9150UnitDataDefinitionFailureHistory);
            
            // Full list for the connection and preset-applying group.
            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // A fresh list is needed so the ST9070 settings are not appended a second time to the
            // stored first list.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(St9070UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }

//***** STR9160 *************************************************************
        /// <summary>
        /// ST9160の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units = new Type[] { typeof(StR9160LUnit), typeof(StR9160RUnit), typeof(StR8060LUnit), typeof(StR8060RUnit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateStR9160UnitDataDefinition()
        {
            // Covers the STR9160 and STR8060 left and right units with the STR9160 sets.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            // StR9160UnitDataDefinitionSetting2 is also used by the STR9180 builder.
            def.AddRange(StR9160UnitDataDefinitionSetting2);

            def.AddRange(StR9160UnitDataDefinitionUseHistory);

            def.AddRange(StR9160UnitDataDefinitionFailureHistory);

            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // New list for the setting-only group.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(StR9160UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }
        //***** STR9170 *************************************************************
        /// <summary>
        /// ST9170の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units = new Type[] { typeof(StR9170LUnit), typeof(StR9170RUnit), typeof(StR8070LUnit), typeof(StR8070RUnit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateStR9170UnitDataDefinition()
        {
            // Covers the STR9170 and STR8070 left and right units. All three sets here are
            // STR9170's own.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            def.AddRange(StR9170UnitDataDefinitionSetting2);

            def.AddRange(StR9170UnitDataDefinitionUseHistory);

            def.AddRange(StR9170UnitDataDefinitionFailureHistory);

            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // A new list keeps the first entry as stored.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(StR9170UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }
        //***** STR9180 *************************************************************
        /// <summary>
        /// ST9180の単体データ取得定義を生成します
        /// </summary>
        /// <returns>
        /// ダイアグノーシス情報を格納したディクショナリ
        /// </returns>
        [UnitDataDefinition(Units = new Type[] { typeof(StR9180LUnit), typeof(StR9180RUnit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateStR9180UnitDataDefinition()
        {
            // Only the STR9180 left and right units use this definition. The setting items come
            // from STR9160, while use and failure history are STR9180's own.
            Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> defs = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            List<UnitDataDefinitionItem> def = new List<UnitDataDefinitionItem>();

            def.AddRange(StR9160UnitDataDefinitionSetting2);

            def.AddRange(StR9180UnitDataDefinitionUseHistory);

            def.AddRange(StR9180UnitDataDefinitionFailureHistory);

            defs[UnitDataAcquisitionEvent.ConnectionCompleted | UnitDataAcquisitionEvent.SingleConnectionCompleted | UnitDataAcquisitionEvent.PresetApplying | UnitDataAcquisitionEvent.PresetOemApplying | UnitDataAcquisitionEvent.NoCompatibility] = def;

            // Rebuilt list, so the setting-only entry matches STR9160's setting-only entry in
            // content.
            def = new List<UnitDataDefinitionItem>();

            def.AddRange(StR9160UnitDataDefinitionSetting2);

            defs[UnitDataAcquisitionEvent.CustomizeCompleted | UnitDataAcquisitionEvent.PresetApplied | UnitDataAcquisitionEvent.PresetOemApplied | UnitDataAcquisitionEvent.WarrantyUpdating | UnitDataAcquisitionEvent.WarrantyCompleted] = def;

            return defs;
        }

        //***** ICタイプ指定用プロパティ*****
        public static FcR9100PUnit.IcType IcType { get; set; }

        //***** SM-PCE1用アクセス関数 *****
        /// <summary>
        /// 現在、PCに接続されているSM-PCE1のチャンネルに接続したユニットの、PCに接続されている
        /// 内臓チップのFWバージョン情報の取得を行います。
        /// </summary>
        /// <param name="type">内臓チップのFW種別を指定。</param>
        /// <returns>内臓チップのFWバージョン情報(String formatted with "{0}.{1}.{2}.{3}")<c>null</c>指定のタイプのバージョン情報が存在しない場合。</returns>
        private static string GetUnitFirmwareVerForType(DfuFileType type)
        {
            // The ControllerSd type uses a separate command whose result already carries a string
            // in Item3. That is why it returns before the generic version path below.
            if (DfuFileType.ControllerSd == type)
            {
                // The first argument is fixed at 0 here, as it is at 0x00 in the generic call
                // below.
                var swResult = EtubeDataLinksDccCommand.GetWirelessChipFWIdSD(0);
                // Only an ACK is accepted. Any other CommunicationResult yields null, so a caller
                // sees the same null for a refused request as for a missing version.
                if (SMPCE1COM.CommunicationResult.ACK == swResult.Item1)
                {
                    // Item3 is returned as received, with no reformatting.
                    return swResult.Item3;
                }
                else
                {
                    // A null result here also skips the generic path; ControllerSd never falls
                    // through to it.
                    return null;
                }
            }

            //NIAリビジョン対応
            var fwResult = EtubeDataLinksDccCommand.GetWirelessChipFWVersion(0x00, type);

            // Every other firmware type follows the same ACK-only rule, using the structured
            // version in Item2.
            if (SMPCE1COM.CommunicationResult.ACK == fwResult.Item1)
            {
                FirmwareVersion fw = new FirmwareVersion(
                    fwResult.Item2.Major, fwResult.Item2.Minor, fwResult.Item2.SubMinor, fwResult.Item2.Revision);

                return fw.ToString();
            }
            else
            {
                // A failed read gives null instead of an empty or zero version.
                return null;
            }
        }

        /// <summary>
        /// 現在、PCに接続されているSM-PCE1のチャンネルに接続したユニットの、PCに接続されているIcのプロダクションシリアルNOの取得を行います。
        /// </summary>
        /// <param name="unit">ユニット</param>
        /// <param name="targetIcType">ICタイプ</param>
        /// <returns>プロダクションシリアルバージョン情報を返却。</returns>
        private static string GetProductionSerialNo(object unit, FcR9100PUnit.IcType targetIcType)
        {
            // The unit arrives as object, so the as-cast screens out other unit kinds. A null unit
            // or any non-FcR9100PUnit produces null here.
            FcR9100PUnit fcR9100pUnit = unit as FcR9100PUnit;
            if (null == fcR9100pUnit)
            {
                return null;
            }
            else if (fcR9100pUnit.IsNoData && FcR9100PUnit.IcType.Ic2.Equals(targetIcType))
            {
                // An IsNoData unit refuses only Ic2 requests. Requests for any other IC type still
                // go on to the reads below.
                return null;
            }

            // The serial is read in two parts, at the fixed arguments 164 and 172, which are eight
            // apart.
            const int Start = 164;
            const int End = 172;

            // The first part is read at the Start argument.
            var result = fcR9100pUnit.GetProductionSerialNo(targetIcType, Start);
            if (!result.Result)
            {
                // If the first read fails, the method returns null without attempting the second.
                return null;
            }
            else
            {
                // The first part's text is saved before result is reused for the second read.
                string data = result.Response.ToString();
                result = fcR9100pUnit.GetProductionSerialNo(targetIcType, End);
                if (!result.Result)
                {
                    // A failed second read also discards the first part. The method returns either
                    // both parts or nothing.
                    return null;
                }
                else
                {
                    // The parts are joined with no separator, Start part first. For example,
                    // "AB12" and "CD34" give "AB12CD34".
                    data += result.Response.ToString();
                    return data;
                }
            }
        }

        /// <summary>
        /// SRD09模擬ポートから接続したSinkのファームウェアバージョンを取得します。
        /// </summary>
        /// <returns>PERIPH_CHIP_FW_Ver</returns>
        private static string GetFwVersion(object unit)
        {
            // A non-FcR9100PUnit, including null, gives null.
            FcR9100PUnit fcR9100pUnit = unit as FcR9100PUnit;
            if (null == fcR9100pUnit)
            {
                return null;
            }

            // The static IcType picks the selector byte: Ic2Ic1 maps to 0x00, and any other value,
            // such as Ic2, maps to 0x01. IcType must therefore be set before this call.
            byte typeIC = ((IcType == FcR9100PUnit.IcType.Ic2Ic1) ? (byte)0x00 : (byte)0x01);
            // The selector is sent as a one-byte array.
            var result = fcR9100pUnit.GetIcFwVersion(new byte[]{typeIC});
            if (!result.Result)
            {
                // A failed read returns null rather than a partial version.
                return null;
            }
            else
            {
                // The text comes from the Response's own ToString.
                return result.Response.ToString();
            }
        }

        /// <summary>
        /// SinkのSFR補正係数を収得します。
        /// <para>取得値：0XCA80 + 0XCBC0～0XCC2C（SFRアドレスは Low & High データ）</para>
        /// </summary>
        private static string GetUnitDataCorrCoef(object unit ,FcR9100PUnit.CorrectionType correctionType)
        {
            // Only an FcR9100PUnit can be read; any other object, or null, gives null.
            FcR9100PUnit fcR9100pUnit = unit as FcR9100PUnit;
            if (null == fcR9100pUnit)
            {
                return null;
            }

            //64Byteリード 2回:0xCA80(アドレス), 0xCBC0(アドレス)
            var result = fcR9100pUnit.GetCorrCoef(IcType, correctionType);
            // The read above takes the shared static IcType together with correctionType, so its
            // result depends on whatever IcType was last set.
            if (!result.Result)
            {
                // A failed read returns null.
                return null;
            }
            else
            {
                // On success the Response is returned as text via its ToString.
                return result.Response.ToString();
            }
        }

        /// <summary>
        /// Sinkのオフセット値を取得(Low&High(4Byte))
        /// <para>
        /// チャネル：0x00（ハードCh0, チャネル値が[1]だとハードCh1)
        /// オフセットアドレス：INA226 DIEID
        /// </para>
        /// </summary>
        private static string GetUnitDataZeroOffsetCh(object unit, FcR9100PUnit.ZeroOffsetType zeroOffsetType)
        {
            // As in the other helpers, anything but an FcR9100PUnit gives null.
            FcR9100PUnit fcR9100pUnit = unit as FcR9100PUnit;
            if (null == fcR9100pUnit)
            {
                return null;
            }

           // Unlike the correction-coefficient read, this call does not use IcType; only
           // zeroOffsetType chooses what is read.
           var result = fcR9100pUnit.GetZeroOffsetCh(zeroOffsetType);
           if (!result.Result)
           {
               // A failed read returns null.
               return null;
           }
           else
           {
               // On success the Response's text is returned unchanged.
               return result.Response.ToString();
           }
        }
    }
}
