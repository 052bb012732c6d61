/*
 * Holds one model's firmware update settings and picks the newest set of firmware files to
 * install. GetNewestUpdateFileSet chooses a path by which specs are set: a pair of MSP chip specs
 * is checked first, otherwise a DCAS spec drives a path that can add boot patch, wireless chip or
 * Renesas files. The shorter overloads fill in an accept-all filter and ask for the boot patch.
 * FirmwareFileManager does the file lookups. A null result means no usable set was found.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
	public class FirmwareSpec
	{
		/// <summary>
		/// Groups the Renesas file spec with a write address, timeouts and a retry limit. Only
		/// FileSpec is read in this file.
		/// </summary>
		public class RenesasFirmwareSpec
		{
			public FirmwareFileSpec FileSpec { get; internal set; }
			public uint WriteAddress { get; internal set; }
			public int UpdateStateTimeout { get; internal set; }
			public int StartTimeout { get; internal set; }
			public int WriteAddressSetTimeout { get; internal set; }
			public int CheckSumTimeout { get; internal set; }
			public int WaitAfterWrite { get; internal set; }
			public int FinishTimeout { get; internal set; }
			public int ResetTimeout { get; internal set; }
			public int MaxRetryCount { get; internal set; }

			/// <summary>
			/// Passes false where the update-set path passes isPrototype, and applies no checker
			/// filter.
			/// </summary>
			public GenerationFirmwareFileSet GetNewestDcasFileSet()
			{
				return FirmwareFileManager.GetNewestFileSet(this.FileSpec.BaseFileName, false, this.FileSpec.UnitGenerationNoes);
			}
		}

		/// <summary>
		/// Its FileSpec must supply at least three DownloadFileName entries, because the wireless
		/// lookup below reads indexes 0, 1 and 2.
		/// </summary>
		public class WirelessChipFirmwareSpec
		{
			public FirmwareFileSpec FileSpec { get; internal set; }
			public int UpdateStateTimeout { get; internal set; }
		}

		public int Order { get; internal set; }

		public int MaxPacketSize { get; internal set; }

		public FirmwareVersion RequiredMinimumVersion { get; internal set; }

		public FirmwareFileSpec DcasFileSpec { get; internal set; }
		public RenesasFirmwareSpec RenesasSpec { get; internal set; }

		public FirmwareFileSpec BootPatchSpec { get; internal set; }

		public WirelessChipFirmwareSpec WirelessChipSpec { get; internal set; }

		public FirmwareFileSpec MspIc1FileSpec { get; internal set; }
		public FirmwareFileSpec MspIc2FileSpec { get; internal set; }

		public FirmwareSpec()
		{
			this.MaxPacketSize = 64;
			// Gives RequiredMinimumVersion a default instance, so it is non-null unless a caller
			// reassigns it.
			this.RequiredMinimumVersion = new FirmwareVersion();
		}

		/// <summary>
		/// 最新バージョンのファイルをまとめたUpdateFileSetを取得する
		/// </summary>
		/// <param name="isPrototype">プロトタイプか否か</param>
		/// <returns>最新バージョンのファイルをまとめたUpdateFileSet</returns>
		public UpdateFirmwareFileSet GetNewestUpdateFileSet(bool isPrototype)
		{
			// Same as the two-flag overload with isGetBootPatch set to true.
			return GetNewestUpdateFileSet(isPrototype, true);
		}

		/// <summary>
		/// 最新バージョンのファイルをまとめたUpdateFileSetを取得する
		/// </summary>
		/// <param name="isPrototype">プロトタイプか否か</param>
		/// <param name="isGetBootPatch">BootPatchファイルを取得するか否か</param>
		/// <returns>最新バージョンのファイルをまとめたUpdateFileSet</returns>
		public UpdateFirmwareFileSet GetNewestUpdateFileSet(bool isPrototype, bool isGetBootPatch)
		{
			// The checker accepts every file set, so only version and generation choose the
			// result.
			return GetNewestUpdateFileSet(_ => true, isPrototype, isGetBootPatch);
		}

		/// <summary>
		/// 最新バージョンのファイルをまとめたUpdateFileSetを取得する
		/// </summary>
		/// <param name="checker">該当するファイルセットかを判定する処理</param>
		/// <param name="isPrototype">プロトタイプか否か</param>
		/// <param name="isGetBootPatch">BootPatchファイルを取得するか否か</param>
		/// <returns>最新バージョンのファイルをまとめたUpdateFileSet</returns>
		public UpdateFirmwareFileSet GetNewestUpdateFileSet(Func<GenerationFirmwareFileSet, bool> checker, bool isPrototype, bool isGetBootPatch)
		{
			//MSPファイルチェック
			if (this.MspIc1FileSpec != null && this.MspIc2FileSpec != null)
			{
				var mspIc1 = FirmwareFileManager.GetNewestFileSet(this.MspIc1FileSpec.BaseFileName, isPrototype, checker, this.MspIc1FileSpec.UnitGenerationNoes);
				var mspIc2 = FirmwareFileManager.GetNewestFileSet(this.MspIc2FileSpec.BaseFileName, isPrototype, checker, this.MspIc2FileSpec.UnitGenerationNoes);
				// Both MSP sets must be found. If either is missing, the method drops to the final
				// null and does not try the DCAS path, even when DcasFileSpec is set.
				if (mspIc1 != null && mspIc2 != null)
				{
					UpdateFirmwareFileSet ret = new UpdateFirmwareFileSet();
					ret.Add(FirmwareFileType.MspIc1, mspIc1);
					ret.Add(FirmwareFileType.MspIc2, mspIc2);
					return ret;
				}
			}
			else if (this.DcasFileSpec != null)
			{
				UpdateFirmwareFileSet ret = new UpdateFirmwareFileSet();

				if (isGetBootPatch && this.BootPatchSpec != null)
				{
					var bootPatch = FirmwareFileManager.GetNewestFileSet(FirmwareFileManager.GetBootPatchFileName(this.BootPatchSpec.BaseFileName), null, checker, this.BootPatchSpec.UnitGenerationNoes);

					// With more than one unit generation, the boot-identifier file is also looked
					// up. If the main boot patch is missing, that set is used whole. Otherwise
					// only its extGen generation is merged into the main set.
					if (this.BootPatchSpec.UnitGenerationNoes.Count() > 1)
					{
						var bootIdoentifierFileName = FirmwareFileManager.GetBootPatchFileName(BootPatchGeneration.GetBootIdentifier(this.BootPatchSpec.BaseFileName));
						var extendsBootPatch = FirmwareFileManager.GetNewestFileSet(bootIdoentifierFileName, null, checker, this.BootPatchSpec.UnitGenerationNoes);

						if (extendsBootPatch != null)
						{
							if (bootPatch == null)
							{
								bootPatch = extendsBootPatch;
							}
							else
							{
								int extGen = BootPatchGeneration.GetGeneration(bootIdoentifierFileName, false);
								bootPatch.Add(extGen, extendsBootPatch.Get(extGen));
							}
						}
					}

					// A missing boot patch does not stop the update. The set is simply left out.
					if (bootPatch != null)
					{
						ret.Add(FirmwareFileType.BootPatch, bootPatch);
					}
				}

				if (this.RenesasSpec == null)
				{
					// DCASパッチファイル
					var dcas = FirmwareFileManager.GetNewestFileSet(this.DcasFileSpec.BaseFileName, isPrototype, checker, this.DcasFileSpec.UnitGenerationNoes);

					// Set to true if the DCAS set or the full wireless triple is found. If neither
					// is found the method returns null and drops any boot patch already added.
					var wired = false;
					if (dcas != null)
					{
						ret.Add(FirmwareFileType.DcasApplication, dcas);
						wired = true;
					}

					// 無線通信チップファイル
					if (this.WirelessChipSpec != null)
					{
						// The indexes map as follows: 2 is the application, 0 the boot loader and
						// 1 the soft device. All three use the DCAS spec's generation numbers, and
						// all three must be found before any is added.
						var wireless = FirmwareFileManager.GetNewestFileSet(this.WirelessChipSpec.FileSpec.DownloadFileName[2], null, checker, this.DcasFileSpec.UnitGenerationNoes);
						var wirelessMaster = FirmwareFileManager.GetNewestFileSet(this.WirelessChipSpec.FileSpec.DownloadFileName[0], null, checker, this.DcasFileSpec.UnitGenerationNoes);
						var wirelessSlave = FirmwareFileManager.GetNewestFileSet(this.WirelessChipSpec.FileSpec.DownloadFileName[1], null, checker, this.DcasFileSpec.UnitGenerationNoes);

						if (wireless != null && wirelessMaster != null && wirelessSlave != null)
						{
							ret.Add(FirmwareFileType.Application, wireless);
							ret.Add(FirmwareFileType.BootLoader, wirelessMaster);
							ret.Add(FirmwareFileType.SoftDevice, wirelessSlave);
							wired = true;
						}
					}

					return wired ? ret : null;
				}
				else
				{
					// DCASパッチファイル
					var dcasList = FirmwareFileManager.GetAllFileSet(this.DcasFileSpec.BaseFileName, isPrototype, checker, this.DcasFileSpec.UnitGenerationNoes);

					// ルネサスパッチファイル
					var renesasList = FirmwareFileManager.GetAllFileSet(this.RenesasSpec.FileSpec.BaseFileName, isPrototype, checker, this.RenesasSpec.FileSpec.UnitGenerationNoes)
										.OrderBy(ffs => ffs.Version.ToInteger()).Reverse();

					// Set to true when any DCAS or Renesas file set is at or above the
					// assist-pattern required version. This selects between independent newest
					// picks and version-matched pairing.
					bool isVersion3_0_0 = false;
					dcasList.ForEach(f =>
						{
							if (f.Version.ToInteger() >= CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger())
							{
								isVersion3_0_0 = true;
							}
						});
					renesasList.ForEach(f =>
						{
							if (f.Version.ToInteger() >= CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger())
							{
								isVersion3_0_0 = true;
							}
						});

					Dictionary<int, GenerationFirmwareFileSet> dcasDic = new Dictionary<int, GenerationFirmwareFileSet>();

					// Here the newest of each kind is added on its own, with no version match.
					// Either kind may be missing, so ret can hold only a boot patch or nothing and
					// is still returned, not null.
					if (isVersion3_0_0)
					{
						int dcasNewest = 0;
						if(dcasList.Count() > 0)
						{
							dcasNewest = dcasList.Max(f => f.Version.ToInteger());
							ret.Add(FirmwareFileType.DcasApplication, dcasList.Where(f => f.Version.ToInteger() == dcasNewest).First());
						}
						int renesasNewest = 0;
						if(renesasList.Count() > 0)
						{
							renesasNewest = renesasList.Max(f => f.Version.ToInteger());
							ret.Add(FirmwareFileType.RenesasApplication, renesasList.Where(f => f.Version.ToInteger() == renesasNewest).First());
						}
						return ret;
					}
					else
					{
						// Keys the DCAS sets by integer version. Dictionary.Add throws if two DCAS
						// sets share a version.
						foreach (var i in dcasList)
						{
							dcasDic.Add(i.Version.ToInteger(), i);
						}
						// renesasList is sorted newest first, so the first Renesas version also
						// present in DCAS wins. For example, DCAS versions {120, 130} and Renesas
						// versions {140, 130, 120} give the 130 pair.
						foreach (var i in renesasList)
						{
							int version = i.Version.ToInteger();
							
							{
								if (dcasDic.ContainsKey(version))
								{
									ret.Add(FirmwareFileType.DcasApplication, dcasDic[version]);
									ret.Add(FirmwareFileType.RenesasApplication, i);
									return ret;
								}
							}
						}
						// Returned when no version is shared. Any boot patch that was already
						// collected is dropped.
						return null;
					}
				}
			}

			// Reached when the MSP pair is incomplete, or when neither the MSP pair nor a DCAS
			// spec is configured.
			return null;
		}
	}
}
