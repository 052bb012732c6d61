/*
 * Reads a switch-input frame: the command byte, then byte 2, which splits into a switch type in
 * the high nibble and a switch number in the low nibble.
 */
namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// SWBLユニットとの入力コマンドでやりとりするデータ
	/// </summary>
	public class SwitchInputCommandData : SWBLUnitCommandData
	{
		#region Public Properties

		/// <summary>
		/// 入力コマンド番号
		/// </summary>
		public byte InputCommandNo
		{
			get
			{
				if (Data != null && Data.Length > 2)
				{
					// A parameter byte must be present even though only byte 1 is read, so a
					// two-byte frame gives 0xFF.
					return Data[1];
				}
				else
				{
					return 0xFF;
				}
			}
		}

		/// <summary>
		/// スイッチの種類
		/// </summary>
		public byte SwitchType
		{
			get
			{
				if (Data != null && Data.Length > 2)
				{
					// The nibble is kept in place, not shifted: byte 0x23 gives type 0x20 and
					// number 0x03. A real type never has its low bits set, so 0xFF stays distinct
					// from any real value.
					return (byte)(Data[2] & 0xF0);
				}
				else
				{
					return 0xFF;
				}
			}
		}

		/// <summary>
		/// スイッチ番号
		/// </summary>
		public byte SwitchNo
		{
			get
			{
				if (Data != null && Data.Length > 2)
				{
					return (byte)(Data[2] & 0x0F);
				}
				else
				{
					return 0xFF;
				}
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// 初期値入りインスタンス生成。
		/// </summary>
		public SwitchInputCommandData()
			: base()
		{
		}

		/// <summary>
		/// 初期値入りインスタンス生成。
		/// </summary>
		/// <param name="receivedData">データ</param>
		public SwitchInputCommandData(byte[] receivedData)
			: base(receivedData)
		{
		}

		/// <summary>
		/// 初期値入りインスタンス生成。
		/// </summary>
		/// <param name="commandData">コマンドデータ</param>
		public SwitchInputCommandData(SWBLUnitCommandData commandData)
			: this(commandData.Data)
		{
		}

		#endregion
	}
}
