/*
 * Answers flag questions about bike types and e-tube units from fixed tables of tuples: bike type
 * to function flags, unit spec to all and essential master flags, unit spec to provided key
 * functions, and unit spec to prohibited key functions. Each getter scans one table with
 * FirstOrDefault and returns the flags of the first matching row, or None when no row matches.
 * GetMasterFunc and GetEssentialFunc read the same masterFuncs row, Item2 and Item3 respectively.
 * GetSupportedUnits works the other way round: it starts from KeyFunc flags and collects matching
 * units from keyFuncs. The tables are static arrays that the shown methods only read.
 */
using System.Collections.Generic;
using System.Linq;
using Commons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// フラグ定義クラス
    /// </summary>
    internal static class UnitKeyFuncDefinition
    {
        /// <summary>
        /// 車種フラグ定義
        /// </summary>
        private static IEnumerable<EtubeTuple<BikeType, MasterFunc>> biketypeFuncs = new[]
        {
            // 車種, 車種機能フラグ
            EtubeTuple.Create(BikeType.Road,       MasterFunc.SystemOperating | MasterFunc.Charge | MasterFunc.ExtShift | MasterFunc.ExtAdjust  |MasterFunc.Synchro  | MasterFunc.RearSupportAndSynchro),
            EtubeTuple.Create(BikeType.MTB,        MasterFunc.SystemOperating | MasterFunc.Charge | MasterFunc.ExtShift | MasterFunc.ExtAdjust  |MasterFunc.SUS | MasterFunc.Synchro | MasterFunc.FSUS3PostionMotions | MasterFunc.RSUS3PostionMotions | MasterFunc.RearSupportAndSynchro| MasterFunc.SUSUpDown),
            EtubeTuple.Create(BikeType.UrbanCity,  MasterFunc.SystemOperating | MasterFunc.Charge),
            EtubeTuple.Create(BikeType.CityTrekking,  MasterFunc.SystemOperating | MasterFunc.Assist | MasterFunc.AssistLockTempRelease | MasterFunc.AutoShift2),
            EtubeTuple.Create(BikeType.EMTB,  MasterFunc.SystemOperating | MasterFunc.SUS | MasterFunc.Assist | MasterFunc.DisplayChangeoverSwitch),
            EtubeTuple.Create(BikeType.OtherEBike,  MasterFunc.SystemOperating)
        };
        /// <summary>
        /// マスターユニット用フラグ定義
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, MasterFunc, MasterFunc>> masterFuncs = new []
        {
            // UnitSpec, すべて機能フラグ, 必須機能フラグ
            EtubeTuple.Create(SmBmr1Unit.Spec,   MasterFunc.SystemOperating | MasterFunc.ExtShift | MasterFunc.IntShift | MasterFunc.ExtAdjust |MasterFunc.SUS | MasterFunc.Synchro |MasterFunc.FSUS3PostionMotions | MasterFunc.RSUS3PostionMotions, MasterFunc.SystemOperating),
            EtubeTuple.Create(SmBmr2Unit.Spec,   MasterFunc.SystemOperating | MasterFunc.ExtShift | MasterFunc.IntShift | MasterFunc.ExtAdjust |MasterFunc.SUS | MasterFunc.Synchro |MasterFunc.FSUS3PostionMotions | MasterFunc.RSUS3PostionMotions, MasterFunc.SystemOperating),
            EtubeTuple.Create(SmBtr2Unit.Spec,  MasterFunc.SystemOperating | MasterFunc.Charge | MasterFunc.ExtShift | MasterFunc.IntShift | MasterFunc.ExtAdjust |MasterFunc.SUS | MasterFunc.Synchro |MasterFunc.FSUS3PostionMotions | MasterFunc.RSUS3PostionMotions,  MasterFunc.SystemOperating | MasterFunc.Charge),
            EtubeTuple.Create(BmDn100Unit.Spec,  MasterFunc.SystemOperating | MasterFunc.ExtShift | MasterFunc.IntShift | MasterFunc.ExtAdjust |MasterFunc.SUS | MasterFunc.Synchro |MasterFunc.FSUS3PostionMotions | MasterFunc.RSUS3PostionMotions | MasterFunc.RearSupportAndSynchro |MasterFunc.SUSUpDown, MasterFunc.SystemOperating),
            EtubeTuple.Create(BtDn110Unit.Spec, MasterFunc.SystemOperating | MasterFunc.Charge | MasterFunc.ExtShift | MasterFunc.IntShift | MasterFunc.ExtAdjust |MasterFunc.SUS | MasterFunc.Synchro |MasterFunc.FSUS3PostionMotions | MasterFunc.RSUS3PostionMotions | MasterFunc.RearSupportAndSynchro|MasterFunc.SUSUpDown,  MasterFunc.SystemOperating | MasterFunc.Charge),
            EtubeTuple.Create(DuE6000Unit.Spec,  MasterFunc.SystemOperating | MasterFunc.IntShift | MasterFunc.IntAdjust | MasterFunc.AutoShift | MasterFunc.Assist | MasterFunc.DisplayChangeoverSwitch | MasterFunc.AssistLockTempRelease | MasterFunc.AutoShift2, MasterFunc.None),
            EtubeTuple.Create(DuE6001Unit.Spec,  MasterFunc.SystemOperating | MasterFunc.IntShift | MasterFunc.IntAdjust | MasterFunc.AutoShift | MasterFunc.Assist | MasterFunc.DisplayChangeoverSwitch | MasterFunc.AssistLockTempRelease | MasterFunc.AutoShift2, MasterFunc.None),
            EtubeTuple.Create(DuE6010Unit.Spec,  MasterFunc.SystemOperating | MasterFunc.IntShift | MasterFunc.IntAdjust | MasterFunc.AutoShift | MasterFunc.Assist | MasterFunc.DisplayChangeoverSwitch | MasterFunc.AssistLockTempRelease | MasterFunc.AutoShift2, MasterFunc.None),
            EtubeTuple.Create(DuE6050Unit.Spec,  MasterFunc.SystemOperating | MasterFunc.IntShift | MasterFunc.IntAdjust | MasterFunc.AutoShift | MasterFunc.Assist | MasterFunc.DisplayChangeoverSwitch | MasterFunc.AssistLockTempRelease | MasterFunc.AutoShift2, MasterFunc.None),
            EtubeTuple.Create(DuE6002Unit.Spec,  MasterFunc.SystemOperating | MasterFunc.IntShift | MasterFunc.IntAdjust | MasterFunc.AutoShift | MasterFunc.Assist | MasterFunc.DisplayChangeoverSwitch | MasterFunc.AssistLockTempRelease | MasterFunc.AutoShift2, MasterFunc.None),
            EtubeTuple.Create(DuE6012Unit.Spec,  MasterFunc.SystemOperating | MasterFunc.IntShift | MasterFunc.IntAdjust | MasterFunc.AutoShift | MasterFunc.Assist | MasterFunc.DisplayChangeoverSwitch | MasterFunc.AssistLockTempRelease | MasterFunc.AutoShift2, MasterFunc.None),
            EtubeTuple.Create(DuE8000Unit.Spec,  MasterFunc.SystemOperating | MasterFunc.ExtShift | MasterFunc.ExtAdjust | MasterFunc.AutoShift | MasterFunc.Assist | MasterFunc.DisplayChangeoverSwitch | MasterFunc.AssistLockTempRelease | MasterFunc.AutoShift2, MasterFunc.None),
            EtubeTuple.Create(DuE8080Unit.Spec,  MasterFunc.SystemOperating | MasterFunc.ExtShift | MasterFunc.ExtAdjust | MasterFunc.AutoShift | MasterFunc.Assist | MasterFunc.DisplayChangeoverSwitch | MasterFunc.AssistLockTempRelease | MasterFunc.AutoShift2, MasterFunc.None),
            EtubeTuple.Create(EwEx010Unit.Spec,  MasterFunc.ExtShift | MasterFunc.IntShift | MasterFunc.ExtAdjust | MasterFunc.AutoShift, MasterFunc.None),
            EtubeTuple.Create(EwEx020Unit.Spec,  MasterFunc.ExtShift | MasterFunc.IntShift | MasterFunc.ExtAdjust | MasterFunc.AutoShift, MasterFunc.None),
        };

        /// <summary>
        /// ユニット組み合わせ用フラグ定義
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, KeyFunc>> keyFuncs = new[]
        {
            // UnitSpec, 機能フラグ
            EtubeTuple.Create(EwEx010Unit.Spec,              KeyFunc.BatteryLevelDisplay),
            EtubeTuple.Create(EwEx020Unit.Spec,              KeyFunc.BatteryLevelDisplay),
            EtubeTuple.Create(SmEw67AEUnit.Spec,             KeyFunc.BatteryLevelDisplay | KeyFunc.AdjustSwitch),
            EtubeTuple.Create(SmEw90AUnit.Spec,              KeyFunc.BatteryLevelDisplay | KeyFunc.ChargerSocket | KeyFunc.AdjustSwitch),
            EtubeTuple.Create(SmEw90BUnit.Spec,              KeyFunc.BatteryLevelDisplay | KeyFunc.ChargerSocket | KeyFunc.AdjustSwitch),
            EtubeTuple.Create(EwRs910Unit.Spec,              KeyFunc.BatteryLevelDisplay | KeyFunc.ChargerSocket | KeyFunc.AdjustSwitch),
            EtubeTuple.Create(ScS705Unit.Spec,               KeyFunc.BatteryLevelDisplay | KeyFunc.ChargerSocket | KeyFunc.AdjustSwitch),
            EtubeTuple.Create(ScM9050Unit.Spec,              KeyFunc.BatteryLevelDisplay | KeyFunc.ChargerSocket | KeyFunc.AdjustSwitch | KeyFunc.SUSConditionDisplay | KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(ScM9051Unit.Spec,              KeyFunc.BatteryLevelDisplay | KeyFunc.ChargerSocket | KeyFunc.AdjustSwitch | KeyFunc.SUSConditionDisplay | KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(ScMt800Unit.Spec,              KeyFunc.BatteryLevelDisplay | KeyFunc.ChargerSocket | KeyFunc.AdjustSwitch | KeyFunc.SUSConditionDisplay | KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(ScE6000Unit.Spec,              KeyFunc.BatteryLevelDisplay | KeyFunc.AdjustValueDisplay | KeyFunc.AssistModeDisplay | KeyFunc.AssistLock | KeyFunc.AutoDisplay),
            EtubeTuple.Create(ScE6010Unit.Spec,              KeyFunc.BatteryLevelDisplay | KeyFunc.AdjustSwitch| KeyFunc.AdjustValueDisplay | KeyFunc.AssistModeDisplay | KeyFunc.LampSW | KeyFunc.AutoDisplay),
            EtubeTuple.Create(ScE8000Unit.Spec,              KeyFunc.BatteryLevelDisplay | KeyFunc.AdjustSwitch| KeyFunc.AdjustValueDisplay | KeyFunc.AssistModeDisplay | KeyFunc.LampSW | KeyFunc.AutoDisplay),
            EtubeTuple.Create(Rd6770Unit.Spec,               KeyFunc.ExtShift),
            EtubeTuple.Create(Rd6770AUnit.Spec,              KeyFunc.ExtShift),
            EtubeTuple.Create(Rd6870GSUnit.Spec,             KeyFunc.ExtShift | KeyFunc.RearSupportAndSynchro),
            EtubeTuple.Create(Rd6870SSUnit.Spec,             KeyFunc.ExtShift | KeyFunc.RearSupportAndSynchro),
            EtubeTuple.Create(Rd7970AUnit.Spec,              KeyFunc.ExtShift),
            EtubeTuple.Create(Rd9070Unit.Spec,               KeyFunc.ExtShift | KeyFunc.RearSupportAndSynchro),
            EtubeTuple.Create(RdM8050GSUnit.Spec,            KeyFunc.ExtShift),
            EtubeTuple.Create(RdM9050GSUnit.Spec,            KeyFunc.ExtShift),
            EtubeTuple.Create(RdM9050SGSUnit.Spec,           KeyFunc.ExtShift),
            EtubeTuple.Create(RdR9150Unit.Spec,              KeyFunc.ExtShift | KeyFunc.RearSupportAndSynchro),
            EtubeTuple.Create(RdR8050GSUnit.Spec,            KeyFunc.ExtShift | KeyFunc.RearSupportAndSynchro),
            EtubeTuple.Create(RdR8050SSUnit.Spec,            KeyFunc.ExtShift | KeyFunc.RearSupportAndSynchro),
            EtubeTuple.Create(MuS705Unit.Spec,               KeyFunc.IntShift),
            EtubeTuple.Create(Fd6770Unit.Spec,               KeyFunc.ExtShift),
            EtubeTuple.Create(Fd6870Unit.Spec,               KeyFunc.ExtShift | KeyFunc.RearSupportAndSynchro),
            EtubeTuple.Create(Fd9070Unit.Spec,               KeyFunc.ExtShift | KeyFunc.RearSupportAndSynchro),
            EtubeTuple.Create(FdM8070Unit.Spec,              KeyFunc.ExtShift),
            EtubeTuple.Create(FdM9050Unit.Spec,              KeyFunc.ExtShift),
            EtubeTuple.Create(FdM9070Unit.Spec,              KeyFunc.ExtShift),
            EtubeTuple.Create(FdR9150Unit.Spec,              KeyFunc.ExtShift | KeyFunc.RearSupportAndSynchro),
            EtubeTuple.Create(FdR8050Unit.Spec,              KeyFunc.ExtShift | KeyFunc.RearSupportAndSynchro),
            EtubeTuple.Create(SmMu71Unit.Spec,               KeyFunc.FSUS3PostionMotions),
            EtubeTuple.Create(SmMu76Unit.Spec,               KeyFunc.RSUS3PostionMotions),
            EtubeTuple.Create(SwRl70Unit.Spec,               KeyFunc.BatteryLevelDisplay | KeyFunc.SUSConditionDisplay),
            EtubeTuple.Create(SwRl71Unit.Spec,               KeyFunc.BatteryLevelDisplay | KeyFunc.SUSConditionDisplay),
            EtubeTuple.Create(SwS705Unit.Spec,               KeyFunc.AutoModeSwitch),
            EtubeTuple.Create(SwM8050LUnit.Spec,             KeyFunc.SUSUpDownSW),
            EtubeTuple.Create(SwM9050LUnit.Spec,             KeyFunc.SUSUpDownSW),
        };

        /// <summary>
        /// 使用禁止ユニット用フラグ定義
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, KeyFunc>> prohibitFuncs = new[]
        {
            // UnitSpec, 機能フラグ
            EtubeTuple.Create(Rd6770Unit.Spec,               KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(Rd6770AUnit.Spec,              KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(Rd6870GSUnit.Spec,             KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(Rd6870SSUnit.Spec,             KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(Rd7970AUnit.Spec,              KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(Rd9070Unit.Spec,               KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(RdR9150Unit.Spec,              KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(RdR8050GSUnit.Spec,            KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(RdR8050SSUnit.Spec,            KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(MuS705Unit.Spec,               KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(Fd6770Unit.Spec,               KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(Fd6870Unit.Spec,               KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(Fd9070Unit.Spec,               KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(FdR9150Unit.Spec,              KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(FdR8050Unit.Spec,              KeyFunc.SynchroModeDisplay),
            EtubeTuple.Create(SwRl70Unit.Spec,               KeyFunc.SUSUpDownSW),
            EtubeTuple.Create(SwRl71Unit.Spec,               KeyFunc.SUSUpDownSW),
        };

        /// <summary>
        /// 車種機能フラグから関連する車種機能フラグを取得します。
        /// </summary>
        /// <param name="cType">車種</param>
        /// <returns>車種機能フラグ。車種フラグが見つからない場合、None。</returns>
        public static MasterFunc GetBiketypeFunc(BikeType cType)
        {
            // Linear search over the bike type table; the first row whose Item1 equals cType wins,
            // so if a type were ever listed twice only its earlier row would be read. For
            // BikeType.UrbanCity the row found is the third one, giving SystemOperating | Charge.
            var res = biketypeFuncs.FirstOrDefault(t => t.Item1 == cType);
            // A null from FirstOrDefault means no row matched; only a found row supplies its
            // flags.
            if (res != null) return res.Item2;
            // A bike type with no row yields MasterFunc.None, the same value a row with no flags
            // would give, so callers cannot tell the two apart from the result alone.
            return MasterFunc.None;
        }

        /// <summary>
        /// ユニットスペックから関連するマスターユニット用フラグを取得します。
        /// </summary>
        /// <param name="uSpec">ユニットスペック</param>
        /// <returns>マスターユニット用フラグ。ユニットスペックが見つからない場合、None。</returns>
        public static MasterFunc GetMasterFunc(UnitSpec uSpec)
        {
            // Matches on UnitSpec with its == operator and returns Item2, the full set of
            // functions the master unit can offer. For EwEx010Unit.Spec this is ExtShift |
            // IntShift | ExtAdjust | AutoShift. Units that only appear in keyFuncs, such as
            // Rd9070Unit.Spec, find no row here.
            var res = masterFuncs.FirstOrDefault(t => t.Item1 == uSpec);
            if (res != null) return res.Item2;
            // Non-master units fall through to MasterFunc.None rather than throwing, so this can
            // be called for any UnitSpec.
            return MasterFunc.None;
        }

        /// <summary>
        /// ユニットスペックから関連するマスターユニット用フラグを取得します。（必須機能フラグ）
        /// </summary>
        /// <param name="uSpec">ユニットスペック</param>
        /// <returns>マスターユニット必須機能フラグ。ユニットスペックが見つからない場合、None。</returns>
        public static MasterFunc GetEssentialFunc(UnitSpec uSpec)
        {
            // Same row lookup as GetMasterFunc but returns Item3, the essential subset.
            // SmBtr2Unit.Spec gives SystemOperating | Charge, while SmBmr1Unit.Spec gives only
            // SystemOperating.
            var res = masterFuncs.FirstOrDefault(t => t.Item1 == uSpec);
            if (res != null) return res.Item3;
            // Several listed units, e.g. DuE6000Unit.Spec, EwEx010Unit.Spec and the other Du and
            // EwEx rows, store None as their essential flags, so a None result here can mean
            // either "no essential functions" or "not a master unit"; GetMasterFunc is needed to
            // tell the cases apart.
            return MasterFunc.None;
        }

        /// <summary>
        /// ユニットスペックから関連ユニット組み合わせ用フラグを取得します。
        /// </summary>
        /// <param name="uSpec">ユニットスペック</param>
        /// <returns>ユニット組み合わせ用フラグ。ユニットスペックが見つからない場合、None。</returns>
        public static KeyFunc GetKeyFunc(UnitSpec uSpec)
        {
            // Looks up the key functions a unit contributes to a combination. Rd9070Unit.Spec
            // yields ExtShift | RearSupportAndSynchro; ScE6000Unit.Spec yields five display and
            // assist flags including AssistLock.
            var res = keyFuncs.FirstOrDefault(t => t.Item1 == uSpec);
            if (res != null) return res.Item2;
            // A unit absent from keyFuncs, such as a master like SmBmr1Unit.Spec, contributes
            // KeyFunc.None.
            return KeyFunc.None;
        }

        /// <summary>
        /// ユニットスペックから使用禁止ユニットの定義を取得します。
        /// </summary>
        /// <param name="uSpec">ユニットスペック</param>
        /// <returns>使用禁止ユニット用フラグ。ユニットスペックが見つからない場合、None。</returns>
        public static KeyFunc GetProhibitFunc(UnitSpec uSpec)
        {
            // Searches the prohibit table, which is separate from keyFuncs: a unit can appear in
            // both, as SwRl70Unit.Spec does, where it provides BatteryLevelDisplay |
            // SUSConditionDisplay but is listed with SUSUpDownSW here.
            var res = prohibitFuncs.FirstOrDefault(t => t.Item1 == uSpec);
            if (res != null) return res.Item2;
            // Units not listed, e.g. SmEw90AUnit.Spec, have no prohibited functions and get
            // KeyFunc.None.
            return KeyFunc.None;
        }

        /// <summary>
        /// 指定した機能を提供可能なユニットを取得します。
        /// </summary>
        /// <param name="keyFunc">機能フラグ</param>
        /// <returns>機能を提供する可能なユニットの一覧</returns>
        /// <remarks>複数フラグが指定された場合は、内部的に機能を単一フラグに分割し、和集合した結果が返却されます。</remarks>
        public static IEnumerable<UnitSpec> GetSupportedUnits(KeyFunc keyFunc)
        {
            // Splits keyFunc with GetSingleFlags, looks up the units for each single flag,
            // concatenates the lists and removes repeats, giving the union. For SUSUpDownSW |
            // FSUS3PostionMotions this gathers SwM8050LUnit and SwM9050LUnit for the first flag
            // and SmMu71Unit for the second, three units in all. For ExtShift |
            // RearSupportAndSynchro, Rd9070Unit.Spec matches both flags but Distinct keeps it
            // once. The query is deferred, so it runs again each time the result is enumerated.
            return keyFunc.GetSingleFlags().SelectMany(kf => _GetSupportedUnits(kf)).Distinct();
        }

        /// <summary>
        /// 単一フラグのみを指定して、指定した機能を提供可能なユニットを取得します。
        /// </summary>
        private static IEnumerable<UnitSpec> _GetSupportedUnits(KeyFunc keyFunc)
        {
            // Filters only keyFuncs, not masterFuncs or prohibitFuncs, keeping rows whose flag set
            // contains keyFunc as judged by Extensions.HasFlag, and projects each to its UnitSpec
            // in table order. AutoModeSwitch matches only the SwS705Unit.Spec row.
            return (keyFuncs.Where(t => Extensions.HasFlag(t.Item2, keyFunc)).Select(t => t.Item1));
        }
    }
}
