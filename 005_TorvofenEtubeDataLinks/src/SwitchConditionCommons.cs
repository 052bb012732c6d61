/*
 * Holds one static table of switch conditions, each a code, an English display name and a value
 * type, and offers several filtered views of it. Each GetConditionList overload filters the same
 * table, by code, by display name, by value type, or against a priority list. It returns only the
 * code and name pairs. GetValueType goes the other way, from a display name to its value type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// SWユニットの判定条件を表示するテキスト群
    /// </summary>
    public static class SwitchConditionCommons
    {
        /// <summary>
        /// 判定条件が記述されたText一覧(全対象機種)
        /// </summary>
        private static IList<EtubeTuple<byte, string, SwitchConditionValueType>> AllSwitchConditionMap = initAllSwitchConditionMap();
        /// <summary>
        /// Codes 4 and 5 each appear twice, once for cycle computer and once for display, so a code
        /// alone does not identify one entry. The list order is kept by every query below.
        /// </summary>
        private static IList<EtubeTuple<byte, string, SwitchConditionValueType>> initAllSwitchConditionMap()
        {
            return new List<EtubeTuple<byte, string, SwitchConditionValueType>>{
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(0, "Front Shift Up", SwitchConditionValueType.GEAR_SHIFT),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(1, "Front Shift Down", SwitchConditionValueType.GEAR_SHIFT),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(2, "Rear Shift Up", SwitchConditionValueType.GEAR_SHIFT),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(3, "Rear Shift Down", SwitchConditionValueType.GEAR_SHIFT),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(4, "Cycle Computer(Left)", SwitchConditionValueType.CYCLE_COMPUTER),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(5, "Cycle Computer(Right)", SwitchConditionValueType.CYCLE_COMPUTER),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(4, "Display/Light", SwitchConditionValueType.DISPLAY),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(5, "Display", SwitchConditionValueType.DISPLAY),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(6, "Assist Up", SwitchConditionValueType.ASSIST),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(7, "Assist Down", SwitchConditionValueType.ASSIST),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(8, "Firmer", SwitchConditionValueType.SUS_CHANGE),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(9, "Softer", SwitchConditionValueType.SUS_CHANGE),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(10, "D-FLY Ch1", SwitchConditionValueType.D_FLY),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(11, "D-FLY Ch2", SwitchConditionValueType.D_FLY),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(12, "D-FLY Ch3", SwitchConditionValueType.D_FLY),
                EtubeTuple.Create<byte, string, SwitchConditionValueType>(13, "D-FLY Ch4", SwitchConditionValueType.D_FLY),
            };
        }

        /// <summary>
        /// 一覧を返す
        /// </summary>
        public static IEnumerable<EtubeTuple<byte, string>> GetConditionList()
        {
            // The value type is dropped, so all sixteen entries come back as code and name pairs,
            // including both pairs that share code 4 and both that share code 5.
            return AllSwitchConditionMap.Select(mp => EtubeTuple.Create(mp.Item1, mp.Item2));
        }

        /// <summary>
        /// 指定したValueで絞り込んだ一覧を返す
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static IEnumerable<EtubeTuple<byte, string>> GetConditionList(params byte[] values)
        {
            // Filtering by code returns every entry with that code; for example, 4 yields "Cycle
            // Computer(Left)" and "Display/Light".
            return AllSwitchConditionMap
                    .Where(cv => cv.Item1.In(values))
                    .Select(mp => EtubeTuple.Create(mp.Item1, mp.Item2));
        }

        /// <summary>
        /// 表示名で絞り込んだ一覧を返す
        /// </summary>
        /// <param name="displayNames"></param>
        /// <returns></returns>
        public static IEnumerable<EtubeTuple<byte, string>> GetConditionList(params string[] displayNames)
        {
            // Each input has its mnemonic removed and is then translated through the common text
            // table, falling back to the stripped text when there is no translation. This is a
            // deferred query, so it is evaluated again for each table entry tested below.
            var removeMnemonic = displayNames
                .Select(str => TextTableManager.GetCommonText(EtubeCommon.RemoveMnemonic(str)) != null ?
                    TextTableManager.GetCommonText(EtubeCommon.RemoveMnemonic(str)) : EtubeCommon.RemoveMnemonic(str));

            // Table names are translated the same way before comparing, so an input in either
            // English or translated form matches its entry.
            return AllSwitchConditionMap
                .Where(tuple => removeMnemonic.Contains(TextTableManager.GetCommonText(tuple.Item2) ?? tuple.Item2))
                .Select(tuple => (EtubeTuple.Create(tuple.Item1, tuple.Item2)));
        }

        /// <summary>
        /// 判定値の種類で絞り込んだ一覧を返す
        /// </summary>
        /// <param name="kind"></param>
        /// <returns></returns>
        public static IEnumerable<EtubeTuple<byte, string>> GetConditionList(params SwitchConditionValueType[] kind)
        {
            // Filtering by value type, for example D_FLY, returns codes 10 to 13.
            return AllSwitchConditionMap
                .Where(cv => cv.Item3.In(kind))
                .Select(mp => EtubeTuple.Create(mp.Item1, mp.Item2));
        }

        /// <summary>
        /// 安全装置機能を持った一覧に同一判定条件群の登録を持たせないように調整した一覧を返す
        /// 後勝ち
        /// </summary>
        /// <param name="havePriorityCondition"></param>
        /// <returns></returns>
        public static IEnumerable<EtubeTuple<byte, string>> GetConditionList(IEnumerable<EtubeTuple<byte, string>> havePriorityCondition)
        {
            // An entry is removed when the priority list has the same code under a different name.
            // The comment marks this as last-write-wins: with (4, "Display/Light") given, (4,
            // "Cycle Computer(Left)") is dropped and (4, "Display/Light") stays. Except then
            // removes those entries from the full list using EtubeTuple's equality.
            var samedDisableList = SwitchConditionCommons.GetConditionList().Where(t => havePriorityCondition.Any(cond => cond.Item1 == t.Item1 && cond.Item2 != t.Item2));
            return SwitchConditionCommons.GetConditionList().Except(samedDisableList);
        }

        /// <summary>
        /// プルダウンのテキストからValue Typeを取得する。
        /// </summary>
        /// <param name="displayName"></param>
        /// <returns></returns>
        public static SwitchConditionValueType GetValueType(string displayName)
        {
            // The name must equal a table name exactly, untranslated and with no mnemonic removal.
            // When a name appears more than once, the first entry wins.
            return AllSwitchConditionMap.FirstOrDefault(tuple => tuple.Item2 == displayName).Item3;
        }
    }
}
