/*
 * Holds constant integer X and Y positions, box and panel heights, and line start points used for
 * placing unit images; none of these values change at run time.
 */
namespace Torvofen.EtubeProject {
	/// <summary>
	/// BikeViewControl画面X座標の基準
	/// </summary>
	public static class UnitImageCoordinate {
		public const int locationX1 = 191;
		public const int locationX2 = 370;
		/// <summary>
		/// Equal to ChartDrawCoordinate.StSwRightX, which is also 355.
		/// </summary>
		public const int locationX3 = 355;
		public const int locationXL = 275;
		public const int locationY = 44;
		public const int locationOneBox = 110;
		public const int locationOneBoxS = 83;
		public const int locationPanelH1 = 34;
		public const int locationPanelH2 = 47;
		public const int locationPanelH3 = 72;
		public const int lineStartPtX1 = 132;
		public const int lineStartPtY1 = 28;
		public const int lineStartPtX2 = 73;
		public const int lineStartPtY2 = 39;
		public const int lineStartPtY3 = 64;
	}
}
