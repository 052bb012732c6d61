namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// SWBLユニットとのブレーキレベルコマンドでやりとりするデータ
	/// </summary>
	public class BrakeLevelCommandData : SWBLUnitCommandData
	{
		#region Public Properties

		/// <summary>
		/// ブレーキレベル
		/// </summary>
		public byte BrakeLevel
		{
			get
			{
				// Short or null data returns 0, not 0xFF like the other getters, so it cannot be
				// told apart from a real level 0.
				if (Data != null && Data.Length > 2)
				{
					return Data[2];
				}
				else
				{
					return 0x00;
				}
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// 初期値入りインスタンス生成。
		/// </summary>
		public BrakeLevelCommandData()
			: base()
		{
		}

		/// <summary>
		/// 初期値入りインスタンス生成。
		/// </summary>
		/// <param name="receivedData">データ</param>
		public BrakeLevelCommandData(byte[] receivedData)
			: base(receivedData)
		{
		}

		/// <summary>
		/// 初期値入りインスタンス生成。
		/// </summary>
		/// <param name="commandData">コマンドデータ</param>
		public BrakeLevelCommandData(SWBLUnitCommandData commandData)
			: this(commandData.Data)
		{
		}

		#endregion
	}
}
