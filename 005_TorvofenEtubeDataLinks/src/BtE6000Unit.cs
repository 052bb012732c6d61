/*
 * Defines a dummy BT-E6000 unit. Its spec is built once, in the static constructor, as a
 * BT-category entry with series 0x08, unit number 0xff and three unit log items. Every instance
 * uses that spec as its own, and the Spec property returns it.
 */
namespace Torvofen.EtubeDataLinks
{
    using System.Collections.Generic;

    public class BtE6000Unit : Unit
    {
        private static UnitSpec btSpec;

        static BtE6000Unit()
        {
            btSpec = new UnitSpec();
            btSpec.Category = UnitCategory.BT;
            btSpec.SeriesNo = 0x08;
            // This is the same 0xff that the instance constructor passes to the base constructor.
            btSpec.UnitNo = 0xff;
            btSpec.ModelNo = "BT-E6000";
            btSpec.IsDummy = true;

            // サポートする既存のUnitLogの定義
            btSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                BTUnitLogHelper.CreateUnitLogDefinitionItem("CycleCount"),
                BTUnitLogHelper.CreateUnitLogDefinitionItem("RemainingCapacity"),
                BTUnitLogHelper.CreateUnitLogDefinitionItem("FullChargeCapacity"),
            };
        }

        public BtE6000Unit()
            : base(0xff)
        {
            this.spec = btSpec;
        }

        public static UnitSpec Spec
        {
            get { return btSpec; }
        }
    }
}
