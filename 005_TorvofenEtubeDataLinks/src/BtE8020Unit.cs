using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Unit for BT-E8020
    /// </summary>
    /// <remarks>
    /// In Common communication layer at present, only a button scan supported battery can reads cycle count, remaining capacity and full charge capacity.
    /// It has no exist button scan reading and real function is not implemented.
    /// </remarks>
    public class BtE8020Unit : Unit
    {
        /// <summary>
        /// Spec
        /// </summary>
        private static UnitSpec btSpec;

        /// <summary>
        /// Initialize static parameter
        /// </summary>
        static BtE8020Unit()
        {
            // Create spec
            btSpec = new UnitSpec
            {
                Category = UnitCategory.BT,
                SeriesNo = 18, // 1000
                UnitNo = 255, // BT-E8020 has no unit No,  255(0xFF) is dummy value
                ModelNo = "BT-E8020",
                IsDummy = true,
                IsBleConnection = true
            };

            // Log item list
            btSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                 BTUnitLogHelper.CreateUnitLogDefinitionItemBte6001("CycleCount")
                ,BTUnitLogHelper.CreateUnitLogDefinitionItemBte6001("RemainingCapacity")
                ,BTUnitLogHelper.CreateUnitLogDefinitionItemBte6001("FullChargeCapacity")
            };
        }

        /// <summary>
        /// Create BtE8020Unit class instance.
        /// </summary>
        public BtE8020Unit()
            : base(255)
        {
            // Every instance shares the one static spec, so a change made through one instance's
            // spec is seen by all BT-E8020 instances and by Spec.
            spec = btSpec;
        }

        /// <summary>
        /// Unit spec
        /// </summary>
        public static UnitSpec Spec { get { return btSpec; } }

        /// <summary>
        /// Call "Request version infomation" command.
        /// This command support E-bike battery only and only firmware 4.2.0 or later support this command.
        /// </summary>
        /// <remarks>
        /// If internal connection is off, return false.
        /// Connection is required before call this function.
        /// </remarks>
        /// <param name="slotNo">Propery slot number</param>
        /// <param name="version">Battery firmware version</param>
        /// <returns>
        /// If call is success, return true.
        /// Otherwise return false and annotation is output to error log(STR-DF-54088) by this method.
        /// </returns>
        new public static bool GetBatteryVersion(byte slotNo, out FirmwareVersion version)
        {
            // Only forwards to the base implementation. Declaring it with "new" lets callers reach
            // it as BtE8020Unit.GetBatteryVersion, but it hides the base member rather than
            // overriding it.
            return Unit.GetBatteryVersion(slotNo, out version);
        }
    }
}
