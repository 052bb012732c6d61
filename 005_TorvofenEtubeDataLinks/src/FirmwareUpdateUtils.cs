/*
 * Stops battery output, then rebuilds the connected-unit list and checks that the same units came
 * back. Output is stopped either by a FET-off command to the master unit's slot or by halting
 * charge and discharge on a given slot. Up to three rounds reset the bus, resend the run-mode
 * check and re-read the units, with IgnoreErrorCommand held true and restored afterwards. When
 * keepUnitList is set, the earlier Unit objects get fresh slot numbers matched by serial number
 * and the prior list is restored; otherwise success means equal per-model counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks
{
    using Commons;

    using EtubeCommons;

    using EtubeData;

    public static class FirmwareUpdateUtils
    {
        /// <summary>
        /// Di2アダプタにとって，バッテリがつながっているかが重要（直接流し込み）
        /// </summary>
        /// <param name="keepUnitList">バッテリが離れてもユニットを保つかどうか</param>
        public static bool StopBatteryAndUpdateConnectedUnitList(bool isFetOff, bool keepUnitList)
        {
            // Callers without a slot number stop discharge on slot 0.
            return StopBatteryAndUpdateConnectedUnitListImple(isFetOff, keepUnitList, 0);
        }

        public static bool StopBatteryAndUpdateConnectedUnitList(bool isFetOff, bool keepUnitList, byte slotNo)
        {
            return StopBatteryAndUpdateConnectedUnitListImple(isFetOff, keepUnitList, slotNo);
        }

        private static bool StopBatteryAndUpdateConnectedUnitListImple(bool isFetOff, bool keepUnitList, byte slotNo)
        {
            EtubeDataLinksMain m = EtubeDataLinksMain.Instance;

            bool result = false;
            if (isFetOff)
            {
                // FET-off needs a master unit; with none, result is false and the method returns
                // before the unit list is touched.
                result = UnitManager.Master != null && Di2AdapterDataLink.SendFetOff(UnitManager.Master.SlotNo);
            }
            else
            {
                // 充放電停止
                result = BtUnitDataLink.StopBatteryDischarge(slotNo);
            }

            if (!result)
            {
                return result;
            }

            // バッテリのIDはどこかにいっている恐れがあるので一度すべてクリア集まり出してくるユニットだけだ
            Unit[] preUnits = UnitManager.AllConnectingUnitList.ToArray();
            // preUnits keeps every unit for the restore in finally, while tmpUnits leaves out
            // Other and BT categories and is the snapshot the rebuilt list is compared against.
            Unit[] tmpUnits = UnitManager.AllConnectingUnitList.Where(r => r.UnitSpec.Category != UnitCategory.Other && r.UnitSpec.Category != UnitCategory.BT).ToArray();
            bool orgIgnore = m.IgnoreErrorCommand;
            try
            {
                m.IgnoreErrorCommand = true;

                // The loop ends early on a match, or on a cancelled or errored charge; after three
                // rounds the last result is returned.
                for (int retry = 0; retry < 3; retry++)
                {
                    EtubeDataLinksPce.SendResetAndPowerLimitUnlock();

                    // 途中でCANの配線が変わる恐れがあるのでモードをもう一度送りなおして応答を得る
                    int dummyProcessedCount;
                    ChargeResult dummyChargeResult;
                    result = m.CheckSMPCE1RunMode(out dummyProcessedCount, out dummyChargeResult, TextTableManager.GetCommonText("The battery charge canceled and back home, ok?"), true);
                    // When nothing was processed the round is retried without rebuilding the list,
                    // and result keeps the run-mode check's value.
                    if (dummyProcessedCount == 0)
                    {
                        continue;
                    }

                    // A cancel or error empties the connected list and returns false, since result
                    // is already false here.
                    if (!result && (dummyChargeResult == ChargeResult.Pce1ChargeCancel || dummyChargeResult == ChargeResult.Error))
                    {
                        UnitManager.ClearConnectedUnitList();
                        break;
                    }

                    UnitManager.UpdateConnectedUnitList(true);
                    // With no master yet, one is chosen when an unsupported unit of these
                    // categories is present.
                    if (UnitManager.Master == null && UnitManager.UnsupportedConnectingUnitList.Any(r => r.UnitSpec.Category.In(UnitCategory.BMR, UnitCategory.BTR2, UnitCategory.Di2Adapter, UnitCategory.DU)))
                    {
                        UnitManager.SetMasterUnit();
                    }

                    var now = UnitManager.AllConnectingUnitList.Select(u => u.UnitSpec).ToArray();

                    if (keepUnitList)
                    {
                        // Copies new slot numbers onto the saved Unit objects, so references to
                        // them stay valid.
                        result = UpdateSlotNoes(tmpUnits, UnitManager.AllConnectingUnitList);
                    }
                    else
                    {
                        result = IsEqualAllUnitsCount(tmpUnits.Select(u => u.UnitSpec), UnitManager.AllConnectingUnitList.Where(r => r.UnitSpec.Category != UnitCategory.Other && r.UnitSpec.Category != UnitCategory.BT).Select(u => u.UnitSpec));
                    }

                    if (result)
                    {
                        break;
                    }
                }
            }
            finally
            {
                // Runs even on an exception, putting back the earlier list and its first Other or
                // BT unit.
                if (keepUnitList && UnitManager.IsUnitRecognized)
                {
                    UnitManager.UpdateConnectedUnitList(preUnits, false);
                    UnitManager.UnitListAddBattery(preUnits.Where(r => r.UnitSpec.Category == UnitCategory.Other || r.UnitSpec.Category == UnitCategory.BT).FirstOrDefault());
                }

                m.IgnoreErrorCommand = orgIgnore;
            }
            return result;
        }

        /// <summary>
        /// Maps target serial numbers to units, then copies each matching recognized unit's slot
        /// number onto its target. True only when the match count equals the target count: targets
        /// A (serial 10, slot 1) and B (no serial) with a recognized serial 10 in slot 2 give A
        /// slot 2, but 1 match versus 2 targets, so false.
        /// </summary>
        private static bool UpdateSlotNoes(IEnumerable<Unit> targetUnits, IEnumerable<Unit> recognizedUnits)
        {
            var serial2ns = new Dictionary<long, Unit>();
            int updateCount = 0;
            foreach (var unit in targetUnits)
            {
                var serialNo = unit.SerialNo;
                if (serialNo != null)
                {
                    serial2ns[serialNo.Value] = unit;
                }
            }
            foreach (var unit in recognizedUnits)
            {
                var serialNo = unit.SerialNo;
                if (serialNo != null)
                {
                    if (serial2ns.ContainsKey(serialNo.Value))
                    {
                        var target = serial2ns[serialNo.Value];
                        if (target.SlotNo != unit.SlotNo)
                        {
                            Log.ApplicationLog(string.Format("{0} [serial_no = {1}] slot_no updated. ({2} => {3})", target.UnitSpec.ModelNo, unit.SerialNo, target.SlotNo, unit.SlotNo));
                        }
                        target.SlotNo = unit.SlotNo;
                        updateCount++;
                    }
                }
            }

            return updateCount == targetUnits.Count();
        }

        /// <summary>
        /// Compares per-model-number counts as a multiset, ignoring order: {X, X, Y} against {X, Y,
        /// Y} gives X as [2, 1], so false; two empty inputs give true.
        /// </summary>
        public static bool IsEqualAllUnitsCount(IEnumerable<UnitSpec> specs1, IEnumerable<UnitSpec> specs2)
        {
            var d = new Dictionary<string, int[]>();
            foreach (var spec in specs1)
            {
                var key = spec.ModelNo;
                if (!d.ContainsKey(key))
                {
                    d.Add(key, new int[2]);
                }
                d[key][0]++;
            }

            foreach (var spec in specs2)
            {
                var key = spec.ModelNo;
                if (!d.ContainsKey(key))
                {
                    d.Add(key, new int[2]);
                }
                d[key][1]++;
            }

            return d.All(pair => pair.Value[0] == pair.Value[1]);
        }
    }
}
