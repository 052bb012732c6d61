/*
 * Picks a default BikeType for a unit, first from an exact list of model names and then, for any
 * other model, from the unit's Genre flags. That result decides whether the unit's system counts
 * as supported.
 */
using System;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    public class UnitGenreDefault
    {
        #region Fields

        #endregion Fields

        #region Methods

        /// <summary>
        /// Model names must match exactly, so any other name falls through to the Genre checks.
        /// Those flags are tested in a fixed order, so a unit flagged both ROAD11s and MTB becomes
        /// Road. When no flag matches, the result stays Single and the model and genre are written
        /// to the application log.
        /// </summary>
        public static BikeType GetUnitDefalutBikeType(Unit unit)
        {
            var bikeType = BikeType.Single;
            switch (unit.UnitSpec.ModelNo)
            {
                case "SC-M9050":
                case "SC-M9051":
                case "SC-MT800":
                case "SW-E8000-L for Shift":
                case "SW-M8050-L for Shift":
                case "SW-M9050-L for Shift":
                case "SW-M8050-R":
                case "SW-M9050-R":
                    bikeType = BikeType.MTB;
                    break;

                case "SC-S705":
                case "MU-S705":
                case "ST-S705-R":
                case "SW-S705":
                    bikeType = BikeType.UrbanCity;
                    break;

                case "SW-E6000 for Assist":
                case "SW-E6000 for Shift":
                case "SW-E6010-L for Assist":
                case "SW-E6010-L for Shift":
                case "SW-E6010-R":
                case "SW-M9050-L for Assist":
                    bikeType = BikeType.CityTrekking;
                    break;

                case "SW-E8000-L for Assist":
                case "SW-M8050-L for Assist":
                    bikeType = BikeType.EMTB;
                    break;

                default:
                    if ( unit.Genre.HasFlag( Genre.ROAD10s ) || unit.Genre.HasFlag( Genre.ROAD11s ) )
                    {
                        bikeType = BikeType.Road;
                    }
                    else if ( unit.Genre.HasFlag( Genre.MTB ) )
                    {
                        bikeType = BikeType.MTB;
                    }
                    else if ( unit.Genre.HasFlag( Genre.UrbanCity ) )
                    {
                        bikeType = BikeType.UrbanCity;
                    }
                    else if ( unit.Genre.HasFlag( Genre.CityTrekking ) )
                    {
                        bikeType = BikeType.CityTrekking;
                    }
                    else if ( unit.Genre.HasFlag( Genre.EMTB1 ) || unit.Genre.HasFlag( Genre.EMTB2 ))
                    {
                        bikeType = BikeType.EMTB;
                    }
                    else if (unit.Genre.HasFlag(Genre.OhterEBike))
                    {
                        bikeType = BikeType.OtherEBike;
                    }
                    else
                    {
                        Log.ApplicationLog($"GetUnitDefalutBikeType : {unit.UnitSpec.ModelNo} - {unit.Genre}");
                    }
                    break;
            }
            return bikeType;
        }

        /// <summary>
        /// True only for CityTrekking, EMTB and OtherEBike; Road, MTB, UrbanCity and Single give
        /// false.
        /// </summary>
        public static bool IsSupportedSystem(Unit unit)
        {
            return GetUnitDefalutBikeType(unit).In(BikeType.CityTrekking, BikeType.EMTB, BikeType.OtherEBike);
        }

        #endregion Methods
    }
}
