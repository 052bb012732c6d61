/*
 * Gives each component category a display label through an extension method; alias members share
 * values, so they get their target's label.
 */
namespace Torvofen.EtubeData
{
	public static class ComponentTypeExtension
	{
		public static string ToStringEx(this ComponentType type)
		{
			switch (type)
			{
				case ComponentType.Road:
					return "ROAD";

				case ComponentType.MTB:
					return "MTB";

				case ComponentType.Comfort:
					return "COMFORT";

				case ComponentType.EBike:
					return "E-BIKE";

				// Manual and undefined casts land here.
				default:
					return "Unknown";
			}
		}
	}

	public enum ComponentType
	{
		Unknown,

		Road,

		MTB,

		Comfort,

		EBike,

		Manual,

		NothingSelected = Unknown,

		MOUNTAIN = MTB,

		COMFORT = Comfort,

		E_BIKE = EBike,
	}
}
