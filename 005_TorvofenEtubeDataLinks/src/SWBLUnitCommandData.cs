/*
 * Wraps one raw command frame exchanged with the unit: byte 0 is the group ID, byte 1 is the
 * command ID, and every later byte is a parameter. Each accessor checks the array length first, so
 * reading a short or null frame gives 0xFF, an empty array or an error flag instead of throwing.
 * Writes that do not fit are dropped.
 */
using System;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// SWBLユニットとのコマンドでやりとりするデータ
	/// </summary>
	public class SWBLUnitCommandData
	{
		#region Private Variables
		private byte[] data;
		#endregion
		#region Public Properties
		/// <summary>
		/// データ配列
		/// </summary>
		public byte[] Data
		{
			get { return data; }
			set { data = value; }
		}

		/// <summary>
		/// グループIDを表す値を取得・設定します。
		/// </summary>
		public byte GroupID
		{
			get
			{
				if (Data != null && Data.Length > 0)
				{
					return Data[0];
				}
				else
				{
					return 0xFF;
				}
			}
			set
			{
				if (Data != null && Data.Length > 0)
				{
					Data[0] = value;
				}
			}
		}

		/// <summary>
		/// コマンドIDを表す値を取得・設定します。
		/// </summary>
		public byte CommandID
		{
			get
			{
				if (Data != null && Data.Length > 1)
				{
					return Data[1];
				}
				else
				{
					return 0xFF;
				}
			}
			set
			{
				if (Data != null && Data.Length > 1)
				{
					Data[1] = value;
				}
			}
		}

		/// <summary>
		/// パラメータ列を取得。
		/// </summary>
		public byte[] Parameters
		{
			get
			{
				if (Data != null && Data.Length > 2)
				{
					byte[] bString = new byte[Data.Length - 2];
					Array.Copy(Data, 2, bString, 0, bString.Length);
					return bString;
				}
				else
				{
					return new byte[0];
				}
			}
			set
			{
				// A block is written in place only if its length equals the current parameter
				// length; any other length is ignored, so the frame size never changes here.
				if (value.Length == (Data.Length - 2))
				{
					for (int i = 0; i < value.Length; i++)
					{
						Data[2 + i] = value[i];
					}
				}
			}
		}

		/// <summary>
		/// エラーかどうかを表す値を取得します。
		/// </summary>
		public bool IsError
		{
			get {
                if (Data != null && Data.Length > 1)
                {
                    // Bit 0 of the command byte marks an error, so command 0x21 gives true and
                    // 0x20 gives false. A frame too short to hold a command byte counts as an
                    // error.
                    return ((Data[1] & 0x01) != 0);
                }
                else
                {
                    return true;
                }
            }
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// 初期値入りインスタンス生成。
		/// </summary>
		public SWBLUnitCommandData()
		{
			Data = null;
		}

		/// <summary>
		/// 初期値入りインスタンス生成。
		/// </summary>
		/// <param name="receivedData">データ</param>
		public SWBLUnitCommandData(byte[] receivedData)
		{
			Data = receivedData;
		}

		#endregion
	}
}
