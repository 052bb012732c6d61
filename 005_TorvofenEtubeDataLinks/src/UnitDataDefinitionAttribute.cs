using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// A UnitDataDefinitionAttribute attribute to apply to backup file extracting method.
    /// </summary>
    /// <remarks>
    /// This tool connect using multiple units.
    /// Multiple units may exist in backup file.
    /// There is a case that many units covers single backup file.
    /// This attribute is used to specify a custom data extracting method in which units it applies.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Method)]
    public class UnitDataDefinitionAttribute : Attribute
    {
        /// <summary>
        /// Target of supply data extracts such as Torvofen.EtubeDataLinks.SCE8000Unit.
        /// </summary>
        public Type[] Units { get; set; }
    }
}
