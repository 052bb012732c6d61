/*
 * A dummy drive unit that an EW-EX020 adapter carries as its system unit. One static UnitSpec
 * (Other category, series 13, the same series as the adapter, IsDummy set) is given to every
 * instance and returned by Spec.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public class OtherCompanyUnit : Di2AdapterSystemUnit
    {
        private static UnitSpec unitSpec;

        static OtherCompanyUnit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.Other,
                UnitNo = 0xff,
                SeriesNo = 13,
                ModelNo = "E-BIKE DriveUnit",
                IsDummy = true,
            };
        }

        public OtherCompanyUnit()
            : base(0xff)
        {
            // Every instance reports the same dummy spec, whatever unit it stands for.
            spec = unitSpec;
        }

        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }
    }
}                   
