/*
 * Maps each BikeType to a display label and works out what that bike type supports. Its Genre is
 * read by reflection from a GenreAttribute on the enum field. Its units come from splitting that
 * Genre into single flags, collecting each flag's units, dropping a per-type exclusion list and
 * keeping one entry per UnitSpec. Function and category lookups are passed to
 * UnitKeyFuncDefinition and UnitCategoryExtension. The In-based predicates sort bike types into
 * fixed groups for comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Commons;
namespace Torvofen.EtubeDataLinks
{
    public static class BikeTypeExtension
    {
        #region ToString
        /// <summary>
        /// Values not listed here, including Unknown, fall to the default label. CityTrekking,
        /// EMTB, OtherEBike and Single return labels that differ from their enum names.
        /// </summary>
        public static string ToStringEx(this BikeType type) {
            switch (type) {
    			case BikeType.Road: return "ROAD";
    			case BikeType.MTB: return "MTB";
    			case BikeType.UrbanCity: return "URBAN/CITY";
    			case BikeType.CityTrekking: return "E6000";
    			case BikeType.EMTB: return "E8000";
    			case BikeType.OtherEBike: return "Di2 ADAPTER FOR OTHER E-BIKE SYSTEM";
    			case BikeType.Single: return "SINGLE UNIT";
    			case BikeType.PowerMeter: return "POWER METER";
    			default: return "Unknown";
            }
        }
        #endregion

        #region GetSupportedGenre

        // BikeTypeからサポートするGenreを取得
        public static Genre GetSupportedGenre(this BikeType self)
        {    
				// The enum field is looked up by the value's name. A value that is not exactly one
				// named member (an undefined number or a flag combination) finds no member, so the
				// method returns Genre.None.
				var mi = typeof(BikeType).GetMember(self.ToString()).FirstOrDefault();
				if (mi != null) {
						// Only the first GenreAttribute declared directly on the field is used. A
						// field without one also gives Genre.None.
						var attr = mi.GetCustomAttributes(typeof(GenreAttribute), false).FirstOrDefault() as GenreAttribute;
						if (attr != null) {
								return attr.Genre;
						}
				}
                return Genre.None;            
        }
        #endregion

        #region GetSupportedUnits
    
        // BikeTypeから、サポートしているUnitを取得する
        public static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetSupportedUnits(this BikeType self)
        {
                var genre = self.GetSupportedGenre();

                // A bike type whose Genre holds several flags gathers the units of each flag. The
                // same UnitSpec can then appear under more than one genre, and DistinctBy keeps
                // only the first tuple for it.
                return genre.
                        GetSingleFlags().
                        SelectMany(g => g.GetSupportedUnits()).
                        Where(u => !self.GetExceptionallyUnSupportedUnits().
                                Contains(u.Item1)).
                        DistinctBy(t => t.Item1);
        }
    
        /// <summary>
        /// Returns a new list on each call. Only CityTrekking and EMTB have entries; every other
        /// type gets an empty list, so nothing is excluded.
        /// </summary>
        public static IList<UnitSpec> GetExceptionallyUnSupportedUnits(this BikeType self)
        {
            var list = new List<UnitSpec>();

            switch (self) {
                case BikeType.CityTrekking:
                    list.Add(DuE8000Unit.Spec);
                    list.Add(DuE8080Unit.Spec);
                    break;
                case BikeType.EMTB:
                    list.Add(DuE6002Unit.Spec);
                    list.Add(DuE6012Unit.Spec);
                    break;
            }

            return list;
        }
        #endregion

        #region GetSupportedFunc

		/// <summary>
		/// このBikeTypeからサポートしている機能を返す。
		/// 
		/// Genre経由の間接的指定などはせず、個別に指定する形。
		/// </summary>
        public static MasterFunc GetSupportedFunc(this BikeType self)
        {
			return UnitKeyFuncDefinition.GetBiketypeFunc (self);
        }
        #endregion

		public static System.Collections.Generic.List<UnitCategory> GetSupportedCategory(this BikeType self)
		{
			return UnitCategoryExtension.GetBiketypeCategory(self);
		}
	
        #region GetSupportedAllUnits

        // SINGLE UNITのGenreから、サポートしている全Unitを取得する
        public static IEnumerable<EtubeTuple<UnitSpec, UnitGenreRelation>> GetSupportedAllUnits(this BikeType self)
        {
            // self is ignored: every bike type gets the units of BikeType.Single's Genre, and no
            // exclusion list is applied.
            var genre = BikeType.Single.GetSupportedGenre();

            return genre.
                    GetSingleFlags().
                    SelectMany(g => g.GetSupportedUnits()).
                    DistinctBy(t => t.Item1);
        }
        #endregion

		#region Extension Method for comparison
		public static bool IsSupportedSystem(this BikeType self)
		{
			// True for exactly these three types. IsSupportedSystemOne adds Single to the same
			// set, and the two Except variants each drop one of the three.
			return self.In (BikeType.CityTrekking, BikeType.EMTB, BikeType.OtherEBike);
		}

        public static bool IsNoSupportedLangJapanese(this BikeType self)
        {
            return self.In(BikeType.OtherEBike);
        }

		public static bool IsSupportedSystemOne(this BikeType self)
		{
			return self.In (BikeType.CityTrekking, BikeType.EMTB, BikeType.OtherEBike, BikeType.Single);
		}

		public static bool IsSupportedSystemExceptEMTB(this BikeType self)
		{
			return self.In (BikeType.CityTrekking, BikeType.OtherEBike);
		}

		public static bool IsSupportedSystemExceptOtherEBike(this BikeType self)
		{
			return self.In (BikeType.CityTrekking, BikeType.EMTB);
		}
		#endregion
	}
}
