/*
 * Builds, on first use of the class, a fixed table that maps each of eight genres to its allowed
 * unit specs, each paired with a UnitGenreRelation giving the firmware that unit needs in that
 * genre. Each Get...Units builder fills a mutable list, mostly from non-dummy specs of chosen
 * categories in Unit.AllSpecs, adds named specs, removes excluded ones, and passes the list to
 * MakeDefinition, which filters, orders and attaches relations. GetUnits reads the table by genre
 * and GetGenres reads it backwards by spec.
 */
namespace Torvofen.EtubeDataLinks
{
    using Commons;
    using Torvofen.EtubeCommons;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal static class UnitGenreDefinition
    {
        /// <summary>
        /// Filled by the static initializer, so every builder runs once and its spec list is fixed
        /// at that point; the stored values are deferred queries, so filtering, sorting and
        /// relation pairing rerun on each enumeration.
        /// </summary>
        private static IDictionary<Genre, IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>>> defs = new Dictionary<Genre, IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>>>
        {
            { Genre.MTB, GetMTBUnits() },
            { Genre.ROAD10s, GetRoad10sUnits() },
            { Genre.ROAD11s, GetRoad11sUnits() },
            { Genre.UrbanCity, GetUrbanCityUnits() },
            { Genre.CityTrekking, GetCityTrekkingUnits() },
            { Genre.EMTB1, GetEMTB1Units() },
            { Genre.EMTB2, GetEMTB2Units() },
            { Genre.OhterEBike, GetOtherEBikeUnits() }
        };

        /// <summary>
        /// Any value that is not one of the eight keys gets an empty sequence rather than an
        /// exception.
        /// </summary>
        public static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetUnits(Genre g)
        {
            return
                (defs.ContainsKey(g) ?
                defs[g] :
                Enumerable.Empty<EtubeTuple<UnitSpec, UnitGenreRelation>>());
        }

        /// <summary>
        /// Scans every genre and records that genre's relation wherever the spec appears; a spec
        /// that is in no genre yields an empty dictionary. For example, ScE6010Unit.Spec is listed
        /// with a relation in the EMTB2 builder and without one in the CityTrekking builder, so it
        /// maps EMTB2 to RequiredFirmwareVersion_SCE6010_CadPowCal and CityTrekking to
        /// FirmwareVersion.Minimum, provided the model-number filter keeps it.
        /// </summary>
        public static IDictionary<Genre, UnitGenreRelation> GetGenres(UnitSpec u)
        {
            var result = new Dictionary<Genre, UnitGenreRelation>();

            foreach (var pair in UnitGenreDefinition.defs)
            {
                // The casts to object force a reference comparison, so only the same spec instance
                // matches, unlike the dictionary lookup in MakeDefinition; if a spec occurs twice
                // in one genre, the first pairing wins.
                var pairing = 
                    pair.Value
                    .FirstOrDefault(t => (object)t.Item1 == (object)u);

                if (pairing != null)
                {
                    result.Add(pair.Key, pairing.Item2);
                }
            }

            return result;
        }

        /// <summary>
        /// MTB starts from the non-dummy specs in nine categories, adds nine named specs and
        /// removes seven; SmEww01Unit.Spec gets CompatibilityConfig.RequiredFirmwareVersion, and
        /// every other spec gets the default relation.
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetMTBUnits()
        {
            var specs = new List<UnitSpec>();
            // AddRange enumerates the filter immediately, so the list captures the catalogue as it
            // stands at type initialization.
            specs.AddRange(Unit.AllSpecs.Where(s =>
                !s.IsDummy &&
                Extensions.In(s.Category, 
                    UnitCategory.BMR,
                    UnitCategory.BTR2,
                    UnitCategory.FSUS,
                    UnitCategory.RSUS,
                    UnitCategory.SUSSW,
                    UnitCategory.EW,
                    UnitCategory.ST,
                    UnitCategory.SW,
                    UnitCategory.EWW)));
            // A spec that its category already added would be added a second time here; List
            // allows duplicates and nothing later removes them.
            specs.AddRange(new[] {
                    ScM9050Unit.Spec,
                    ScM9051Unit.Spec,
                    ScMt800Unit.Spec,
                    FdM9050Unit.Spec,
                    FdM9070Unit.Spec,
                    FdM8070Unit.Spec,
                    RdM9050GSUnit.Spec,
                    RdM9050SGSUnit.Spec,
                    RdM8050GSUnit.Spec,
                });
            // List.Remove drops only the first occurrence and just returns false when the spec is
            // absent, so a spec that was added twice stays in once.
            specs.Remove(SmEw67AEUnit.Spec);
            specs.Remove(SwE6000LUnit.Spec);
            specs.Remove(SwE6010LUnit.Spec);
            specs.Remove(SwE8000LUnit.Spec);
            specs.Remove(SwM8050LAUnit.Spec);
            specs.Remove(SwM9050LAUnit.Spec);
            specs.Remove(Smrd79AUnit.Spec);

            // This relation applies only if SmEww01Unit.Spec is in the list, and the key is
            // matched with the dictionary's default equality.
            var relations =
                new Dictionary<UnitSpec, UnitGenreRelation>
                {
                    {
                        SmEww01Unit.Spec,
                        new UnitGenreRelation
                        {
                            RequiredFirmwareVersion = CompatibilityConfig.RequiredFirmwareVersion
                        }
                    }
                };

            return 
                UnitGenreDefinition
                .MakeDefinition(
                    specs,
                    relations);
        }

        /// <summary>
        /// ROAD10s uses six categories, leaving out FSUS, RSUS and SUSSW compared with MTB, adds
        /// eight named specs and removes five; it does not remove SmEw67AEUnit.Spec or
        /// Smrd79AUnit.Spec, and all its relations are defaults.
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetRoad10sUnits()
        {
            var specs = new List<UnitSpec>();
            specs.AddRange(Unit.AllSpecs.Where(s =>
                !s.IsDummy &&
                Extensions.In(s.Category, 
                    UnitCategory.BMR,
                    UnitCategory.BTR2,
                    UnitCategory.EW,
                    UnitCategory.ST,
                    UnitCategory.SW,
                    UnitCategory.EWW)));
            specs.AddRange(new[] {
                    ScS705Unit.Spec,
                    ScM9050Unit.Spec,
                    ScM9051Unit.Spec,
                    ScMt800Unit.Spec,
                    Fd6770Unit.Spec,
                    Rd6770Unit.Spec,
                    Rd7970AUnit.Spec,
                    Rd6770AUnit.Spec
                });
            specs.Remove(SwE6000LUnit.Spec);
            specs.Remove(SwE6010LUnit.Spec);
            specs.Remove(SwE8000LUnit.Spec);
            specs.Remove(SwM8050LAUnit.Spec);
            specs.Remove(SwM9050LAUnit.Spec);

            return
                UnitGenreDefinition
                .MakeDefinition(
                    specs);
        }

        /// <summary>
        /// ROAD11s uses the same six categories as ROAD10s but adds fourteen named specs and also
        /// removes Smrd79AUnit.Spec; all its relations are defaults.
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetRoad11sUnits()
        {
            var specs = new List<UnitSpec>();
            specs.AddRange(Unit.AllSpecs.Where(s =>
                !s.IsDummy &&
                Extensions.In(s.Category, 
                    UnitCategory.BMR,
                    UnitCategory.BTR2,
                    UnitCategory.EW,
                    UnitCategory.ST,
                    UnitCategory.SW,
                    UnitCategory.EWW)));
            specs.AddRange(new[] {
                    ScS705Unit.Spec,
                    ScM9050Unit.Spec,
                    ScM9051Unit.Spec,
                    ScMt800Unit.Spec,
                    Fd9070Unit.Spec,
                    Fd6870Unit.Spec,
                    FdR9150Unit.Spec,
                    FdR8050Unit.Spec,
                    Rd9070Unit.Spec,
                    Rd6870GSUnit.Spec,
                    Rd6870SSUnit.Spec,
                    RdR9150Unit.Spec,
                    RdR8050GSUnit.Spec,
                    RdR8050SSUnit.Spec,
                });
            specs.Remove(SwE6000LUnit.Spec);
            specs.Remove(SwE6010LUnit.Spec);
            specs.Remove(SwE8000LUnit.Spec);
            specs.Remove(SwM8050LAUnit.Spec);
            specs.Remove(SwM9050LAUnit.Spec);
            specs.Remove(Smrd79AUnit.Spec);

            return
                UnitGenreDefinition
                .MakeDefinition(
                    specs);
        }

        /// <summary>
        /// UrbanCity uses the ROAD categories plus MU, adds four named specs and removes the same
        /// seven specs as MTB.
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetUrbanCityUnits()
        {
            var specs = new List<UnitSpec>();
            specs.AddRange(Unit.AllSpecs.Where(s =>
                !s.IsDummy &&
                Extensions.In(s.Category, 
                    UnitCategory.BMR,
                    UnitCategory.BTR2,
                    UnitCategory.EW,
                    UnitCategory.MU,
                    UnitCategory.ST,
                    UnitCategory.SW,
                    UnitCategory.EWW)));
            specs.AddRange(new[] {
                    ScS705Unit.Spec,
                    ScM9050Unit.Spec,
                    ScM9051Unit.Spec,
                    ScMt800Unit.Spec,
                });
            specs.Remove(SmEw67AEUnit.Spec);
            specs.Remove(SwE6000LUnit.Spec);
            specs.Remove(SwE6010LUnit.Spec);
            specs.Remove(SwE8000LUnit.Spec);
            specs.Remove(SwM8050LAUnit.Spec);
            specs.Remove(SwM9050LAUnit.Spec);
            specs.Remove(Smrd79AUnit.Spec);

            return
                UnitGenreDefinition
                .MakeDefinition(
                    specs);
        }

        /// <summary>
        /// CityTrekking takes the DU, CJ and MU categories and adds twelve named specs; it then
        /// removes DuE8000Unit.Spec and DuE8080Unit.Spec, so a single copy brought in by category
        /// is excluded.
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetCityTrekkingUnits()
        {
            var specs = new List<UnitSpec>();
            specs.AddRange(Unit.AllSpecs.Where(s =>
                !s.IsDummy &&
                Extensions.In(s.Category,
                    UnitCategory.DU,
                    UnitCategory.CJ,
                    UnitCategory.MU)));
            specs.AddRange(new[] {
                    ScE6000Unit.Spec,
                    ScE6010Unit.Spec,
                    SwE6000LUnit.Spec,
                    SwE6000RUnit.Spec,
                    SwE6010LUnit.Spec,
                    SwE6010LSUnit.Spec,
                    SwE6010RUnit.Spec,
                    SwS705Unit.Spec,
                    SwM8050RUnit.Spec,
                    SwM9050LUnit.Spec,
                    SwM9050LAUnit.Spec,
                    SwM9050RUnit.Spec
                });
            specs.Remove(DuE8000Unit.Spec);
            specs.Remove(DuE8080Unit.Spec);

            return
                UnitGenreDefinition
                .MakeDefinition(
                    specs);
        }

        /// <summary>
        /// EMTB1 uses neither a category filter nor the IsDummy check: its sixteen specs are listed
        /// by hand, so new catalogue entries appear only if this list is edited.
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetEMTB1Units()
        {
            var specs = new List<UnitSpec>();
            specs.AddRange(new[]{
                DuE8000Unit.Spec,
                ScE8000Unit.Spec,
                SwE6000LUnit.Spec,
                SwE6000RUnit.Spec,
                SwE6010LUnit.Spec,
                SwE6010LSUnit.Spec,
                SwE6010RUnit.Spec,
                SwE8000LUnit.Spec,
                SwS705Unit.Spec,
                SwM8050LAUnit.Spec,
                SwM8050RUnit.Spec,
                SwM9050LAUnit.Spec,
                SwM9050RUnit.Spec,
                RdM9050GSUnit.Spec,
                RdM9050SGSUnit.Spec,
                RdM8050GSUnit.Spec
            });

            return
                UnitGenreDefinition
                .MakeDefinition(
                    specs);
        }

        /// <summary>
        /// EMTB2 is also a hand-written list of sixteen specs, and only ScE6010Unit.Spec gets a
        /// specific firmware requirement.
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetEMTB2Units()
        {
            var specs = new List<UnitSpec>();
            specs.AddRange(new[]{
                DuE6002Unit.Spec,
                DuE6012Unit.Spec,
                DuE8000Unit.Spec,
                DuE8080Unit.Spec,
                ScE6010Unit.Spec,
                SwE6000LUnit.Spec,
                SwE6000RUnit.Spec,
                SwE6010LUnit.Spec,
                SwE6010LSUnit.Spec,
                SwE6010RUnit.Spec,
                SwS705Unit.Spec,
                SwM8050RUnit.Spec,
                SwM9050RUnit.Spec,
                RdM9050GSUnit.Spec,
                RdM9050SGSUnit.Spec,
                RdM8050GSUnit.Spec
            });

            var relations =
                new Dictionary<UnitSpec, UnitGenreRelation>
                {
                    {
                        ScE6010Unit.Spec,
                        new UnitGenreRelation
                        {
                            RequiredFirmwareVersion = CompatibilityConfig.RequiredFirmwareVersion_SCE6010_CadPowCal
                        }
                    }
                };

            return
                UnitGenreDefinition
                .MakeDefinition(
                    specs,
                    relations);
        }

        /// <summary>
        /// OhterEBike combines the non-dummy Di2Adapter and MU categories with ten named specs and
        /// removes nothing.
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetOtherEBikeUnits()
        {
            var specs = new List<UnitSpec>();
            specs.AddRange(Unit.AllSpecs.Where(s =>
                !s.IsDummy &&
                Extensions.In(s.Category,
                    UnitCategory.Di2Adapter,
                    UnitCategory.MU)));
            specs.AddRange(new[] {
                SwE6000RUnit.Spec,
                SwE6010LSUnit.Spec,
                SwE6010RUnit.Spec,
                SwS705Unit.Spec,
                SwM8050RUnit.Spec,
                SwM9050LUnit.Spec,
                SwM9050RUnit.Spec,
                RdM9050GSUnit.Spec,
                RdM9050SGSUnit.Spec,
                RdM8050GSUnit.Spec
            });

            return
                UnitGenreDefinition
                .MakeDefinition(
                    specs);
        }

        /// <summary>
        /// The result is a deferred query over the caller's list, so any later change to that list
        /// would show up in later enumerations.
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> MakeDefinition(IEnumerable<UnitSpec> specs, IDictionary<UnitSpec, UnitGenreRelation> relations)
        {
            // Drops each spec whose ModelNo contains UnknownUnit's model number as a substring,
            // sorts by DisplayOrder (stably, so ties keep list order), and pairs each spec with
            // its relations entry or a new default; because Select reruns, each enumeration
            // creates fresh default relations, so editing one does not last.
            var result = 
                specs
                .Where(s => !s.ModelNo.Contains(UnknownUnit.Spec.ModelNo))
                .OrderBy(s => s.DisplayOrder)
                .Select(spec => 
                    EtubeTuple.Create(
                        spec,
                        relations.ContainsKey(spec) ? relations[spec] : new UnitGenreRelation()));

            return result;
        }

        /// <summary>
        /// An empty relations dictionary gives every spec the default relation.
        /// </summary>
        private static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> MakeDefinition(IEnumerable<UnitSpec> specs)
        {
            return
                UnitGenreDefinition
                .MakeDefinition(specs, new Dictionary<UnitSpec, UnitGenreRelation>());
        }
    }
}
