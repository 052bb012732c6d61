/*
 * Builds unit log definition items for a rear derailleur unit. Each item pairs a Key with a
 * GetUnitLogData delegate that reads one value for a slot through MUUnitDataLink. The delegate
 * returns null when the read is unsupported or its result is not D1Ok. The three items that set
 * GetToShowValueInReport map a stored value to TextTableManager text for the report language; the
 * shift speed items use this for real text, while the CS item returns null for every value. The
 * synchro gear position items query GetSubstitutionMovementCnt with two constants and return
 * either its ok or its substitute output.
 */
namespace Torvofen.EtubeDataLinks
{
    using Torvofen.EtubeCommons;

    /// <summary>
    /// RDユニットのUnitLog出力用のヘルパークラスです。
    /// </summary>
    public static class RDUnitLogHelper
    {
        /// <summary>
        /// シフト速度SWを指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemShiftSpeedSw()
        {
            // Stores the raw switch pattern from GetLumpShiftSWOnOff and turns it into on, off or
            // unknown text only when a report is shown.
            return new UnitLogDefinitionItem
                   {
                       Key = "ShiftSpeedSw",
                       GetToShowValueInReport = (value, langName, modelNo) =>
                                                {
                                                    // Mapping: 0 gives OFFStr, 3 and 12 both give ONStr,
                                                    // and any other value, such as 1 or 255, falls
                                                    // through to Unknown. modelNo is not used.
                                                    switch (value)
                                                    {
                                                        case 0:
                                                            return TextTableManager.GetCommonTextUnitLog(
                                                                    "OFFStr",
                                                                    langName);
                                                        // Case 3 has no body of its own, so it shares the
                                                        // ONStr branch with case 12.
                                                        case 3:
                                                        case 12:
                                                            return TextTableManager.GetCommonTextUnitLog(
                                                                    "ONStr",
                                                                    langName);
                                                    } // switch
                                
                                                    // Reached for every value the switch did not match.
                                                    return TextTableManager.GetCommonTextUnitLog(
                                                            "Unknown",
                                                            langName);
                                                },
                       GetUnitLogData = slotNo =>
                                        {
                                            byte ptn;
                                            // The byte is logged exactly as read. Translation to
                                            // text happens only in the report delegate above.
                                            var result = MUUnitDataLink.GetLumpShiftSWOnOff(slotNo, out ptn);
                                            if (result != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                // Any result other than D1Ok logs null instead of
                                                // ptn.
                                                return null;
                                            } // if
                                
                                            return ptn;
                                        }
                   };
        } // CreateItemShiftSpeedSw ()

        /// <summary>
        /// シフト速度を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemShiftSpeed()
        {
            // Stores the lump shift pattern byte. Its report delegate maps 0 and the five speed
            // levels to text.
            return new UnitLogDefinitionItem
                   {
                       Key = "ShiftSpeed",
                       GetToShowValueInReport = (value, langName, modelNo) =>
                                                {
                                                    string retval;
                                                    // Values 1 to 5 run from very slow to very fast. For
                                                    // example, a stored 4 shows as the LumpShiftTimeFast
                                                    // text, 0 as OFFStr, and 6 or above as Unknown.
                                                    switch (value)
                                                    {
                                                        case 0: // 「なし」
                                                            retval = TextTableManager.GetCommonTextUnitLog(
                                                                    "OFFStr",
                                                                    langName);
                                                            break;

                                                        case 1: // 「とても遅い」
                                                            retval = TextTableManager.GetCommonTextUnitLog(
                                                                    "LumpShiftTimeVerySlow",
                                                                    langName);
                                                            break;

                                                        case 2: // 「遅い」
                                                            retval = TextTableManager.GetCommonTextUnitLog(
                                                                    "LumpShiftTimeSlow",
                                                                    langName);
                                                            break;

                                                        case 3: // 「普通」
                                                            retval = TextTableManager.GetCommonTextUnitLog(
                                                                    "LumpShiftTimeNormal",
                                                                    langName);
                                                            break;

                                                        case 4: // 「速い」
                                                            retval = TextTableManager.GetCommonTextUnitLog(
                                                                    "LumpShiftTimeFast",
                                                                    langName);
                                                            break;

                                                        case 5: // 「とても速い」
                                                            retval = TextTableManager.GetCommonTextUnitLog(
                                                                    "LumpShiftTimeVeryFast",
                                                                    langName);
                                                            break;

                                                        // The default branch covers every value outside 0 to
                                                        // 5, so retval is always assigned before the return.
                                                        default: // 「不明」
                                                            retval = TextTableManager.GetCommonTextUnitLog(
                                                                    "Unknown",
                                                                    langName);
                                                            break;
                                                    } // switch
                                
                                                    return retval;
                                                },
                       GetUnitLogData = slotNo =>
                                        {
                                            byte value;
                                            // The pattern byte is logged with no range check.
                                            // Values outside 0 to 5 are handled only by the report
                                            // text.
                                            var result = MUUnitDataLink.GetLumpShiftPattern(slotNo, out value);
                                            if (result != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                // A non-D1Ok result logs null.
                                                return null;
                                            } // if
                                
                                            return value;
                                        }
                   };
        }

