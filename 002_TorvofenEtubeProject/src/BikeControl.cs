using Commons;
using Torvofen.EtubeDataLinks;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// Decides which units on the MTB diagram are shown as compatible.
    /// </summary>
    public class MTBBikeControl : BikeControl
    {
        public MTBBikeControl()
        {
        }
        protected override bool IsCompatibility(IEnumerable<Unit> units, Unit u, UnitImageInformation unitImageInfo)
        {
            bool isCompatibility = false;

            // A master-group unit in none, abnormal, error or reset-required status is marked.
            if (unitImageInfo.Unit.Status.In(UnitStatus.NONE, UnitStatus.ABNORMAL, UnitStatus.ERROR, UnitStatus.RESET_REQUIRE) &&
                    unitImageInfo.ChartGroupDispName.Contains(ChartGroupName.MASTER.ToString()))
            {
                isCompatibility = true;
            }

            //Type2エラー回線時、ユニットがBITやDUだった場合は対応表示させる
            if (unitImageInfo.Unit.UnitSpec.Category.In(UnitCategory.BIT, UnitCategory.DU))
            {
                isCompatibility = true;
            }

            return isCompatibility;
        }
    }

    public class RoadBikeControl : BikeControl
    {
        public RoadBikeControl()
        {
        }

        /// <summary>
        /// Decides which units on the road diagram are shown as compatible; u and
        /// unitImageInfo.Unit are checked separately.
        /// </summary>
        protected override bool IsCompatibility(IEnumerable<Unit> units, Unit u, UnitImageInformation unitImageInfo)
        {
            bool isCompatibility = false;

            if (u.UnitSpec.Category.In(UnitCategory.BIK, UnitCategory.DI2, UnitCategory.EV_EQUIPPED_CRANK))
            {
                // Units with the same serial as u are passed to the road compatibility check, and
                // any unit it returns marks u.
                var sameDispUnits = units.Where(r => r.SerialNo == u.SerialNo);
                if (sameDispUnits.Any())
                {
                    var sameDispCompUnits = UnitUtil.PickupCompatibilityErrorUnits(BikeType.Road, sameDispUnits);
                    if (sameDispCompUnits.Any()) isCompatibility = true;
                }
            }

            // && binds tighter than ||: the status check covers only master-group, BIK and DI2
            // units, while BIT, DU and EV_EQUIPPED_CRANK are marked in any status.
            if  (unitImageInfo.Unit.Status.In(UnitStatus.NONE, UnitStatus.ABNORMAL, UnitStatus.ERROR, UnitStatus.RESET_REQUIRE) &&                
                 (unitImageInfo.ChartGroupDispName.Contains(ChartGroupName.MASTER.ToString()) ||
                  unitImageInfo.Unit.UnitSpec.Category.In(UnitCategory.BIK, UnitCategory.DI2)) ||
                 unitImageInfo.Unit.UnitSpec.Category.In(UnitCategory.BIT, UnitCategory.DU, UnitCategory.EV_EQUIPPED_CRANK)) // Type2エラー回線時、ユニットがBIT,DU,EV_EQUIPPED_CRANKの場合は対応表示させる
            {            
                isCompatibility = true;
            }

            return isCompatibility;
        }
    }

    public class SetViewInfomation
    {
        // Unitのロケーション
        public System.Drawing.Point Location = System.Drawing.Point.Empty;
        // Defaultのパネルのロケーション
        public System.Drawing.Point DefaultPanelLocation = System.Drawing.Point.Empty;
        // LineStartのロケーション
        public System.Drawing.Point LineStartPoint = System.Drawing.Point.Empty;

        public SetViewInfomation() { }

        /// <summary>
        /// Points are value types, so this copy is independent of the source.
        /// </summary>
        public SetViewInfomation(SetViewInfomation src)
        {
            Location = src.Location;
            DefaultPanelLocation = src.DefaultPanelLocation;
            LineStartPoint = src.LineStartPoint;
        }
    }

    public class UnitImageInformation
    {
        public Unit Unit;
        public string ImageNamePrefix = string.Empty;
        public string ChartGroupDispName = string.Empty;
        public bool IsUnitOverStatusCategoryMix = false;
        public SetViewInfomation SetViewInfo = null;

        public UnitImageInformation() { }

        /// <summary>
        /// Unit and SetViewInfo are shared with the source, not copied.
        /// </summary>
        public UnitImageInformation(UnitImageInformation src)
        {
            this.Unit = src.Unit;
            this.ImageNamePrefix = src.ImageNamePrefix;
            this.ChartGroupDispName = src.ChartGroupDispName;
            this.IsUnitOverStatusCategoryMix = src.IsUnitOverStatusCategoryMix;
            this.SetViewInfo = src.SetViewInfo;
        }
    }
}
