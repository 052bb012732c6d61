namespace Torvofen.EtubeProject {
	/// <summary>
	/// Members rely on default numbering from zero; inserting one shifts every later value.
	/// </summary>
	public enum BikeViewUnitStat {
		/// <summary>
		/// No device connecting
		/// You must reset the canvas and show background image and textbox white color.
		/// </summary>
		NotConnecting,
		/// <summary>
		/// Only connecting device
		/// You must reset the canvas and show background image and fill up textbox white.
		/// </summary>
		Connecting,
		/// <summary>
		/// ST-R are connecting to left of component,the right is clear.
		/// You must reset the canvas and highlight the ST-R.
		/// </summary>
		ConnectLift,
		/// <summary>
		/// ST-R are connecting to right of component,the left is clear.
		/// You must reset the canvas and highlight the ST-R.
		/// </summary>
		ConnectingRight,
	}
}
