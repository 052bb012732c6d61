/*
 * Carries one received command frame to subscribers of the data link's command delegate.
 */
using System;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// SWBLユニットとのコマンドでやりとりするデータの情報
	/// </summary>
	public class SWBLUnitCommandEventArgs : EventArgs
	{
		#region Private Variables
		private SWBLUnitCommandData receivedData;
		#endregion
		#region Public Properties
		/// <summary>
		/// パラメータ
		/// </summary>
		public SWBLUnitCommandData ReceivedData
		{
			get { return receivedData; }
			set { receivedData = value; }
		} 
		#endregion
		#region Public Methods
		public SWBLUnitCommandEventArgs()
		{
			// The default holds an empty switch-input frame with null data, so its readers see
			// 0xFF values and IsError true.
			ReceivedData = new SwitchInputCommandData();
		}

		public SWBLUnitCommandEventArgs(SWBLUnitCommandData receivedData)
		{
			ReceivedData = receivedData;
		}
		#endregion
	}
}
