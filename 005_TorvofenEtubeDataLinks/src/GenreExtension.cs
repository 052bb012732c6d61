/*
 * Lists the units a genre value supports: it gathers GetUnits for each flag from GetSingleFlags,
 * keeps one entry per unit spec, and sorts them by DisplayOrder.
 */
namespace Torvofen.EtubeDataLinks
{
    using Commons;
    using System.Collections.Generic;
    using System.Linq;

    public static class GenreExtension
    {
        public static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetSupportedUnits(this Genre self)
        {
            return
                self
                .GetSingleFlags()
                .SelectMany(g => UnitGenreDefinition.GetUnits(g))
                .DistinctBy(t => t.Item1)
                .OrderBy(t => t.Item1.DisplayOrder);
        }
    }
}