        /// <summary>
        /// Synchro CSを指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchroCs()
        {
            // The report delegate below returns null for every value and language, so this item
            // supplies no display text of its own.
            return new UnitLogDefinitionItem
                   {
                       Key = "SynchroCs",
                
                       // Define function to convert the value of 'Reality' file to display it in unit log report:
                       GetToShowValueInReport = (value, langName, modelNo) =>
                                                {
                                                    return null;
                                                },
                
                        // Define function to retrieve the actual data:
                       GetUnitLogData = slotNo =>
                                        {
                                            int value;
                                            // GetCsTeethPtn signals support through its bool
                                            // result; value is used only when the result is true.
                                            var isSupport = MUUnitDataLink.GetCsTeethPtn(slotNo, out value);
                                            if (!isSupport)
                                            {
                                                // Unsupported units log null rather than the out
                                                // value.
                                                return null;
                                            }

                                            return value;
                                        }
                   };
        } // CreateItemSynchroCs ()

        /// <summary>
        /// アジャストレベルを指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemAdjustLevel()
        {
            // Same shape as the adjust level item in FDUnitLogHelper: key AdjustLevel, UnitKey
            // null, and only Item1 of the GetAdjustLevel result is kept.
            return new UnitLogDefinitionItem
                   {
                       Key = "AdjustLevel",
                       UnitKey = null,
                       GetUnitLogData = slotNo =>
                                        {
                                            var level = MUUnitDataLink.GetAdjustLevel(slotNo);
                                            // A null result is the only failure case checked.
                                            // Otherwise Item1 is returned and any other elements
                                            // are dropped.
                                            if (level == null)
                                            {
                                                return null;
                                            }
                                            else
                                            {
                                                return level.Item1;
                                            } // else
                                        }
                   };
        }

        /// <summary>
        /// Synchroギア位置 FD1 OKRD値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchroGearPosFd1Okrd()
        {
            // Four synchro gear position items follow. They differ in FdHosei (1 or 2) and in
            // whether they return ok or substitute; FdNo is 2 in all four.
            return new UnitLogDefinitionItem
                   {
                       Key = "SynchroGearPosFd1Okrd",
                       UnitKey = null,
                       GetUnitLogData = slotNo =>
                                        {
                                            const byte FdHosei = 1; // FD1
                                            const byte FdNo = 2;    // FD3
                                            byte ok;
                                            byte substitute;
                                            // One call fills both ok and substitute. This item
                                            // keeps ok, and its Sub twin repeats the call with the
                                            // same constants to keep substitute.
                                            var retval = MUUnitDataLink.GetSubstitutionMovementCnt(slotNo, FdHosei, FdNo, out ok, out substitute);
                                            // Only D1Ok counts as success; any other result logs
                                            // null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns ok as the byte read.
                                            return ok;
                                        }
                   };
        } // CreateItemSynchroGearPosFd1Okrd ()

        /// <summary>
        /// Synchroギア位置 FD1 仮想値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchroGearPosFd1Substitute()
        {
            // The key is SynchroGearPosFd1Sub, shorter than the Substitute in the method name;
            // stored logs use this key.
            return new UnitLogDefinitionItem
                   {
                       Key = "SynchroGearPosFd1Sub",
                       UnitKey = null,
                       GetUnitLogData = slotNo =>
                                        {
                                            // Same constants as SynchroGearPosFd1Okrd (FdHosei 1,
                                            // FdNo 2), so both items make the same query.
                                            const byte FdHosei = 1; // FD1
                                            const byte FdNo = 2;    // FD3
                                            byte ok;
                                            byte substitute;
                                            var retval = MUUnitDataLink.GetSubstitutionMovementCnt(slotNo, FdHosei, FdNo, out ok, out substitute);
                                            // A non-D1Ok result logs null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns the substitute output rather than ok.
                                            return substitute;
                                        }
                   };
        } // CreateItemSynchroGearPosFd1Substitute ()

        /// <summary>
        /// Synchroギア位置 FD2 OKRD値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchroGearPosFd2Okrd()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "SynchroGearPosFd2Okrd",
                       UnitKey = null,
                       GetUnitLogData = slotNo =>
                                        {
                                            // FdHosei is 2 here, against 1 in the FD1 items; FdNo
                                            // stays 2.
                                            const byte FdHosei = 2; // FD2
                                            const byte FdNo = 2;    // FD3
                                            byte ok;
                                            byte substitute;
                                            var retval = MUUnitDataLink.GetSubstitutionMovementCnt(slotNo, FdHosei, FdNo, out ok, out substitute);
                                            // Only D1Ok counts as success.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns ok for the FdHosei 2 query.
                                            return ok;
                                        }
                   };
        } // CreateItemSynchroGearPosFd2Okrd ()

        /// <summary>
        /// Synchroギア位置 FD2 仮想値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchroGearPosFd2Substitute()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "SynchroGearPosFd2Sub",
                       UnitKey = null,
                       GetUnitLogData = slotNo =>
                                        {
                                            const byte FdHosei = 2; // FD2
                                            const byte FdNo = 2;    // FD3
                                            byte ok;
                                            byte substitute;
                                            // Same query as SynchroGearPosFd2Okrd: (FdHosei 2,
                                            // FdNo 2).
                                            var retval = MUUnitDataLink.GetSubstitutionMovementCnt(slotNo, FdHosei, FdNo, out ok, out substitute);
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                // A non-D1Ok result logs null.
                                                return null;
                                            } // if

                                            // Returns substitute; ok from this reply is discarded.
                                            return substitute;
                                        }
                   };
        } // CreateItemSynchroGearPosFd2Substitute ()
    } // RDUnitLogHelper
} // Torvofen.EtubeDataLinks
