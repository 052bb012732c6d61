/*
 * Describes a placeholder battery unit. Its spec is marked dummy, uses series and unit numbers
 * 0xFF, and carries three battery log items from BTUnitLogHelper. The static constructor builds
 * one shared spec, and every instance points its spec field at it. GetBatteryVersion hides the
 * base static method and just forwards to Unit.GetBatteryVersion.
 */
using Torvofen.EtubeCommons;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class BtOthersUnit : Unit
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

        static BtOthersUnit()
        {
            btSpec = new UnitSpec()
            {
                Category = UnitCategory.BT,
                SeriesNo = 0xFF,
                UnitNo = 0xFF,
                ModelNo = "Others",
                IsDummy = true,
            };

            btSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>() {
                BTUnitLogHelper.CreateUnitLogDefinitionItem("CycleCount"),
                BTUnitLogHelper.CreateUnitLogDefinitionItem("RemainingCapacity"),
                BTUnitLogHelper.CreateUnitLogDefinitionItem("FullChargeCapacity"),
            };
        }

        /// <summary>
        /// Passes the fixed slot value 0xFF to the base, so every instance shares that slot number.
        /// </summary>
        public BtOthersUnit() : base(0xFF)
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
