/*
 * Static helpers that evaluate units and unit specs. They answer whether a switch model needs a
 * junction when connected alone, and which units clash with a bike type's genre. They find which
 * specs can supply a master's essential key functions and build per-master-function statuses from
 * the key and prohibit flags of a master and its slaves. They also validate switch and SUS
 * assignments, turn failures into localized warning text, and strip a switch-type suffix from
 * model numbers. The flag logic ORs together what units offer and ANDs to test that a required set
 * is fully present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニットに関する補助メソッドを定義するクラス
    /// </summary>
    public static class UnitUtil
    {
        /// <summary>
        /// Filled from each listed switch unit's Spec.ModelNo; reading those properties runs their
        /// classes' static constructors, so the specs exist when the list is built.
        /// </summary>
        private readonly static ICollection<string> needJunctionModelNoes;

        static UnitUtil()
        {
            needJunctionModelNoes = new List<string>
			{
				SwR600Unit.Spec.ModelNo,
				SwR671LUnit.Spec.ModelNo,
				SwR671RUnit.Spec.ModelNo,
				Sw9071LUnit.Spec.ModelNo,
				Sw9071RUnit.Spec.ModelNo,
				SwS705Unit.Spec.ModelNo,
				St6871LUnit.Spec.ModelNo,
				St6871RUnit.Spec.ModelNo,
				SwE6000LUnit.Spec.ModelNo,
				SwE6000RUnit.Spec.ModelNo,
				SwE6000Unit.Spec.ModelNo,
				SwR9150LUnit.Spec.ModelNo,
				SwR9150RUnit.Spec.ModelNo,
				SwE6010LUnit.Spec.ModelNo,
                SwE6010LSUnit.Spec.ModelNo,
                SwE6010RUnit.Spec.ModelNo,
			};
        }

        public static bool IsNeedJunctionAtSingleConnection(string modelNo)
        {
            // Uses the default string comparer, so the match is exact and case-sensitive; any
            // model number not in the fixed list gives false.
            return needJunctionModelNoes.Contains(modelNo);
        }

        /// <summary>
        /// 非互換となるユニットを見つける
        /// </summary>
        /// <param name="targetBikeType"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        public static IEnumerable<Unit> PickupCompatibilityErrorUnits(
            BikeType targetBikeType,
            IEnumerable<Unit> units)
        {
            var productGenre = targetBikeType.GetSupportedGenre();
            // Units of category BT or Other are left out of the genre check, both here and in the
            // loop below.
            var genres = from u in units
                         where !(u.UnitSpec.Category.In(UnitCategory.BT, UnitCategory.Other))
                         select u.Genre;
            // ANDs each remaining unit's genre into the bike type's genre, so commonGenre keeps
            // only the bits all of them share; with no units to fold in, it equals the bike type's
            // genre.
            var commonGenre = genres.Aggregate(productGenre, (acc, g) => acc & g);

            // Units are singled out only when nothing is shared. Example: bike genre bit X with
            // unit genres X|Y and Y gives X&(X|Y)&Y = None, and the loop reports just the Y unit,
            // because HasFlag needs every bit of productGenre.
            if (commonGenre == Genre.None)
            {
                List<Unit> errUnits = new List<Unit>();
                foreach (var u in units.Where(u => !(u.UnitSpec.Category.In(UnitCategory.BT, UnitCategory.Other))))
                {
                    if (!u.Genre.HasFlag(productGenre))
                    {
                        errUnits.Add(u);
                    }
                }
                return errUnits;
            }
            else
            {
                // Some genre bit is common to all units, so none is reported.
                return Enumerable.Empty<Unit>();
            }
        }
        /// <summary>
        /// 対象ジャンルが必須特殊機能に対して必要な機能を提供しているか
        /// </summary>
        /// <param name="genre"></param>
        /// <param name="masterSpec"></param>
        /// <returns></returns>
        public static IEnumerable<UnitSpec> GetEssentialUnits(
            Genre genre,
            UnitSpec masterSpec)
        {
            // Item1 of each supported-unit tuple is the UnitSpec used below.
            var units = GenreExtension.GetSupportedUnits(genre).Select(t => t.Item1);
            var reqKeyFunc = masterSpec.DefinedMasterEssentialFunc.GetRequiredKeyFunc();
            if (reqKeyFunc == KeyFunc.None)
            {
                // A master with no essential key function gets null rather than an empty sequence,
                // so callers have to tell the two apart.
                return null;
            }
            // A spec matches when it defines every required key-function bit; other masters are
            // excluded, but the given master itself may match. The query is lazy and is re-run on
            // each enumeration.
            var matchedUnits = from u in units
                               where ((u.DefinedKeyFunc & reqKeyFunc) == reqKeyFunc)
                               where (u == masterSpec || !u.IsMaster)
                               select u;
            return matchedUnits;
        }


        /// <summary>
        /// 必須特殊機能が利用出来るか
        /// </summary>
        /// <param name="masterSpec"></param>
        /// <param name="slaves"></param>
        /// <returns></returns>
        public static bool IsEssentialFuncEnabled(
            UnitSpec masterSpec,
            IEnumerable<Unit> slaves)
        {
            var masterEssentialFunc
                = masterSpec.DefinedMasterEssentialFunc.GetRequiredKeyFunc();
            // Key functions offered by the master spec and all slaves together; with no slaves
            // only the master's defined functions count.
            var functions
                = masterSpec.DefinedKeyFunc
                    | slaves.Aggregate(KeyFunc.None, (func, unit) => func | unit.KeyFunc);
            var essentialFunc = masterEssentialFunc & functions;
            // True when every required bit is present, and a required set of None always passes.
            // Example: required K1|K2 against offered K1|K3 gives K1, which differs from K1|K2, so
            // the result is false.
            return (essentialFunc == masterEssentialFunc);
        }

        /// <summary>
        /// マスター機能の状態を生成する
        /// </summary>
        /// <param name="master"></param>
        /// <param name="slaves"></param>
        /// <returns></returns>
        public static IEnumerable<MasterFuncStatus> CreateMasterFuncStatuses(
            BikeType bikeType,
            Unit master,
            IEnumerable<Unit> slaves)
        {
            var list = new List<MasterFuncStatus>();

            // Master functions the bike type supports, tested per flag below.
            MasterFunc bikeTypeSpec = bikeType.GetSupportedFunc();

            // The master contributes the flags defined on its spec, while each slave contributes
            // its instance KeyFunc or ProhibitFunc.
            var declaredKeyFunc
                = master.UnitSpec.DefinedKeyFunc
                    | slaves.Aggregate(
                        KeyFunc.None,
                        (func, slave) => func | slave.KeyFunc);
            var declaredProhibitFunc
                = master.UnitSpec.DefinedProhibitFunc
                    | slaves.Aggregate(
                        KeyFunc.None,
                        (func, slave) => func | slave.ProhibitFunc);

            // One status per single flag of the master's function set; each status is added to the
            // list before its fields are set, and since the list holds the same object, later
            // assignments still show.
            foreach (var mf in master.MasterFunc.GetSingleFlags())
            {
                var status = new MasterFuncStatus(mf);
                list.Add(status);
                //メーカーとして対象機能
                status.SupportedByCurrentBikeType = ((bikeTypeSpec & mf) != 0);
                //必須キー機能
                var requiredKeyFunc = mf.GetRequiredKeyFunc();
                //あったらいいなキー機能
                var assumedKeyFunc = mf.GetAssumedKeyFunc();
                //あったらいいなキー機能が存在するか
                status.AssumedKeyFuncExist
                    = (assumedKeyFunc & declaredKeyFunc) == assumedKeyFunc;
                //必須キー機能が存在するか
                status.AllRequiredKeyFuncExist
                    = (requiredKeyFunc & declaredKeyFunc) == requiredKeyFunc;
                //悪影響を与える機能が存在するか
                status.ProhibitFuncExist
                    = ((requiredKeyFunc & declaredProhibitFunc) != KeyFunc.None);

                // By now AllRequiredKeyFuncExist is a subset test and ProhibitFuncExist an overlap
                // test: required K1|K2 with declared K1 makes the first false, and any required
                // bit that is also in the prohibit set makes the second true.
                UpdateNeedNotice(status, bikeType, master, slaves);
            }
            return list;
        }

        private static void UpdateNeedNotice(MasterFuncStatus mfStatus, BikeType bikeType, Unit master, IEnumerable<Unit> slaves)
        {
            // NeedNotice is set only for the Synchro status on a road bike: it is true when all
            // required key functions exist yet a prohibiting one does too; in every other case it
            // keeps the value MasterFuncStatus gave it.
            if (bikeType == BikeType.Road
                && mfStatus.TargetFunc == MasterFunc.Synchro)
            {
                mfStatus.NeedNotice = mfStatus.AllRequiredKeyFuncExist && mfStatus.ProhibitFuncExist;
            }
        }

        /// <summary>
        /// スイッチの割当条件の整合性判定
        /// </summary>
        /// <param name="setConditions"></param>
        /// <param name="showWarningMessage">警告メッセージを表示するかを指定</param>
        /// <param name="showMessage">表示するメッセージ</param>
        /// <returns>true=正常</returns>
        public static bool ValidateSwitchSetConditions(
            IEnumerable<EtubeTuple<UnitSpec, IEnumerable<byte>>> setConditions,
            bool showWarningMessage,
            out string showMessage)
        {
            // Stays empty unless a failure occurs and a warning is requested.
            showMessage = string.Empty;
            var errList = new List<EtubeTuple<string, string>>();
            foreach (var t in setConditions)
            {
                // A name comes back only for a spec that forbids duplicate assignments and has a
                // repeated condition byte; each such spec adds one (model number, condition name)
                // pair.
                string conditionName = GetDisallowedDuplicatedConditionName(t.Item1, t.Item2);
                if (conditionName != null)
                {
                    errList.Add(EtubeTuple.Create(t.Item1.ModelNo, conditionName));
                }
            }

            if (0 < errList.Count)
            {
                if (showWarningMessage)
                {
                    string message = null;
                    if (errList.Count == 1)
                    {
                        // With one error, Msg1 and Msg3 are joined by a newline and formatted
                        // together, so placeholders in either one take the model number and the
                        // localized condition name.
                        message = string.Format(
                            GetDuplicationCheckText("Msg1") + Environment.NewLine + GetDuplicationCheckText("Msg3"),
                            errList[0].Item1,
                            TextTableManager.GetCommonText(errList[0].Item2));
                    }
                    else if (1 < errList.Count)
                    {
                        // With several errors, Msg1 formats the first, Msg2 each further one and
                        // Msg3 closes the message, each ending in a line break.
                        var builder = new StringBuilder();
                        builder.AppendLine(string.Format(
                            GetDuplicationCheckText("Msg1"),
                            errList[0].Item1,
                            TextTableManager.GetCommonText(errList[0].Item2)));
                        for (int i = 1; i < errList.Count; i++)
                        {
                            builder.AppendLine(string.Format(
                                GetDuplicationCheckText("Msg2"),
                                errList[i].Item1,
                                TextTableManager.GetCommonText(errList[i].Item2)));
                        }
                        builder.AppendLine(GetDuplicationCheckText("Msg3"));
                        message = builder.ToString();
                    }
                    showMessage = message;
                }
                // Any error fails validation, whether or not a message was built.
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// SUSの割当条件の整合性判定
        /// </summary>
        /// <param name="positionSettings"></param>
        /// <returns></returns>
        public static bool ValidateSusSwitchSetConditions(
            IEnumerable<SwitchPositionSetting> positionSettings,
            bool showWarningMessage,
            out string showMessage)
        {
            showMessage = string.Empty;
            var checkResult = CheckSusSwitchSetConditions(positionSettings);
            if (!checkResult && showWarningMessage)
            {
                // Both fixed lines are shown together, whichever pairing rule failed.
                showMessage = TextTableManager.GetCommonText(",,, the same mark (CTD) cannot be assigned") + Environment.NewLine;
                showMessage += TextTableManager.GetCommonText(",,, different marks (CTD) cannot be assigned");
            }
            return checkResult;
        }


        /// <summary>
        /// SUSの割当条件の整合性判定
        /// </summary>
        /// <param name="positionSettings">正常値：同一の(F条件, R条件)の組にはすべて同一のCTD条件が割り当てられている
        ///                               異常値：同一の(F条件, R条件)の組に2種類以上のCTD条件が割り当てられる</param>
        /// <returns>true=同一の(F条件, R条件)の組にはすべて同一のCTD条件が割り当てられている</returns>
        private static bool CheckSusSwitchSetConditions(
            IEnumerable<SwitchPositionSetting> positionSettings)
        {
            // Two maps enforce a one-to-one pairing: each (F,R) key maps to one CTD value, and
            // each CTD value maps back to one (F,R) key.
            var dictCond = new Dictionary<ushort, byte>();
            var dictCTD = new Dictionary<byte, ushort>();
            foreach (var ps in positionSettings)
            {
                // Packs the front condition into the high byte and the rear into the low byte:
                // front 2 and rear 5 give 0x0205.
                ushort cond = (ushort)(ps.FrontCondition << 8 | ps.RearCondition);

                // (F条件, R条件)の組から割当CTD条件への割当チェック
                if (!dictCond.ContainsKey(cond))
                {
                    dictCond.Add(cond, ps.CtdCondition);
                }
                else
                {
                    // (F条件, R条件)の組に登録済みのCTD条件と現在チェック中のCTD条件が合致しない
                    if (dictCond[cond] != ps.CtdCondition)
                    {
                        // The same (F,R) pair with a different CTD fails at once, for example
                        // (2,5)->1 followed by (2,5)->3.
                        return false;
                    }
                }

                // 逆に割当CTD条件から(F条件, R条件)の組への割当チェック
                if (!dictCTD.ContainsKey(ps.CtdCondition))
                {
                    dictCTD.Add(ps.CtdCondition, cond);
                }
                else
                {
                    // CTD条件に登録済みの(F条件, R条件)の組と現在チェック中の(F条件, R条件)の組が合致しない
                    if (dictCTD[ps.CtdCondition] != cond)
                    {
                        // A CTD value reused for another (F,R) pair fails, for example (2,5)->1
                        // followed by (3,5)->1.
                        return false;
                    }
                }
            }
            // Reached only without conflicts, so an empty input also passes.
            return true;
        }

        /// <summary>
        /// スイッチ割当に利用されたMasterSwitchにおいて、許容されない重複割当が発生しているか
        /// </summary>
        /// <param name="spec"></param>
        /// <param name="setConditions"></param>
        /// <returns></returns>
        private static string GetDisallowedDuplicatedConditionName(UnitSpec spec, IEnumerable<byte> setConditions)
        {
            var sspec = spec.Customize as SwitchCustomizeSpec;

            //許容重複ボタン
            if (!sspec.IsAllowDuplicatedButtonSettings)
            {
                // The catch treats an InvalidOperationException from FirstDuplicated as no
                // duplicate and returns null.
                int duplicatedCondition = (byte)0;
                try
                {
                    duplicatedCondition = setConditions.FirstDuplicated();
                }
                catch (InvalidOperationException)
                {
                    return null;
                }

                // Maps the duplicated byte to its display name among the spec's supported
                // conditions; First throws if that byte is not among them.
                string conditionName
                    = SwitchConditionCommons.GetConditionList(sspec.SupportConditions).First(t => (t.Item1 == duplicatedCondition)).Item2;

                return conditionName;
            }

            // Specs that allow duplicate buttons never report an error.
            return null;
        }

        private static string GetDuplicationCheckText(string key)
        {
            // All duplication messages come from one text table section, under the keys Msg1, Msg2
            // and Msg3.
            return TextTableManager.GetText("SwitchFunctionSetting_DuplicationCheck", key);
        }

        #region ModelNo

        public static string GetModelNoWithoutSwitchType(string ModelNo)
        {
            // When the name ends with a switch-type suffix, Replace removes every occurrence of
            // that suffix, so 'AB for Shift' becomes 'AB'; names with neither suffix come back
            // unchanged.
            if (ModelNo.IsMatch(" for Assist$")) return ModelNo.Replace(" for Assist", string.Empty);
            else if (ModelNo.IsMatch(" for Shift$")) return ModelNo.Replace(" for Shift", string.Empty);
            else return ModelNo;
        }
        #endregion
    }
}
