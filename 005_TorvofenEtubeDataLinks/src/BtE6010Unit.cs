/*
 * Describes the BT-E6010 battery. The static constructor builds one UnitSpec once and every
 * instance shares it; the spec is flagged IsDummy, takes its series and unit numbers from
 * LoggingData.BtBattery, and lists three battery log keys. The version query is passed straight to
 * BtUnitDataLink.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
	public class BtE6010Unit : Unit
	{
		static UnitSpec btSpec;

		static public UnitSpec Spec
		{
			get { return btSpec; }
		}

		static BtE6010Unit()
		{
			btSpec = new UnitSpec()
			{
				Category = UnitCategory.BT,
				SeriesNo = (byte)LoggingData.BtBattery.UnitInfoSeriesNo,
				UnitNo = (byte)LoggingData.BtBattery.UnitInfoUnitNo,
				ModelNo = "BT-E6010",
				IsDummy = true
			};

			btSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
			{
				BTUnitLogHelper.CreateUnitLogDefinitionItem("CycleCount"),
				BTUnitLogHelper.CreateUnitLogDefinitionItem("RemainingCapacity"),
				BTUnitLogHelper.CreateUnitLogDefinitionItem("FullChargeCapacity"),
			};
		}

		public BtE6010Unit()
			: base((byte)LoggingData.BtBattery.UnitInfoUnitNo)
		{
			// Replaces whatever the base constructor stored in spec, so every instance reports the
			// shared static spec.
			this.spec = btSpec;
		}

		public static bool GetBatteryVersion(byte slotNo, out FirmwareVersion version)
		{
			var flag = BtUnitDataLink.GetBatteryVersion(slotNo, out version);
			return flag;
		}
	}

}
