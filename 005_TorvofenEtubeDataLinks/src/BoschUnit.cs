/*
 * A dummy drive unit that an EW-EX010 adapter carries as its system unit. A static constructor
 * builds one UnitSpec (Other category, series 11, IsDummy set), and every instance is given that
 * spec, which Spec also returns.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public class BoschUnit : Di2AdapterSystemUnit
    {
        private static UnitSpec unitSpec;

        static BoschUnit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.Other,
                UnitNo = 0xff,
                SeriesNo = 11,
                ModelNo = "BOSCH eBike DriveUnit",
                IsDummy = true,
            };
        }

        public BoschUnit()
            : base(0xff)
        {
            // A new instance is given the class-wide spec, so it reports the same category, series
            // and model name as Spec.
            spec = unitSpec;
        }

        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }
    }
}
