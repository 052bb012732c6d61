/*
 * Holds fixed integer pixel positions, heights, widths and gaps as compile-time constants for
 * drawing a chart; the class has no state or methods, so any change here moves every drawing that
 * reads these values.
 */
namespace Torvofen.EtubeProject {
	public static class ChartDrawCoordinate {
		public const int StartX = 8;
		public const int StartY = 36;
		public const int Height1 = 52;
		public const int Height2 = 79;
		public const int Height3 = 129;
		/// <summary>
		/// Same value as Height4.
		/// </summary>
		public const int HeightExtension = 13;
		public const int Height4 = 13; // Height of group Ehome module when installing.
		public const int Space1 = 7;
		public const int Space2 = 31;
		public const int HomeWidth1 = 152;
		public const int HomeWidth2 = 177;
		public const int HomeWidthExtension = 38;
		public const int UnitWidth1 = 161;
		public const int UnitWidth2 = 338;
		public const int UnitBeginX = 192;
		/// <summary>
		/// Lies 177 to the right of UnitBeginX, the same amount as HomeWidth2.
		/// </summary>
		public const int UnitRigntX = 369;
		public const int LineLeft = 272;
		public const int LineCenter = 360;
		public const int LineRight = 449;
		public const int StSwRightX = 355;		//iWish特有
	}
}
