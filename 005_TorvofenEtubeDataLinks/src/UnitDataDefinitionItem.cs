/*
 * Holds one definition entry: a category, a name, a data-type string, firmware version thresholds,
 * and a delegate that reads the entry's value from a Unit.
 */
using Torvofen.EtubeCommons;
using System;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class UnitDataDefinitionItem
    {
        public string Category { get; set; }

        public string Name { get; set; }

        public string UnitDataType { get; set; }

        public FirmwareVersion UnitEnableVersion { get; set; }

        public Dictionary<string, FirmwareVersion> duUnitEnableVersion { get; set; }

        public FirmwareVersion duUnitOtherEnableVersion { get; set; }

        /// <summary>
        /// The result is typed as object, so callers must cast it themselves.
        /// </summary>
        public Func<Unit, object> GetUnitData { get; set; }
    }
}
