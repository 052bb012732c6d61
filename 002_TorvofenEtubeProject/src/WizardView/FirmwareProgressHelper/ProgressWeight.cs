namespace Torvofen.EtubeProject.WizardView.FirmwareProgressHelper
{
	/// <summary>
	/// 親機・中継器 書き込み時 プログレス進度 案分データ
	/// </summary>

	public static class ProgressWeight
	{
		#region プログレスバー重み付け 要素
		/// <summary>
		/// Common：1Byte送信あたりの処理時間重み付け（BAUのPICライター DCAS書き込み）
		/// </summary>
		public const int SendDCASDataPerByte = 1;

		/// <summary>
		/// 1Byte送信あたりの処理時間重み付け（RENESASのPICライター DCAS書き込み）
		/// </summary>
		public const int SendRenesasDataPerByte = 2;

		/// <summary>
		/// 書き込み後ユニットが安定するようにする待機時間の重み付け
		/// </summary>
		public const int SleepAfterUpdate = 0;

		/// <summary>PnPRetry</summary>
		public class PnPRetry
		{
			/// <summary>PnPRetry：応答間隔時間の重み付け</summary>
			public const int Reply = 1024;

			/// <summary>PnPRetry：SlotNo読み込み重み付け</summary>
			public const int SlotNoReload = 1024;

			/// <summary>PnPRetry：モデルNo読み込み重み付け</summary>
			public const int ModelNoReload = 1024;
		}

		/// <summary>Renesas PIC</summary>
		public class Renesas
		{
			/// <summary>PnPRetry：終了時に書き込みアドレスなどの認識するための待機時間の重み付け</summary>
			public const int WriteAddressSet = 1024;
			/// <summary>PnPRetry：終了時のユニット検出と終了処理の待機時間の重み付け</summary>
			public const int Finish = WriteAddressSet;
		}
		#endregion
	}
}
