/*
 * Builds, for each unit type and acquisition event, the list of data definition items to read from
 * a connected unit, and supplies converters that turn raw memory or history bytes into display
 * values. Get first rejects units whose type has no table, and DU or SC units whose firmware is
 * below the configured minimum. It then takes the event's item list from the per-type table and
 * filters it by unit and DU firmware versions, or, for model SW-R600, by a mode word read from the
 * unit. Except for BT and PowerMeter units, it then appends the shared unit-setting items. Each
 * Create method builds one event-keyed table; the remaining helpers look up log values and format
 * dates and DTC entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニットデータ定義リストの生成、取得を行うクラスです。
    /// </summary>
    public static partial class UnitDataDefinitions
    {
        #region static Properties

        /// <summary>
        /// 共通設定ユニットデータ定義アイテムを取得します。
        /// </summary>
        public static IEnumerable<UnitDataDefinitionItem> CommonSettingDefinition
        {
            get
            {
                // Returns the stored sequence itself, not a copy, so every caller shares the same
                // instance.
                return UnitDataDefinitions.commonSettingDefinition;
            }
        }

        #endregion

        #region Public static Methods

        /// <summary>
        /// 指定されたユニットのデータ定義アイテムの一覧を取得します。
        /// </summary>
        /// <param name="unit">
        /// ユニットデータ定義アイテムの一覧を取得するユニットです。
        /// </param>
        /// <param name="acquisitionEvent">
        /// データ取得条件となるイベントです。
        /// </param>
        /// <param name="duUnit">
        /// SCユニット接続先DUユニットです。
        /// </param>
        /// <returns>
        /// 指定されたユニットのデータ定義アイテムの一覧です。<br/>
        /// 定義を持たない場合は空の列挙を返します。
        /// </returns>
        public static IEnumerable<UnitDataDefinitionItem> Get(Unit unit, UnitDataAcquisitionEvent acquisitionEvent, Unit duUnit)
        {
            // NotSupported must run first: GetUnitDataDefinitionItems indexes definitions by the
            // unit's type without checking the key, and this check is what guarantees the entry
            // exists.
            if (NotSupported(unit, acquisitionEvent))
            {
                // Unsupported units yield an empty sequence, never null.
                return Enumerable.Empty<UnitDataDefinitionItem>();
            }

            // A new list is built on each call, so callers can add or remove entries without
            // changing the stored definitions.
            List<UnitDataDefinitionItem> list = new List<UnitDataDefinitionItem>();
            list.AddRange(GetUnitDataDefinitionItems(unit, acquisitionEvent, duUnit));

            // BT and PowerMeter units get only their type-specific items.
            if ((unit.UnitSpec.Category == UnitCategory.BT) || (unit.UnitSpec.Category == UnitCategory.PowerMeter))
            {
                return list;
            }

            // Every other category also gets the shared unit-setting items, placed after the
            // type-specific ones.
            list.AddRange(UnitSettingDefinition);
            return list;
        }

        #endregion

        #region static Methods

        /// <summary>
        /// 対応しないかどうかを判定します。
        /// </summary>
        /// <param name="unit">対象のユニット</param>
        /// <param name="acquisitionEvent">データ取得イベント</param>
        /// <returns>対応しない場合はtrue、それ以外はfalse。</returns>
        private static bool NotSupported(Unit unit, UnitDataAcquisitionEvent acquisitionEvent)
        {
            // True when the unit's exact runtime type has no table (a derived type does not match
            // its base type's entry), or when a DU or SC unit runs firmware older than its
            // CompatibilityConfig minimum. The firmware gate is lifted only when the event equals
            // FirmwareUpdated exactly; a combined flag value that includes FirmwareUpdated still
            // compares unequal and is gated. Other categories have no version gate here.
            return !definitions.ContainsKey(unit.GetType()) ||
                ((unit.UnitSpec.Category == UnitCategory.DU) &&
                (acquisitionEvent != UnitDataAcquisitionEvent.FirmwareUpdated) &&
                (unit.Version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DU_Unit_Data) < 0)) ||
                ((unit.UnitSpec.Category == UnitCategory.SC) &&
                (acquisitionEvent != UnitDataAcquisitionEvent.FirmwareUpdated) &&
                (unit.Version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SC_UnitData) < 0));
        }

        /// <summary>
        /// UnitLogDefinition上の取得処理でユニットの値を取得します。
        /// </summary>
        /// <param name="unit">ユニット</param>
        /// <param name="key">取得対象。</param>
        /// <returns>対象ユニットの対象の値。</returns>
        private static object GetUnitDataFromUnitLogDefinition(Unit unit, string key)
        {
            // Takes the first log definition whose key matches and calls its getter with the
            // unit's slot number. When no key matches, default(long?) is returned, which becomes
            // null as an object, so callers see null rather than zero.
            UnitLogDefinitionItem keyDefinition = unit.UnitSpec.UnitLogDefinitions.FirstOrDefault(e => { return (e.Key == key); });
            return (keyDefinition != null) ? keyDefinition.GetUnitLogData.Invoke(unit.SlotNo) : default(long?);
        }

        /// <summary>
        /// SC-E6000のバックアップログ上の取得処理でユニットの値を取得します。
        /// </summary>
        /// <param name="unit">ユニット</param>
        /// <param name="key">取得対象。</param>
        /// <returns>対象ユニットの対象の値。</returns>
        private static object GetUnitDataFromScE6000UnitBackupLogDefinitions(Unit unit, string key)
        {
            // Same lookup as GetUnitDataFromUnitLogDefinition, but against the static ScE6000Unit
            // backup definitions instead of the unit's own spec; only the slot number is taken
            // from the unit.
            UnitLogDefinitionItem keyDefinition = ScE6000Unit.BackupDefinitions.FirstOrDefault(e => { return (e.Key == key); });
            return (keyDefinition != null) ? keyDefinition.GetUnitLogData.Invoke(unit.SlotNo) : default(long?);
        }

        /// <summary>
        /// SC-E6010のバックアップログ上の取得処理でユニットの値を取得します。
        /// </summary>
        /// <param name="unit">ユニット</param>
        /// <param name="key">取得対象。</param>
        /// <returns>対象ユニットの対象の値。</returns>
        private static object GetUnitDataFromScE6010UnitBackupLogDefinitions(Unit unit, string key)
        {
            // Same pattern as the ScE6000 variant, searching ScE6010Unit.BackupDefinitions; a key
            // with no match yields null.
            UnitLogDefinitionItem keyDefinition = ScE6010Unit.BackupDefinitions.FirstOrDefault(e => { return (e.Key == key); });
            return (keyDefinition != null) ? keyDefinition.GetUnitLogData.Invoke(unit.SlotNo) : default(long?);
        }

        /// <summary>
        /// SC-E8000のバックアップログ上の取得処理でユニットの値を取得します。
        /// </summary>
        /// <param name="unit">ユニット</param>
        /// <param name="key">取得対象。</param>
        /// <returns>対象ユニットの対象の値。</returns>
        private static object GetUnitDataFromScE8000UnitBackupLogDefinitions(Unit unit, string key)
        {
            // Same pattern against ScE8000Unit.BackupDefinitions; if keys repeat, the first match
            // wins.
            UnitLogDefinitionItem keyDefinition = ScE8000Unit.BackupDefinitions.FirstOrDefault(e => { return (e.Key == key); });
            return (keyDefinition != null) ? keyDefinition.GetUnitLogData.Invoke(unit.SlotNo) : default(long?);
        }

        /// <summary>
        /// 使用履歴から、最終変速日時を取得する際に使用する変換メソッド
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <returns>変換結果。</returns>
        private static string GetBackupDateTimeUseHistoryData(byte slotNo)
        {
            // Five bytes are requested and read in order as year offset, month, day, hour and
            // minute.
            byte[] bytes = EtubeDataLinksMemoryData.GetUseHistoryDataBytes(slotNo, 31, 5);
            // A null or short read returns null rather than a partial date string.
            if ((bytes == null) || (bytes.Length < 5))
            {
                return null;
            }

            // Example: bytes 23, 4, 7, 9, 5 give "2023/04/07 09:05".
            return GetDateTimeExpression(bytes[0], bytes[1], bytes[2], bytes[3], bytes[4]);
        }

        /// <summary>
        /// 事象履歴から、DTCを取得する際に使用する変換メソッド
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <returns>変換結果。</returns>
        private static IEnumerable<UnitDataItem> GetDtcFromFailureHistoryData(byte slotNo)
        {
            // The date and the DTC are read as two separate failure-history fields; a failed date
            // read is tolerated and only drops the timestamp.
            byte[] dateBytes = EtubeDataLinksMemoryData.GetFailureHistoryDataBytes(slotNo, 0, 5);
            if ((dateBytes == null) || (dateBytes.Length < 5))
            {
                dateBytes = null;
            }

            // Three DTC bytes: the first two form the reset count, the third is the DTC value.
            byte[] dtcBytes = EtubeDataLinksMemoryData.GetFailureHistoryDataBytes(slotNo, 1, 3);
            if ((dtcBytes == null) || (dtcBytes.Length < 3))
            {
                // Without DTC bytes the method returns null, not an empty sequence, so callers
                // must check for null.
                return null;
            }

            if (dateBytes != null)
            {
                // BitConverter uses host byte order; on a little-endian host dtcBytes[0] is the
                // low byte, so 0x02 followed by 0x01 gives a reset count of 258.
                return CollectDtc(
                                  dateBytes[0], dateBytes[1], dateBytes[2], dateBytes[3], dateBytes[4],
                                  BitConverter.ToUInt16(new byte[] { dtcBytes[0], dtcBytes[1] }, 0), dtcBytes[2]);
            }

            // When the date is unreadable, the overload without date fields still emits all three
            // items, with a null DateTime value.
            return CollectDtc(BitConverter.ToUInt16(new byte[] { dtcBytes[0], dtcBytes[1] }, 0), dtcBytes[2]);
        }

        /// <summary>
        /// 事象履歴から、DTCを取得する際に使用する変換メソッド
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="logNumber">ログ番号</param>
        /// <returns>変換結果。</returns>
        private static IEnumerable<UnitDataItem> GetDtcFromMemoryData(byte slotNo, byte logNumber)
        {
            // A memory-data record must hold at least seven bytes; anything shorter returns null.
            byte[] bytes = EtubeDataLinksMemoryData.GetMemoryDataBytes(slotNo, logNumber);
            if ((bytes == null) || (bytes.Length < 7))
            {
                return null;
            }

            // Byte 0 packs the year offset in its high nibble and the month in its low nibble, so
            // years only reach 2000 to 2015; for example 0x34 gives year 3 and month 4. Bytes 1 to
            // 3 are day, hour and minute. The reset count swaps bytes 5 and 4 before conversion,
            // so on a little-endian host byte 4 is the high byte: bytes[4]=0x01 and bytes[5]=0x02
            // give 258. This is the opposite order to the failure-history reader.
            return CollectDtc(
                              (byte)((bytes[0] & 0xF0) >> 4), (byte)(bytes[0] & 0x0F),
                              bytes[1], bytes[2], bytes[3],
                              BitConverter.ToUInt16(new byte[] { bytes[5], bytes[4] }, 0), bytes[6]);
        }

        /// <summary>
        /// Emits exactly three items, all in the DTC category and told apart by Name: the formatted
        /// date and time, the reset count as a ushort, and the DTC value wrapped in a one-byte
        /// array.
        /// </summary>
        private static IEnumerable<UnitDataItem> CollectDtc(byte year, byte month, byte day, byte hour, byte minute, ushort resetCount, byte value)
        {
            return new List<UnitDataItem>
            {
                new UnitDataItem
                {
                    Category = UnitDataItemNames.FailureHistory.DTC,
                    Name = UnitDataItemNames.FailureHistory.Dtc.DateTime,
                    Value = GetDateTimeExpression(year, month, day, hour, minute)
                },
                new UnitDataItem
                {
                    Category = UnitDataItemNames.FailureHistory.DTC,
                    Name = UnitDataItemNames.FailureHistory.Dtc.ResetCount,
                    Value = resetCount
                },
                new UnitDataItem
                {
                    Category = UnitDataItemNames.FailureHistory.DTC,
                    Name = UnitDataItemNames.FailureHistory.Dtc.Value,
                    Value = new byte[] { value }
                }
            };
        }

        /// <summary>
        /// Same three items as the dated overload, with DateTime set to null, so the item set keeps
        /// the same shape whether or not a date could be read.
        /// </summary>
        private static IEnumerable<UnitDataItem> CollectDtc(ushort resetCount, byte value)
        {
            return new List<UnitDataItem>
            {
                new UnitDataItem
                {
                    Category = UnitDataItemNames.FailureHistory.DTC,
                    Name = UnitDataItemNames.FailureHistory.Dtc.DateTime,
                    Value = null
                },
                new UnitDataItem
                {
                    Category = UnitDataItemNames.FailureHistory.DTC,
                    Name = UnitDataItemNames.FailureHistory.Dtc.ResetCount,
                    Value = resetCount
                },
                new UnitDataItem
                {
                    Category = UnitDataItemNames.FailureHistory.DTC,
                    Name = UnitDataItemNames.FailureHistory.Dtc.Value,
                    Value = new byte[] { value }
                }
            };
        }

        /// <summary>
        /// Formats without checking ranges: the year is 2000 plus the byte (up to 2255), and
        /// out-of-range fields such as month 13 are printed as they are. Every field but the year
        /// is zero-padded to two digits.
        /// </summary>
        private static string GetDateTimeExpression(byte year, byte month, byte day, byte hour, byte minute)
        {
            return string.Format("{0}/{1:00}/{2:00} {3:00}:{4:00}", 2000 + year, month, day, hour, minute);
        }

        /// <summary>
        /// 指定されたユニットに適合する定義アイテムの一覧を取得します。
        /// </summary>
        /// <param name="unit">定義アイテムの一覧を取得するユニットです。</param>
        /// <param name="acquisitionEvent">データ取得条件となるイベントです。</param>
        /// <param name="duUnit">
        /// SCユニット接続先DUユニットです。
        /// </param>
        /// <returns>指定されたユニットの定義アイテムの一覧です。</returns>
        private static IEnumerable<UnitDataDefinitionItem> GetUnitDataDefinitionItems(Unit unit, UnitDataAcquisitionEvent acquisitionEvent, Unit duUnit)
        {
            // Indexed without a key check: this relies on Get having called NotSupported first.
            // With a unit type that has no entry, the indexer throws KeyNotFoundException.
            IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> acquisitions = definitions[unit.GetType()];
            // Acquisition毎の一覧から、取得条件acquisitionEventに適合する一覧を取り出して返却します。
            foreach (UnitDataAcquisitionEvent acquisition in acquisitions.Keys)
            {
                // A key matches when it contains every bit of the requested event, so
                // ConnectionCompleted matches the key that ORs it with four other events. Only the
                // first matching key in enumeration order is used. A zero event value matches any
                // key, since x & 0 is 0.
                if ((acquisition & acquisitionEvent) == acquisitionEvent)
                {
                    // SW-R600 units take a separate path that filters by a mode word read from the
                    // unit and skips the version checks below.
                    if (unit.UnitSpec.ModelNo == "SW-R600")
                    {
                        return GetSwR600DataDefinitionItems(unit, acquisitions[acquisition]);
                    }

                    List<UnitDataDefinitionItem> itemList = new List<UnitDataDefinitionItem>();
                    // The stored list is walked in order, so the result keeps the table's
                    // definition order.
                    foreach (UnitDataDefinitionItem itemDefinition in acquisitions[acquisition])
                    {
                        // An item with a UnitEnableVersion needs the unit's firmware to be at
                        // least that version; a null requirement admits any version.
                        if ((itemDefinition.UnitEnableVersion != null) && (unit.Version.CompareTo(itemDefinition.UnitEnableVersion) < 0))
                        {
                            continue;
                        }
                        
                        // DU version checks apply only when a DU unit is passed in; with duUnit
                        // null, every item that passed the unit check is kept.
                        if (duUnit != null)
                        {
                            FirmwareVersion version = null;
                            bool contained = false;
                            // A version listed for the DU's model number takes priority;
                            // duUnitOtherEnableVersion is the fallback for models not listed.
                            if (itemDefinition.duUnitEnableVersion != null)
                            {
                                contained = itemDefinition.duUnitEnableVersion.TryGetValue(duUnit.UnitSpec.ModelNo, out version);
                            }
                            if (!contained && (itemDefinition.duUnitOtherEnableVersion != null))
                            {
                                version = itemDefinition.duUnitOtherEnableVersion;
                                contained = true;
                            }
                            // If there is neither a model-specific nor a fallback version,
                            // contained stays false and the item is kept whatever the DU's
                            // firmware.
                            if (contained && (duUnit.Version.CompareTo(version) < 0))
                            {
                                continue;
                            }
                        }
                        itemList.Add(itemDefinition);
                    }
                    return itemList;
                }
            }

            // No key covers the requested event, for example FirmwareUpdated with the tables built
            // below, so the unit has no type-specific items for it.
            return Enumerable.Empty<UnitDataDefinitionItem>();
        }

        /// <summary>
        /// Chooses SW-R600 items by UnitDataType: items with a null type are always kept, and of
        /// the rest only "2" or only "1" survives, depending on a mode word read from the unit. Any
        /// other type value is dropped.
        /// </summary>
        private static IEnumerable<UnitDataDefinitionItem> GetSwR600DataDefinitionItems(Unit unit, IEnumerable<UnitDataDefinitionItem> unitAllItems)
        {
            List<UnitDataDefinitionItem> dataItems = new List<UnitDataDefinitionItem>();

            bool isUnebox = true;
            ushort ftuk_bind_cone_mode = 0;

            // 一回目の取得に失敗した場合は、別のロケーションから再度取得する。
            Commons.EtubeTuple<UnitCommandReply, byte[], byte[]> result = EtubeDataLinksMemoryData.GetMemoryDataLocation(unit.SlotNo, 3);
            // On success, the mode word is the first two bytes of the reply's third element, in
            // host byte order.
            if (result.Item1.Result == CommunicationResult.Success)
            {
                ftuk_bind_cone_mode = BitConverter.ToUInt16(result.Item3, 0);
            }
            else
            {
                // Location 4 is tried only when the read from location 3 fails.
                result = EtubeDataLinksMemoryData.GetMemoryDataLocation(unit.SlotNo, 4);
                if (result.Item1.Result == CommunicationResult.Success)
                {
                    ftuk_bind_cone_mode = BitConverter.ToUInt16(result.Item3, 0);
                }
            }

            // Only the value 2 switches to type "1" items. Any other value, including the 0 left
            // when both reads fail, keeps type "2" items.
            if (ftuk_bind_cone_mode == 2)
            {
                isUnebox = false;
            }

            foreach (UnitDataDefinitionItem definition in unitAllItems)
            {
                // Items without a UnitDataType belong to both modes and are always included.
                if (definition.UnitDataType == null)
                {
                    dataItems.Add(definition);
                }
                else
                {
                    if (isUnebox)
                    {
                        if (definition.UnitDataType == "2")
                        {
                            dataItems.Add(definition);
                        }
                    }
                    else
                    {
                        if (definition.UnitDataType == "1")
                        {
                            dataItems.Add(definition);
                        }
                    }
                }
            }

            return dataItems;
        }

        /// <summary>
        /// Builds two event groups for BtE6000Unit and BtE6010Unit. Connection-type events get
        /// connection setting, use history and failure history items; customize, preset-applied and
        /// warranty events get connection settings only.
        /// </summary>
        [UnitDataDefinition(Units = new Type[] { typeof(BtE6000Unit), typeof(BtE6010Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateBtE6000UnitDataDefinition()
        {
            var definitions = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            var unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(BtE6000UnitDataDefinitionConnectionSetting);
            unitSettingItemList.AddRange(BtE6000UnitDataDefinitionUseHistory);
            unitSettingItemList.AddRange(BtE6000UnitDataDefinitionFailureHistory);
            definitions[UnitDataAcquisitionEvent.ConnectionCompleted
                       | UnitDataAcquisitionEvent.SingleConnectionCompleted
                       | UnitDataAcquisitionEvent.PresetApplying
                       | UnitDataAcquisitionEvent.PresetOemApplying
                       | UnitDataAcquisitionEvent.NoCompatibility] = unitSettingItemList;
            // A fresh list is needed here; reusing the first list would also change the entry
            // already stored under the first key.
            unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(BtE6000UnitDataDefinitionConnectionSetting);
            definitions[UnitDataAcquisitionEvent.CustomizeCompleted
                       | UnitDataAcquisitionEvent.PresetApplied
                       | UnitDataAcquisitionEvent.PresetOemApplied
                       | UnitDataAcquisitionEvent.WarrantyUpdating
                       | UnitDataAcquisitionEvent.WarrantyCompleted] = unitSettingItemList;

            return definitions;
        }

        /// <summary>
        /// Same layout as the BtE6000 table, except that use history comes from the BtE6001 list;
        /// connection setting and failure history items are shared with BtE6000.
        /// </summary>
        [UnitDataDefinition(Units = new Type[] { typeof(BtE6001Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateBtE6001UnitDataDefinition()
        {
            var definitions = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            var unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(BtE6000UnitDataDefinitionConnectionSetting);
            unitSettingItemList.AddRange(BtE6001UnitDataDefinitionUseHistory);
            unitSettingItemList.AddRange(BtE6000UnitDataDefinitionFailureHistory);
            definitions[UnitDataAcquisitionEvent.ConnectionCompleted
                       | UnitDataAcquisitionEvent.SingleConnectionCompleted
                       | UnitDataAcquisitionEvent.PresetApplying
                       | UnitDataAcquisitionEvent.PresetOemApplying
                       | UnitDataAcquisitionEvent.NoCompatibility] = unitSettingItemList;
            unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(BtE6000UnitDataDefinitionConnectionSetting);
            definitions[UnitDataAcquisitionEvent.CustomizeCompleted
                       | UnitDataAcquisitionEvent.PresetApplied
                       | UnitDataAcquisitionEvent.PresetOemApplied
                       | UnitDataAcquisitionEvent.WarrantyUpdating
                       | UnitDataAcquisitionEvent.WarrantyCompleted] = unitSettingItemList;

            return definitions;
        }

        /// <summary>
        /// For BtE8010Unit and BtE8020Unit. Unlike the BtE6000 and BtE6001 tables, connection-type
        /// events carry no failure history items, only connection setting and the BtE6001 use
        /// history.
        /// </summary>
        [UnitDataDefinition(Units = new Type[] { typeof(BtE8010Unit), typeof(BtE8020Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateBtE8010UnitDataDefinition()
        {
            var definitions = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            var unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(BtE6000UnitDataDefinitionConnectionSetting);
            unitSettingItemList.AddRange(BtE6001UnitDataDefinitionUseHistory);
            definitions[UnitDataAcquisitionEvent.ConnectionCompleted
                       | UnitDataAcquisitionEvent.SingleConnectionCompleted
                       | UnitDataAcquisitionEvent.PresetApplying
                       | UnitDataAcquisitionEvent.PresetOemApplying
                       | UnitDataAcquisitionEvent.NoCompatibility] = unitSettingItemList;
            unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(BtE6000UnitDataDefinitionConnectionSetting);
            definitions[UnitDataAcquisitionEvent.CustomizeCompleted
                       | UnitDataAcquisitionEvent.PresetApplied
                       | UnitDataAcquisitionEvent.PresetOemApplied
                       | UnitDataAcquisitionEvent.WarrantyUpdating
                       | UnitDataAcquisitionEvent.WarrantyCompleted] = unitSettingItemList;

            return definitions;
        }

        /// <summary>
        /// DU table for four unit types. Connection-type events read both setting lists plus use
        /// and failure history, while the later events read only the two setting lists.
        /// </summary>
        [UnitDataDefinition(Units = new Type[] { typeof(DuE6000Unit), typeof(DuE6001Unit), typeof(DuE6010Unit), typeof(DuE6050Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateDuE6000UnitDataDefinition()
        {
            var definitions = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            var unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(DuE6000UnitDataDefinitionSetting1);
            unitSettingItemList.AddRange(DuE6000UnitDataDefinitionSetting2);
            unitSettingItemList.AddRange(DuE6000UnitDataDefinitionUseHistory);
            unitSettingItemList.AddRange(DuE6000UnitDataDefinitionFailureHistory);
            definitions[UnitDataAcquisitionEvent.ConnectionCompleted
                       | UnitDataAcquisitionEvent.SingleConnectionCompleted
                       | UnitDataAcquisitionEvent.PresetApplying
                       | UnitDataAcquisitionEvent.PresetOemApplying
                       | UnitDataAcquisitionEvent.NoCompatibility] = unitSettingItemList;
            unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(DuE6000UnitDataDefinitionSetting1);
            unitSettingItemList.AddRange(DuE6000UnitDataDefinitionSetting2);
            definitions[UnitDataAcquisitionEvent.CustomizeCompleted
                       | UnitDataAcquisitionEvent.PresetApplied
                       | UnitDataAcquisitionEvent.PresetOemApplied
                       | UnitDataAcquisitionEvent.WarrantyUpdating
                       | UnitDataAcquisitionEvent.WarrantyCompleted] = unitSettingItemList;

            return definitions;
        }

        /// <summary>
        /// Same two-group layout as the DuE6000 table, using the DuE8000 setting, use history and
        /// failure history lists.
        /// </summary>
        [UnitDataDefinition(Units = new Type[] { typeof(DuE8000Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateDuE8000UnitDataDefinition()
        {
            var definitions = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            var unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(DuE8000UnitDataDefinitionSetting1);
            unitSettingItemList.AddRange(DuE8000UnitDataDefinitionSetting2);
            unitSettingItemList.AddRange(DuE8000UnitDataDefinitionUseHistory);
            unitSettingItemList.AddRange(DuE8000UnitDataDefinitionFailureHistory);
            definitions[UnitDataAcquisitionEvent.ConnectionCompleted
                       | UnitDataAcquisitionEvent.SingleConnectionCompleted
                       | UnitDataAcquisitionEvent.PresetApplying
                       | UnitDataAcquisitionEvent.PresetOemApplying
                       | UnitDataAcquisitionEvent.NoCompatibility] = unitSettingItemList;
            unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(DuE8000UnitDataDefinitionSetting1);
            unitSettingItemList.AddRange(DuE8000UnitDataDefinitionSetting2);
            definitions[UnitDataAcquisitionEvent.CustomizeCompleted
                       | UnitDataAcquisitionEvent.PresetApplied
                       | UnitDataAcquisitionEvent.PresetOemApplied
                       | UnitDataAcquisitionEvent.WarrantyUpdating
                       | UnitDataAcquisitionEvent.WarrantyCompleted] = unitSettingItemList;

            return definitions;
        }

        /// <summary>
        /// Uses its own DuE6002 setting and use history lists but takes failure history from the
        /// DuE8000 list.
        /// </summary>
        [UnitDataDefinition(Units = new Type[] { typeof(DuE6002Unit), typeof(DuE6012Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateDuE6002UnitDataDefinition()
        {
            var definitions = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            var unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(DuE6002UnitDataDefinitionSetting1);
            unitSettingItemList.AddRange(DuE6002UnitDataDefinitionSetting2);
            unitSettingItemList.AddRange(DuE6002UnitDataDefinitionUseHistory);
            unitSettingItemList.AddRange(DuE8000UnitDataDefinitionFailureHistory);
            definitions[UnitDataAcquisitionEvent.ConnectionCompleted
                       | UnitDataAcquisitionEvent.SingleConnectionCompleted
                       | UnitDataAcquisitionEvent.PresetApplying
                       | UnitDataAcquisitionEvent.PresetOemApplying
                       | UnitDataAcquisitionEvent.NoCompatibility] = unitSettingItemList;
            unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(DuE6002UnitDataDefinitionSetting1);
            unitSettingItemList.AddRange(DuE6002UnitDataDefinitionSetting2);
            definitions[UnitDataAcquisitionEvent.CustomizeCompleted
                       | UnitDataAcquisitionEvent.PresetApplied
                       | UnitDataAcquisitionEvent.PresetOemApplied
                       | UnitDataAcquisitionEvent.WarrantyUpdating
                       | UnitDataAcquisitionEvent.WarrantyCompleted] = unitSettingItemList;

            return definitions;
        }

        /// <summary>
        /// Uses its own DuE8080 setting lists, with use history and failure history both taken from
        /// the DuE8000 lists.
        /// </summary>
        [UnitDataDefinition(Units = new Type[] { typeof(DuE8080Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateDuE8080UnitDataDefinition()
        {
            var definitions = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            var unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(DuE8080UnitDataDefinitionSetting1);
            unitSettingItemList.AddRange(DuE8080UnitDataDefinitionSetting2);
            unitSettingItemList.AddRange(DuE8000UnitDataDefinitionUseHistory);
            unitSettingItemList.AddRange(DuE8000UnitDataDefinitionFailureHistory);
            definitions[UnitDataAcquisitionEvent.ConnectionCompleted
                       | UnitDataAcquisitionEvent.SingleConnectionCompleted
                       | UnitDataAcquisitionEvent.PresetApplying
                       | UnitDataAcquisitionEvent.PresetOemApplying
                       | UnitDataAcquisitionEvent.NoCompatibility] = unitSettingItemList;
            unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(DuE8080UnitDataDefinitionSetting1);
            unitSettingItemList.AddRange(DuE8080UnitDataDefinitionSetting2);
            definitions[UnitDataAcquisitionEvent.CustomizeCompleted
                       | UnitDataAcquisitionEvent.PresetApplied
                       | UnitDataAcquisitionEvent.PresetOemApplied
                       | UnitDataAcquisitionEvent.WarrantyUpdating
                       | UnitDataAcquisitionEvent.WarrantyCompleted] = unitSettingItemList;

            return definitions;
        }

        /// <summary>
        /// Unlike the DU tables, there is no Setting1 list. Connection-type events read Setting2,
        /// use history and failure history; the later events read Setting2 alone.
        /// </summary>
        [UnitDataDefinition(Units = new Type[] { typeof(MuS705Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateMuS705UnitDataDefinition()
        {
            var definitions = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            var unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(MuS705UnitDataDefinitionSetting2);
            unitSettingItemList.AddRange(MuS705UnitDataDefinitionUseHistory);
            unitSettingItemList.AddRange(MuS705UnitDataDefinitionFailureHistory);
            definitions[UnitDataAcquisitionEvent.ConnectionCompleted
                       | UnitDataAcquisitionEvent.SingleConnectionCompleted
                       | UnitDataAcquisitionEvent.PresetApplying
                       | UnitDataAcquisitionEvent.PresetOemApplying
                       | UnitDataAcquisitionEvent.NoCompatibility] = unitSettingItemList;
            unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(MuS705UnitDataDefinitionSetting2);
            definitions[UnitDataAcquisitionEvent.CustomizeCompleted
                       | UnitDataAcquisitionEvent.PresetApplied
                       | UnitDataAcquisitionEvent.PresetOemApplied
                       | UnitDataAcquisitionEvent.WarrantyUpdating
                       | UnitDataAcquisitionEvent.WarrantyCompleted] = unitSettingItemList;

            return definitions;
        }

        /// <summary>
        /// SC table built like the MuS705 one, from ScE6000 lists; NotSupported still gates SC
        /// units by firmware version before this table is consulted.
        /// </summary>
        [UnitDataDefinition(Units = new Type[] { typeof(ScE6000Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateScE6000UnitDataDefinition()
        {
            var definitions = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            var unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(ScE6000UnitDataDefinitionSetting2);
            unitSettingItemList.AddRange(ScE6000UnitDataDefinitionUseHistory);
            unitSettingItemList.AddRange(ScE6000UnitDataDefinitionFailureHistory);
            definitions[UnitDataAcquisitionEvent.ConnectionCompleted
                       | UnitDataAcquisitionEvent.SingleConnectionCompleted
                       | UnitDataAcquisitionEvent.PresetApplying
                       | UnitDataAcquisitionEvent.PresetOemApplying
                       | UnitDataAcquisitionEvent.NoCompatibility] = unitSettingItemList;
            unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(ScE6000UnitDataDefinitionSetting2);
            definitions[UnitDataAcquisitionEvent.CustomizeCompleted
                       | UnitDataAcquisitionEvent.PresetApplied
                       | UnitDataAcquisitionEvent.PresetOemApplied
                       | UnitDataAcquisitionEvent.WarrantyUpdating
                       | UnitDataAcquisitionEvent.WarrantyCompleted] = unitSettingItemList;

            return definitions;
        }

        /// <summary>
        /// Same shape as the ScE6000 table, using the ScE6010 lists. No table here has a key
        /// containing FirmwareUpdated, so that event yields no type-specific items.
        /// </summary>
        [UnitDataDefinition(Units = new Type[] { typeof(ScE6010Unit) })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateScE6010UnitDataDefinition()
        {
            var definitions = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

            var unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(ScE6010UnitDataDefinitionSetting2);
            unitSettingItemList.AddRange(ScE6010UnitDataDefinitionUseHistory);
            unitSettingItemList.AddRange(ScE6010UnitDataDefinitionFailureHistory);
            definitions[UnitDataAcquisitionEvent.ConnectionCompleted
                       | UnitDataAcquisitionEvent.SingleConnectionCompleted
                       | UnitDataAcquisitionEvent.PresetApplying
                       | UnitDataAcquisitionEvent.PresetOemApplying
                       | UnitDataAcquisitionEvent.NoCompatibility] = unitSettingItemList;
            unitSettingItemList = new List<UnitDataDefinitionItem>();
            unitSettingItemList.AddRange(ScE6010UnitDataDefinitionSetting2);
            definitions[UnitDataAcquisitionEvent.CustomizeCompleted
                       | UnitDataAcquisitionEvent.PresetApplied
                       | UnitDataAcquisitionEvent.PresetOemApplied
                       | UnitDataAcquisitionEvent.WarrantyUpdating
                       | UnitDataAcquisitionEvent.WarrantyCompleted] = unitSettingItemList;

            return definitions;
        }
        #endregion
    }
}
