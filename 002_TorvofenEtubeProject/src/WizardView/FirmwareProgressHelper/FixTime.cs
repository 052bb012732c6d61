namespace Torvofen.EtubeProject.WizardView.FirmwareProgressHelper
{
	/// <summary>
	/// ハードウェアの特性から一定秒数ウェイトを行う必要がある場合の  秒数を定義する
	/// なお、ここに記述がない箇所については、 
	/// ProgressWeightなどのクラスで重み付けを計算するなどして対応する
	/// </summary>
	public static class FixTime
	{
		/// <summary>
		/// PnPRetry：送信間隔時間の待機秒数
		/// </summary>
		public class PnPRetry
		{
			/// <summary>PnPRetry：PnPリトライ系のWaitをすべて足した時間</summary>
			public const int All = 5;
		}
	}
}
