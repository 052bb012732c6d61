using System.Collections.Generic;
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// SW-R610 is a placeholder entry. IsDummy is true, and it has no firmware, customize or log
    /// definitions. It does not appear in any UnitOrderDefinition list.
    /// </summary>
    public class SwR610Unit : Unit
    {
        /// <summary>
        /// No Customize, Firmware or UnitLogDefinitions are set, so those members keep their
        /// defaults. Code reading them must handle that case.
        /// </summary>
        private static UnitSpec unitSpec;

        static SwR610Unit()
        {
            // UnitNo 255 is also the fixed slot number passed to the base constructor below.
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.SW,
                SeriesNo = 4,
                UnitNo = 255,
                ModelNo = "SW-R610",
                IsDummy = true,
            };
        }

        /// <summary>
        /// Takes no slot number. Every instance uses slot 255.
        /// </summary>
        public SwR610Unit()
            : base(255)
        {
            this.spec = unitSpec;
        }

        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }
    }
}
