/*
 * Picks a default bike type for one unit: listed model numbers map directly, otherwise genre flags
 * decide in fixed priority, and an unmatched genre is logged and returns BikeType.Unknown.
 */
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView {
	public class SingleUnitWizard {
		public static BikeType GetUnitDefalutBikeType(Unit unit) {
			BikeType defalutIndex = BikeType.Unknown;
			// Exact, case-sensitive match on the model number; a listed model wins over whatever
			// its genre flags say.
			switch (unit.UnitSpec.ModelNo) {
				//公路车
				case "SC-M9050":
				case "SW-M9050-L":
				case "SW-M9050-R":
					defalutIndex = BikeType.MTB;
					break;
				case "SC-S705":
				case "MU-S705":
				case "ST-S705":
				case "SW-S705":
					defalutIndex = BikeType.UrbanCity;
					break;
				//电助力
				case "SW-E6000 for Assist":
				case "SW-E6000 for Shift":
					defalutIndex = BikeType.CityTrekking;
					break;
				default:
					// First matching branch wins, so a unit flagged both ROAD11s and MTB becomes
					// Road.
					if (unit.Genre.HasFlag(Genre.ROAD10s) || unit.Genre.HasFlag(Genre.ROAD11s)) {
						defalutIndex = BikeType.Road;
					} else if (unit.Genre.HasFlag(Genre.MTB)) {
						defalutIndex = BikeType.MTB;
					} else if (unit.Genre.HasFlag(Genre.UrbanCity)) {
						defalutIndex = BikeType.UrbanCity;
					} else if (unit.Genre.HasFlag(Genre.CityTrekking) || unit.Genre.HasFlag(Genre.EMTB1)) {
						defalutIndex = BikeType.CityTrekking;
					} else {
						Log.ApplicationLog(string.Format("{0}", unit.Genre));
					}
					break;
			}
			return defalutIndex;
		}
	}
}
