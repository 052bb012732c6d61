namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// SWBLユニットのデータリンク層です。
	/// </summary>
	public class SWBLUnitDataLink
	{

		#region イベント定義

		/// <summary>
		/// 受信データを通知するための、デリゲートです。
		/// </summary>
		/// <param name="sender">起動オブジェクト</param>
		/// <param name="e">ユニットコマンド関連情報</param>
		public delegate void SWBLUnitCommandDelegate(object sender, SWBLUnitCommandEventArgs e);

		#endregion

	}
}
