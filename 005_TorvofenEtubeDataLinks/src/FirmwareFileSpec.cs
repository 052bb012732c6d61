/*
 * Describes the firmware file for one unit type and picks the generation entry that matches a
 * connected device, either by board number or by bootloader version. The generation list is the
 * single source: the number arrays and IsDcas2i are projected from it on each read.
 */
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// ファームウェアファイルの仕様
	/// </summary>
    
	public class FirmwareFileSpec
	{
		#region Public Properties
		/// <summary>
		/// ファームウェアファイル名
		/// </summary>
		public string BaseFileName { get; internal set; }

		/// <summary>
		/// DCAS ダウンロードファイル名
		/// </summary>
		public string[] DownloadFileName { get; internal set; }

		/// <summary>
		/// ユニットの世代情報
		/// </summary>
		public IEnumerable<UnitGenerationInfo> UnitGenerationSpecs { get; internal set; }

		/// <summary>
		/// ユニットの世代番号
		/// </summary>
		public int[] UnitGenerationNoes
		{
			get
			{
				// ToArray builds a new array on each read, so changing the result does not touch
				// the generation list.
				return UnitGenerationSpecs.Select(s => s.GenerationNo).ToArray();
			}
		}

		/// <summary>
		/// ユニットの世代基板番号
		/// </summary>
		public byte[] UnitSubstrateNoes
		{
			get
			{
				return UnitGenerationSpecs.Select(s => s.SubstrateNo).ToArray();
			}
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// ユニットの世代情報の取得(デバイスの情報から)
		/// </summary>
		/// <param name="blVersion">ブートローダーデバイスバージョン</param>
		/// <param name="substrateNo">基板番号</param>
		/// <param name="isSubstrate">true:基板番号で判断 false:ブートローダーデバイスバージョンで判断</param>
		/// <returns>該当するユニットの世代情報</returns>
		public UnitGenerationInfo GetTargetUnitGenerationInfo(BootloaderVersion blVersion, byte substrateNo, bool isSubstrate)
		{
			if (UnitGenerationSpecs == null)
			{
				return null;
			}

			UnitGenerationInfo ret = null;
			// The board-number loop has no break, so if several entries share a board number, the
			// last one in list order is returned; no match gives null.
			if (isSubstrate)
			{
				foreach (UnitGenerationInfo genSpec in UnitGenerationSpecs)
				{
					if (substrateNo == genSpec.SubstrateNo)
					{
						ret = genSpec;
					}
				}
			}
			else
			{
				foreach (UnitGenerationInfo genSpec in UnitGenerationSpecs)
				{
					// Relies on entries being in ascending bootloader order. For example, with
					// entry versions 0, 2 and 5, a device at 3 gets the entry for 2, and a device
					// below the first entry gets null.
					if (blVersion.ToInteger() < genSpec.BootloaderVersion.ToInteger())
					{
						break;
					}
					ret = genSpec;
				}
			}
			return ret;
		}

		/// <summary>
		/// 2iかどうかの判定
		/// </summary>
		public bool IsDcas2i
		{
			get
			{
				return UnitGenerationNoes.Max() >= 3;
			}
		}
		#endregion
	}

}
