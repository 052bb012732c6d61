/*
 * Builds unit log definition items for a front derailleur unit. Each item is a Key plus a
 * GetUnitLogData delegate that takes a slot number, asks MUUnitDataLink for one setting and
 * returns it, or null when the read is unsupported or not D1Ok. Creating an item queries nothing;
 * each delegate call makes a fresh query. Sixteen items read synchro data through GetSynchro,
 * choosing table, ring and FD with constants and returning either the RD or the Target output. The
 * other three read the FC teeth pattern, adjust level and shift interval.
 */
namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// FDユニットのUnitLog出力用のヘルパークラスです。
    /// </summary>
    public static class FDUnitLogHelper
    {
        /// <summary>
        /// Synchro FCを指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchroFc()
        {
            // This item is keyed SynchroFc and leaves GetToShowValueInReport and UnitKey unset, so
            // only the raw value is supplied.
            return new UnitLogDefinitionItem
                   {
                       Key = "SynchroFc",
                       GetUnitLogData = slotNo =>
                                        {
                                            int value;
                                            // GetFcTeethPtn reports support through its bool
                                            // result and the pattern through value. value is used
                                            // only when the result is true.
                                            var isSupport = MUUnitDataLink.GetFcTeethPtn(slotNo, out value);
                                            if (!isSupport)
                                            {
                                                // An unsupported unit yields null rather than the
                                                // out value, so the log holds no pattern for a unit
                                                // that did not report support.
                                                return null;
                                            }

                                            // The int is returned as read with no mapping. For
                                            // example, a pattern of 2 is logged as 2.
                                            return value;
                                        }
                   };
        } // CreateItemSynchroFc ()

        /// <summary>
        /// アジャストレベルを指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemAdjustLevel()
        {
            // UnitKey is set to null explicitly here and in the shift interval item. The other
            // items in this helper leave it unset.
            return new UnitLogDefinitionItem
                   {
                       Key = "AdjustLevel",
                       UnitKey = null,
                       GetUnitLogData = slotNo =>
                                        {
                                            // GetAdjustLevel returns a result with an Item1 or
                                            // null. A null result is the only failure case
                                            // checked.
                                            var level = MUUnitDataLink.GetAdjustLevel(slotNo);
                                            if (level == null)
                                            {
                                                return null;
                                            }
                                            else
                                            {
                                                // Only the first element of the result is logged;
                                                // any further elements are dropped.
                                                return level.Item1;
                                            } // else
                                        }
                   };
        }

        /// <summary>
        /// 変速インターバルを指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemShiftInterval()
        {
            // The key is SynchroShiftInterval, not the ShiftInterval of the method name, so stored
            // logs and reports see that longer key.
            return new UnitLogDefinitionItem
                   {
                       Key = "SynchroShiftInterval",
                       UnitKey = null,
                       GetUnitLogData = slotNo =>
                                        {
                                            byte value;
                                            // The interval arrives as a single byte together with
                                            // a support flag. The byte matters only when the flag
                                            // is true.
                                            var isSupport = MUUnitDataLink.GetShiftInterval(slotNo, out value);
                                            if (!isSupport)
                                            {
                                                return null;
                                            }

                                            // The byte, anywhere from 0 to 255, is returned
                                            // unchanged.
                                            return value;
                                        }
                   };
        } // CreateItemShiftInterval ()

        /// <summary>
        /// Synchro1 FD1 Up RD値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro1Fd1UpRd()
        {
            // Each synchro item below differs only in its three constants and in which out value
            // it returns. Keys follow the pattern Synchro, table number, Fd and number, Up or
            // Down, then Rd or Target.
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro1Fd1UpRd",
                       GetUnitLogData = slotNo =>
                                        {
                                            // Synchro1 items pass SynchroNo 0, Up items pass Rring
                                            // 0, and this item passes FD 1. The arguments after
                                            // slotNo are therefore (0, 0, 1) in the order
                                            // SynchroNo, Rring, FD.
                                            const byte Fd1 = 1;
                                            const byte SynchroNo = 0;
                                            const byte Rring = 0;
                                            byte rd;
                                            byte target;
                                            // One GetSynchro call fills both rd and target, but
                                            // this item keeps only rd. Its Target twin repeats the
                                            // identical query to get the other value.
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd1,
                                                    out rd,
                                                    out target);
                                            // Any result other than D1Ok is treated as no data,
                                            // and neither out value is used.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // rd is returned as the byte read, with no conversion.
                                            return rd;
                                        }
                   };
        } // CreateItemSynchro1Fd1UpRd ()

        /// <summary>
        /// Synchro1 FD1 Up Target値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro1Fd1UpTarget()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro1Fd1UpTarget",
                       GetUnitLogData = slotNo =>
                                        {
                                            // Same query as Synchro1Fd1UpRd, (SynchroNo 0, Rring
                                            // 0, FD 1). The two items must be changed together if
                                            // either set of constants changes.
                                            const byte Fd1 = 1;
                                            const byte SynchroNo = 0;
                                            const byte Rring = 0;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd1,
                                                    out rd,
                                                    out target);
                                            // A failed read logs null here even if the RD item for
                                            // the same position succeeded on its own call.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns target from this reply. Logging both RD and
                                            // Target for one position therefore costs two
                                            // GetSynchro calls.
                                            return target;
                                        }
                   };
        } // CreateItemSynchro1Fd1UpTarget ()

        /// <summary>
        /// Synchro1 FD2 Down RD値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro1Fd2DownRd()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro1Fd2DownRd",
                       GetUnitLogData = slotNo =>
                                        {
                                            // Down items pass Rring 1 where Up items pass 0, so
                                            // this query is (SynchroNo 0, Rring 1, FD 2).
                                            const byte Fd2 = 2;
                                            const byte SynchroNo = 0;
                                            const byte Rring = 1;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd2,
                                                    out rd,
                                                    out target);
                                            // Any non-D1Ok result logs null instead of rd.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns rd for FD 2 on the Rring 1 side of Synchro1.
                                            return rd;
                                        }
                   };
        } // CreateItemSynchro1Fd2DownRd ()

        /// <summary>
        /// Synchro1 FD2 Down Target値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro1Fd2DownTarget()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro1Fd2DownTarget",
                       GetUnitLogData = slotNo =>
                                        {
                                            // Matches Synchro1Fd2DownRd exactly: (SynchroNo 0,
                                            // Rring 1, FD 2).
                                            const byte Fd2 = 2;
                                            const byte SynchroNo = 0;
                                            const byte Rring = 1;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd2,
                                                    out rd,
                                                    out target);
                                            // Only D1Ok counts as success; every other result logs
                                            // null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns the target byte of that reply and discards
                                            // rd.
                                            return target;
                                        }
                   };
        } // CreateItemSynchro1Fd2DownTarget ()

        /// <summary>
        /// Synchro1 FD2 Up RD値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro1Fd2UpRd()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro1Fd2UpRd",
                       GetUnitLogData = slotNo =>
                                        {
                                            // In each table, FD 2 is the only FD read on both the
                                            // Up and Down sides. This is the Up side: (SynchroNo
                                            // 0, Rring 0, FD 2).
                                            const byte Fd2 = 2;
                                            const byte SynchroNo = 0;
                                            const byte Rring = 0;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd2,
                                                    out rd,
                                                    out target);
                                            // A non-D1Ok result logs null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns rd. Synchro1Fd2DownRd differs from this item
                                            // only in passing Rring 1.
                                            return rd;
                                        }
                   };
        } // CreateItemSynchro1Fd2UpRd ()

        /// <summary>
        /// Synchro1 FD2 Up Target値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro1Fd2UpTarget()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro1Fd2UpTarget",
                       GetUnitLogData = slotNo =>
                                        {
                                            // Same query as Synchro1Fd2UpRd: (SynchroNo 0, Rring
                                            // 0, FD 2).
                                            const byte Fd2 = 2;
                                            const byte SynchroNo = 0;
                                            const byte Rring = 0;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd2,
                                                    out rd,
                                                    out target);
                                            // Failure gives null, independently of the RD item's
                                            // own call.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Only target is kept from the reply.
                                            return target;
                                        }
                   };
        } // CreateItemSynchro1Fd2UpTarget ()

        /// <summary>
        /// Synchro1 FD3 Down RD値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro1Fd3DownRd()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro1Fd3DownRd",
                       GetUnitLogData = slotNo =>
                                        {
                                            // FD 3 is read only on the Down side, so this query is
                                            // (SynchroNo 0, Rring 1, FD 3).
                                            const byte Fd3 = 3;
                                            const byte SynchroNo = 0;
                                            const byte Rring = 1;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd3,
                                                    out rd,
                                                    out target);
                                            // Any result other than D1Ok logs null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns rd for the last Synchro1 position in this
                                            // helper.
                                            return rd;
                                        }
                   };
        } // CreateItemSynchro1Fd3DownRd ()

        /// <summary>
        /// Synchro1 FD3 Down Target値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro1Fd3DownTarget()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro1Fd3DownTarget",
                       GetUnitLogData = slotNo =>
                                        {
                                            // Last Synchro1 item, with the same query as
                                            // Synchro1Fd3DownRd: (SynchroNo 0, Rring 1, FD 3).
                                            const byte Fd3 = 3;
                                            const byte SynchroNo = 0;
                                            const byte Rring = 1;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd3,
                                                    out rd,
                                                    out target);
                                            // A non-D1Ok result logs null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns target and discards rd.
                                            return target;
                                        }
                   };
        } // CreateItemSynchro1Fd3DownTarget ()

        /// <summary>
        /// Synchro2 FD1 Up RD値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro2Fd1UpRd()
        {
            // The eight Synchro2 items repeat the eight Synchro1 items with SynchroNo 16 in place
            // of 0. Their FD and Rring constants follow the same pattern.
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro2Fd1UpRd",
                       GetUnitLogData = slotNo =>
                                        {
                                            const byte Fd1 = 1;
                                            // For this item the query is (SynchroNo 16, Rring 0,
                                            // FD 1), against (0, 0, 1) for Synchro1Fd1UpRd.
                                            const byte SynchroNo = 16;
                                            const byte Rring = 0;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd1,
                                                    out rd,
                                                    out target);
                                            // Only D1Ok counts as success; every other result logs
                                            // null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns rd for FD 1, Up side, of Synchro2.
                                            return rd;
                                        }
                   };
        } // CreateItemSynchro2Fd1UpRd ()

        /// <summary>
        /// Synchro2 FD1 Up Target値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro2Fd1UpTarget()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro2Fd1UpTarget",
                       GetUnitLogData = slotNo =>
                                        {
                                            const byte Fd1 = 1;
                                            // Same query as Synchro2Fd1UpRd: (SynchroNo 16, Rring
                                            // 0, FD 1).
                                            const byte SynchroNo = 16;
                                            const byte Rring = 0;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd1,
                                                    out rd,
                                                    out target);
                                            // A non-D1Ok result logs null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns target from the reply and discards rd.
                                            return target;
                                        }
                   };
        } // CreateItemSynchro2Fd1UpTarget ()

        /// <summary>
        /// Synchro2 FD2 Down RD値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro2Fd2DownRd()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro2Fd2DownRd",
                       GetUnitLogData = slotNo =>
                                        {
                                            const byte Fd2 = 2;
                                            // Down side, so Rring is 1: (SynchroNo 16, Rring 1, FD
                                            // 2).
                                            const byte SynchroNo = 16;
                                            const byte Rring = 1;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd2,
                                                    out rd,
                                                    out target);
                                            // A non-D1Ok result logs null instead of rd.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns rd. The Synchro1 twin differs only in
                                            // passing SynchroNo 0.
                                            return rd;
                                        }
                   };
        } // CreateItemSynchro2Fd2DownRd ()

        /// <summary>
        /// Synchro2 FD2 Down Target値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro2Fd2DownTarget()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro2Fd2DownTarget",
                       GetUnitLogData = slotNo =>
                                        {
                                            const byte Fd2 = 2;
                                            // Same query as Synchro2Fd2DownRd: (SynchroNo 16,
                                            // Rring 1, FD 2).
                                            const byte SynchroNo = 16;
                                            const byte Rring = 1;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd2,
                                                    out rd,
                                                    out target);
                                            // Only D1Ok counts as success.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns target for FD 2, Down side, of Synchro2.
                                            return target;
                                        }
                   };
        } // CreateItemSynchro2Fd2DownTarget ()

        /// <summary>
        /// Synchro2 FD2 Up RD値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro2Fd2UpRd()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro2Fd2UpRd",
                       GetUnitLogData = slotNo =>
                                        {
                                            const byte Fd2 = 2;
                                            // Up side of FD 2 in Synchro2: (SynchroNo 16, Rring 0,
                                            // FD 2).
                                            const byte SynchroNo = 16;
                                            const byte Rring = 0;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd2,
                                                    out rd,
                                                    out target);
                                            // A non-D1Ok result logs null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns rd. The Down item for FD 2 differs only in
                                            // passing Rring 1.
                                            return rd;
                                        }
                   };
        } // CreateItemSynchro2Fd2UpRd ()

        /// <summary>
        /// Synchro2 FD2 Up Target値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro2Fd2UpTarget()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro2Fd2UpTarget",
                       GetUnitLogData = slotNo =>
                                        {
                                            const byte Fd2 = 2;
                                            // Same query as Synchro2Fd2UpRd: (SynchroNo 16, Rring
                                            // 0, FD 2).
                                            const byte SynchroNo = 16;
                                            const byte Rring = 0;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd2,
                                                    out rd,
                                                    out target);
                                            // Failure gives null, independently of the RD item's
                                            // call.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns target and discards rd.
                                            return target;
                                        }
                   };
        } // CreateItemSynchro2Fd2UpTarget ()

        /// <summary>
        /// Synchro2 FD3 Down RD値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro2Fd3DownRd()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro2Fd3DownRd",
                       GetUnitLogData = slotNo =>
                                        {
                                            const byte Fd3 = 3;
                                            // FD 3 is read only on the Down side: (SynchroNo 16,
                                            // Rring 1, FD 3).
                                            const byte SynchroNo = 16;
                                            const byte Rring = 1;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd3,
                                                    out rd,
                                                    out target);
                                            // Any non-D1Ok result logs null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns rd for the last Synchro2 RD position.
                                            return rd;
                                        }
                   };
        } // CreateItemSynchro2Fd3DownRd ()

        /// <summary>
        /// Synchro2 FD3 Down Target値を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSynchro2Fd3DownTarget()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = "Synchro2Fd3DownTarget",
                       GetUnitLogData = slotNo =>
                                        {
                                            const byte Fd3 = 3;
                                            // Last item in this helper, with the same query as
                                            // Synchro2Fd3DownRd: (SynchroNo 16, Rring 1, FD 3).
                                            const byte SynchroNo = 16;
                                            const byte Rring = 1;
                                            byte rd;
                                            byte target;
                                            var retval = MUUnitDataLink.GetSynchro(
                                                    slotNo,
                                                    SynchroNo,
                                                    Rring,
                                                    Fd3,
                                                    out rd,
                                                    out target);
                                            // A non-D1Ok result logs null.
                                            if (retval != Torvofen.SMPCE1COM.CommunicationResult.D1Ok)
                                            {
                                                return null;
                                            } // if

                                            // Returns target; rd from the reply is discarded.
                                            return target;
                                        }
                   };
        } // CreateItemSynchro2Fd3DownTarget ()
    } // FDUnitLogHelper
} // Torvofen.EtubeDataLinks
