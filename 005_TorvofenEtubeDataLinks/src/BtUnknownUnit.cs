/*
 * Describes a battery unit whose type could not be identified. Its dummy spec uses 0xFF series and
 * unit numbers, the model string "Unknown", and the same three battery log items as BtOthersUnit.
 * The single static spec is built once and then shared by every instance. GetBatteryVersion only
 * forwards to Unit.GetBatteryVersion.
 */
using Torvofen.EtubeCommons;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class BtUnknownUnit : Unit
    {
        #region スペック定義

        public static UnitSpec Spec
        {
            get
            {
                return btSpec;
            }
        }
        private static UnitSpec btSpec;

        static BtUnknownUnit()
        {
            btSpec = new UnitSpec()
            {
                Category = UnitCategory.BT,
                SeriesNo = 0xFF,
                UnitNo = 0xFF,
                ModelNo = "Unknown",
                IsDummy = true,
            };

            btSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>() {
                BTUnitLogHelper.CreateUnitLogDefinitionItem("CycleCount"),
                BTUnitLogHelper.CreateUnitLogDefinitionItem("RemainingCapacity"),
                BTUnitLogHelper.CreateUnitLogDefinitionItem("FullChargeCapacity"),
            };
        }

        /// <summary>
        /// Uses 0xFF as the slot number for every instance instead of taking one from the caller.
        /// </summary>
        public BtUnknownUnit() : base(0xFF)
        {
            // スペックはstatic定義の固定
            spec = btSpec;
        }
        public static new bool GetBatteryVersion(byte slotNo, out FirmwareVersion version)
        {
            // 取得に失敗時はnullとする
            bool complete = Unit.GetBatteryVersion(slotNo, out version);
            return complete;
        }
        #endregion
    }
}
