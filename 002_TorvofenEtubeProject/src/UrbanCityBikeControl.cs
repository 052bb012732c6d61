/*
 * Decides which units the urban city bike treats as compatible, overriding the base BikeControl
 * check. A unit qualifies through either of two independent tests on its image information, and
 * passing one is enough.
 */
using System.Linq;
using Commons;

namespace Torvofen.EtubeProject
{
    public class UrbanCityBikeControl : BikeControl
    {
        public UrbanCityBikeControl()
            : base()
        {

        }

      
        protected override bool IsCompatibility(System.Collections.Generic.IEnumerable<Torvofen.EtubeDataLinks.Unit> units, Torvofen.EtubeDataLinks.Unit u, UnitImageInformation unitImageInfo)
        {
            bool result = false;
            // Master units count only in default, Compelete, MaybeBroken or CarriedOut
            // state, and only when the chart group display name contains the MASTER name.
            if (new[] { default(Torvofen.EtubeDataLinks.UnitStatus), Torvofen.EtubeDataLinks.UnitStatus.Compelete, Torvofen.EtubeDataLinks.UnitStatus.MaybeBroken, Torvofen.EtubeDataLinks.UnitStatus.CarriedOut }.Contains(unitImageInfo.Unit.Status) && unitImageInfo.ChartGroupDispName.Contains(ChartGroupName.MASTER.ToString()))
            {
                result = true;
            }
            // This test can only set the result to true, never back to false. So an UrbanCityFork
            // or UrbanCityBK unit qualifies whatever its status or chart group, and a master unit
            // qualifies whatever its category.
            if (
                unitImageInfo.Unit.UnitSpec.Category
                .In
                (
                    Torvofen.EtubeDataLinks.UnitCategory.UrbanCityFork
                    , Torvofen.EtubeDataLinks.UnitCategory.UrbanCityBK
                )
            )
            result = true;

            return result;
        }
    }
}
