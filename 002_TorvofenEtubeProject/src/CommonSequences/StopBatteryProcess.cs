/*
 * Stops battery output and then checks that the same units come back. It first sends either a
 * FET-off to the master's slot or a discharge stop to the given slot, and returns false at once if
 * that command fails. It then makes up to three rounds of reset, run-mode check and unit re-read,
 * comparing each round against a snapshot taken before the resets. Error commands are ignored
 * during the loop, and the original setting is restored in finally. With keepUnitList, the
 * snapshot units receive their new slot numbers and the manager's list is restored to the
 * snapshot.
 */
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torvofen.EtubeProject.CommonSequences
{

    public static class StopBatteryProcess
    {
        /// <summary>
        /// バッテリー停止処理と、接続ユニット更新処理
        /// </summary>
        /// <returns>成功：true 失敗：false</returns>
        /// <remarks>クランクを止めるのが主目的</remarks>
        public static bool StopBatteryAndUpdateConnectedUnitList(bool isFetOff, bool keepUnitList)
        {
            // Uses slot 0. The slot only matters when isFetOff is false.
            return StopBatteryAndUpdateConnectedUnitListImple(isFetOff, keepUnitList, 0);
        }

        /// <summary>
        /// バッテリー停止処理と、接続ユニット更新処理
        /// </summary>
        /// <returns>成功：true 失敗：false</returns>
        /// <remarks>クランクを止めるのが主目的</remarks>
        public static bool StopBatteryAndUpdateConnectedUnitList(bool isFetOff, bool keepUnitList, byte slotNo)
        {
            return StopBatteryAndUpdateConnectedUnitListImple(isFetOff, keepUnitList, slotNo);
        }

        private static bool StopBatteryAndUpdateConnectedUnitListImple(bool isFetOff, bool keepUnitList, byte slotNo)
        {
            EtubeDataLinksMain etubeDataLinksMain = EtubeDataLinksMain.Instance;
            bool success = false;

            if (isFetOff)
            {
                // FET-off always targets the master's slot and ignores slotNo; with no master it
                // fails.
                success = UnitManager.Master != null && Di2AdapterDataLink.SendFetOff(UnitManager.Master.SlotNo);
            }
            else
            {
                success = BtUnitDataLink.StopBatteryDischarge(slotNo);
            }

            if (!success)
            {
                return success;
            }

            // Both snapshots are taken before any reset. The second leaves out BT and Other units,
            // which may not appear in the list after the battery is stopped.
            Unit[] currentUnitsStatus = UnitManager.AllConnectingUnitList.ToArray();
            Unit[] currentNotShiningUnitsStatus = UnitManager.AllConnectingUnitList.Where(r => !r.UnitSpec.Category.In(UnitCategory.BT, UnitCategory.Other)).ToArray();

            // The flag's original value is saved so that finally can restore it even if the loop
            // throws.
            bool orgignalIgnoreErrorCommand = etubeDataLinksMain.IgnoreErrorCommand;
            try
            {
                etubeDataLinksMain.IgnoreErrorCommand = true;

                // At most three attempts; the loop also stops early on success or on a battery
                // error.
                for (int i = 0; i < 3; ++i)
                {
                    EtubeDataLinksPce.SendResetAndPowerLimitUnlock();

                    var returnValue = 0;
                    ChargeResult result = ChargeResult.ConnectionCheck;
                    var message = TextTableManager.GetCommonText("The battery charge canceled and back home, ok?");
                    success = etubeDataLinksMain.CheckSMPCE1RunMode(out returnValue, out result, message, true);

                    // A zero return value retries without re-reading the units. If all three
                    // attempts return zero, the result is the success value from the last run-mode
                    // check.
                    if (returnValue == 0)
                    {
                        continue;
                    }

                    // EMpceError or EMDifferenceBattery ends all retries with an empty unit list
                    // and a false result.
                    if (!success && (result == ChargeResult.EMpceError || result == ChargeResult.EMDifferenceBattery))
                    {
                        UnitManager.ClearConnectedUnitList();

                        break;
                    }

                    UnitManager.UpdateConnectedUnitList(true);

                    // With no master but an unsupported BMR, BTR2, Di2Adapter or DU unit present,
                    // one of them is chosen as master so later commands have a target.
                    if (UnitManager.Master == null && UnitManager.UnsupportedConnectingUnitList.Any(r => r.UnitSpec.Category.In(UnitCategory.BMR, UnitCategory.BTR2, UnitCategory.Di2Adapter, UnitCategory.DU)))
                    {
                        // With no master but an unsupported BMR, BTR2, Di2Adapter or DU unit
                        // present, one of them is chosen as master so later commands have a
                        // target.
                        UnitManager.SetMasterUnit();
                    }

                    UnitSpec[] currentModels = UnitManager.AllConnectingUnitList.Select(u => u.UnitSpec).ToArray();

                    if (keepUnitList) //バッテリーは消える前のUnit
                    {
                        // Success here means every pre-stop non-battery unit was found again by
                        // serial number; the snapshot units are updated in place with their new
                        // slots.
                        success = UpdateSlotNoes(currentNotShiningUnitsStatus, UnitManager.AllConnectingUnitList);
                                
                    }
                    else
                    {
                        // Without keepUnitList, success means the before and after lists hold the
                        // same number of each model, ignoring BT and Other units.
                        success = IsEqualAllUnitsCount(currentNotShiningUnitsStatus.Select(u => u.UnitSpec), UnitManager.AllConnectingUnitList.Where(r => !r.UnitSpec.Category.In(UnitCategory.BT, UnitCategory.Other)).Select(u => u.UnitSpec));
                    }

                    if (success)
                    {
                        break;
                    }
                }
            }
            finally
            {
                // The snapshot, including its first BT or Other unit (which may be null), is put
                // back only when units are recognized; otherwise the re-read list stays.
                if (keepUnitList && UnitManager.IsUnitRecognized)
                {
                    UnitManager.UpdateConnectedUnitList(currentUnitsStatus, false);
                    UnitManager.UnitListAddBattery(currentUnitsStatus.FirstOrDefault(r => r.UnitSpec.Category.In(UnitCategory.BT, UnitCategory.Other)));
                }
                etubeDataLinksMain.IgnoreErrorCommand = orgignalIgnoreErrorCommand;
            }

            return success;
        }

        /// <summary>
        /// Matches units by serial number and copies each recognized unit's slot onto the matching
        /// target. Example: targets A at slot 1 and B at slot 2, with B recognized at slot 3 and A
        /// at slot 1, logs B's change and gives a count of 2, so the result is true. A target with
        /// a null serial can never be matched, so the result is then false.
        /// </summary>
        private static bool UpdateSlotNoes(IEnumerable<Unit> targetUnits, IEnumerable<Unit> recognizedUnits)
        {
            Dictionary<Int64, Unit> targetUnitsDic = new Dictionary<Int64, Unit>();
            int updateCount = 0;

            foreach (var t in targetUnits)
            {
                var o = (Unit)t;

                if (o.SerialNo != null)
                {
                    targetUnitsDic[o.SerialNo.Value] = o;
                }
            }

            foreach (var r in recognizedUnits)
            {
                var o = (Unit)r;

                if (o.SerialNo != null)
                {
                    if (targetUnitsDic.ContainsKey(o.SerialNo.Value))
                    {
                        var target = targetUnitsDic[o.SerialNo.Value];

                        if (target.SlotNo != o.SlotNo)
                        {
                            Log.ApplicationLog(String.Format("{0} [serial_no = {1}] slot_no updated. ({2} => {3})", target.UnitSpec.ModelNo, o.SerialNo, target.SlotNo, o.SlotNo));
                        }

                        target.SlotNo = o.SlotNo;
                        updateCount++;
                    }
                }
            }

            return updateCount == targetUnits.Count();
        }

        /// <summary>
        /// Compares two lists as multisets of ModelNo, using a pair of counters per model. Example:
        /// {X,X,Y} against {X,Y,X} gives true, while {X,Y} against {X,X} leaves X at [1,2] and
        /// gives false. Two empty lists give true.
        /// </summary>
        public static bool IsEqualAllUnitsCount(IEnumerable<UnitSpec> specs1, IEnumerable<UnitSpec> specs2)
        {
            Dictionary<string, int[]> result = new Dictionary<string, int[]>();

            foreach (var o1 in specs1)
            {
                var spec = (UnitSpec)o1;
                string key = spec.ModelNo;

                if (!result.ContainsKey(key))
                {
                    result.Add(key, new int[2]);
                }

                result[key][0]++;
            }

            foreach (var o2 in specs2)
            {
                var spec = (UnitSpec)o2;
                string key = spec.ModelNo;

                if (!result.ContainsKey(key))
                {
                    result.Add(key, new int[2]);
                }

                result[key][1]++;
            }

            bool isSuccess = result.All(pair => pair.Value[0] == pair.Value[1]);

            return isSuccess;
        }
    }
}
