/*
 * Holds one hardware generation of a unit: its generation number, board number, bootloader
 * version, and firmware series and unit numbers.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// ユニットの世代情報
	/// </summary>
	public class UnitGenerationInfo
	{
		#region Public Properties
		/// <summary>
		/// 世代番号
		/// </summary>
		public int GenerationNo { get; internal set; }

		/// <summary>
		/// 基板番号
		/// </summary>
		public byte SubstrateNo { get; internal set; }

		/// <summary>
		/// ブートローダーのバージョン
		/// </summary>
		public BootloaderVersion BootloaderVersion { get; internal set; }

		/// <summary>
		/// シリーズ番号
		/// </summary>
		private byte firmwareSeriesNo=0;
		public byte FirmwareSeriesNo
		{
			get
			{
				return firmwareSeriesNo;
			}

			// Records that a value was assigned, so an explicit 0 can be told apart from the
			// default 0.
			internal set
			{
				IsFirmwareSeriesNoSet = true;
				firmwareSeriesNo = value;
			}
		}

		/// <summary>
		/// 製品番号
		/// </summary>
		private byte firmwareUnitNo=0;
		public byte FirmwareUnitNo
		{
			get
			{
				return firmwareUnitNo;
			}

			internal set
			{
				IsFirmwareUnitNoSet = true;
				firmwareUnitNo = value;
			}
		}

		/// <summary>
		/// These stay false until the matching setter runs, and only this class can set them.
		/// </summary>
		internal bool IsFirmwareSeriesNoSet { get; private set; }
		internal bool IsFirmwareUnitNoSet { get; private set; }
		#endregion
	}
}
