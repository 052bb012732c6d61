/*
 * Answers firmware questions for units: which firmware file fits a unit's bootloader or substrate,
 * whether an update file set is complete and mutually compatible, which unit generations each
 * firmware base file name needs, and what firmware or bootloader version an IC on a slot reports.
 * Two lookup tables keyed by series, unit and file type are rebuilt from FirmwareFileManager's
 * newest file sets each time that manager raises Updated, and GetFirmwareFileFromBootloaderInfo
 * reads only those tables. Until the first Updated event the tables are empty and every lookup
 * returns null. The check methods build lists of valid files, invalid files and missing generation
 * numbers. The version queries send a unit command and decode the reply bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    public static class FirmwareFileUtil
    {
        #region 項目一覧

        /// <summary>
        /// Integer form of version 3.0.0. CheckFirmwareFiles compares the update set's version
        /// against it to decide whether DCAS and Renesas files must each be checked for
        /// compatibility with the other.
        /// </summary>
        public static readonly int NewSequenceFWVersion = new FirmwareVersion(3, 0, 0).ToInteger();

        /// <summary>
        /// Lazily built cache for GetRequiredUnitGenerations. It stays null until the first call
        /// and is then kept and returned as is.
        /// </summary>
        private static IDictionary<string, IEnumerable<int>> requiredUnitGenerations = null;

        /// <summary>
        /// Maps a MakeKey key to (bootloader version, file) pairs. UpdateInfoToFwFilesDb sorts them
        /// by file Version and then by bootloader version, both descending, so the first match in a
        /// scan is the newest usable file.
        /// </summary>
        private static readonly IDictionary<uint, IEnumerable<EtubeTuple<BootloaderVersion, FirmwareFile>>> blInfoToFwFiles
            = new Dictionary<uint, IEnumerable<EtubeTuple<BootloaderVersion, FirmwareFile>>>();

        /// <summary>
        /// Maps a MakeKey key to (substrate number, file) pairs. UpdateInfoToFwFilesDb sorts them
        /// by MiconGenerationNo and then by substrate number, both descending.
        /// </summary>
        private static readonly IDictionary<uint, IEnumerable<EtubeTuple<byte, FirmwareFile>>> subInfoToFwFiles = 
            new Dictionary<uint, IEnumerable<EtubeTuple<byte, FirmwareFile>>>();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Runs once, before the class is first used. It hooks the manager's Updated event so both
        /// lookup tables are refilled after every change to the firmware files.
        /// </summary>
        static FirmwareFileUtil()
        {
            FirmwareFileManager.Updated += (sender, e) =>
            {
                UpdateInfoToFwFilesDb();
            };
        }

        #endregion

        #region メソッド

        /// <summary>
        /// Groups generation numbers by base file name across the DCAS specs and the Renesas file
        /// specs of all units. When two units share a base name, their generation lists are merged
        /// with Union, so each number appears once. The result is built on the first call and the
        /// same dictionary is returned on every later call.
        /// </summary>
        public static IDictionary<string, IEnumerable<int>> GetRequiredUnitGenerations()
        {
            if (requiredUnitGenerations != null)
            {
                return requiredUnitGenerations;
            }

            requiredUnitGenerations = new Dictionary<string, IEnumerable<int>>();

            var specs1 = Unit.AllSpecs.Where(s => s.Firmware != null && s.Firmware.DcasFileSpec != null).Select(s => s.Firmware.DcasFileSpec);
            var specs2 = Unit.AllSpecs.Where(s => s.Firmware != null && s.Firmware.RenesasSpec != null).Select(s => s.Firmware.RenesasSpec.FileSpec);

            var fileSpecs = specs1.Concat(specs2);

            foreach (FirmwareFileSpec spec in fileSpecs)
            {
                // Begins from the numbers already gathered for this base name, or from an empty
                // sequence, so that later specs add to the entry instead of replacing it.
                IEnumerable<int> genNos = null;
                if (requiredUnitGenerations.ContainsKey(spec.BaseFileName))
                {
                    genNos = requiredUnitGenerations[spec.BaseFileName];
                }
                else
                {
                    genNos = Enumerable.Empty<int>();
                }

                var requiredUnitGenNos = spec.UnitGenerationSpecs.Select(info => info.GenerationNo);
                requiredUnitGenerations[spec.BaseFileName] = genNos.Union(requiredUnitGenNos);
            }

            return requiredUnitGenerations;
        }
        
        /// <summary>
        /// Picks the firmware file to use for a unit from the lookup tables. A bootloader at or
        /// above the substrate-number threshold selects by exact substrate match, except on the
        /// St6770L series/unit pair, which always uses the bootloader-version path. Returns null
        /// when the key has no entry or no pair matches.
        /// </summary>
        public static FirmwareFile GetFirmwareFileFromBootloaderInfo(byte seriesNo, byte unitNo, FirmwareFileType fileType, byte SubstrateNo, BootloaderVersion blVersion)
        {
            var key = MakeKey(seriesNo, unitNo, fileType);

            if (blVersion.ToInteger() >= CompatibilityConfig.RequiredBootloaderVersion_SubstrateNo.ToInteger() &&
                (seriesNo != St6770LUnit.Spec.SeriesNo || unitNo != St6770LUnit.Spec.UnitNo))
            {
                // The list is sorted by MiconGenerationNo descending. If several files share this
                // substrate number, the one with the highest micon generation is returned.
                if (subInfoToFwFiles.ContainsKey(key))
                {
                    foreach (var t in subInfoToFwFiles[key])
                    {
                        if (t.Item1 == SubstrateNo)
                        {
                            return t.Item2;
                        }
                    }
                }
            }
            else
            {
                if (blInfoToFwFiles.ContainsKey(key))
                {
                    foreach (var t in blInfoToFwFiles[key])
                    {
                        // The list runs newest file first, so the first file whose required
                        // bootloader version is at or below the unit's own is the newest one the
                        // unit can take. Example: entries needing 2.0 and then 1.0, unit at 1.5,
                        // returns the second.
                        if (t.Item1.ToInteger() <= blVersion.ToInteger())
                        {
                            return t.Item2;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Checks boot-patch files for a single substrate. Returns null when the spec has no boot
        /// patch, so callers must handle null. Only the generation derived from substrateNo is
        /// checked.
        /// </summary>
        public static FirmwareFileCheckResult BootPatchCheckFirmwareFiles(FirmwareSpec fwSpec, UpdateFirmwareFileSet uffs, int substrateNo)
        {
            if (fwSpec.BootPatchSpec != null)
            {
                List<FirmwareFile> validFiles = new List<FirmwareFile>();
                List<FirmwareFile> invalidFiles = new List<FirmwareFile>();
                List<int> notFoundgenNoes = new List<int>();
                var spec0 = fwSpec.BootPatchSpec;
                var set0 = uffs[FirmwareFileType.BootPatch];

                foreach (var info in spec0.UnitGenerationSpecs)
                {
                    // Turns the substrate number into a generation number. Values of 1 or less are
                    // reduced by one, so 1 maps to 0 and 0 maps to -1. Larger values map to
                    // themselves, so 3 maps to 3. Every other generation is skipped.
                    if (info.GenerationNo != (substrateNo <= 1 ? substrateNo - 1 : substrateNo))
                    {
                        continue;
                    }

                    var file0 = set0 != null ? set0.Get(info.GenerationNo) : null;
                    var existChk0 = false;
                    var verCompChk0 = false;
                    if (file0 != null && File.Exists(file0.FilePath))
                    {
                        existChk0 = true;
                        // A boot-patch file that exists counts as valid only if its
                        // MiconGenerationNo equals the substrate number. Otherwise it is added to
                        // the invalid list below.
                        verCompChk0 = file0.MiconGenerationNo == substrateNo;

                        if (verCompChk0) validFiles.Add(file0);
                    }
                    else
                    {
                        notFoundgenNoes.Add(info.GenerationNo);
                    }

                    if (existChk0 && !verCompChk0)
                    {
                        invalidFiles.Add(file0);
                    }
                }
                FirmwareFileCheckResult ret = new FirmwareFileCheckResult
                {
                    ValidFiles = validFiles,
                    InvalidFiles = invalidFiles,
                    NotFoundGenNoes = notFoundgenNoes
                };
                return ret;
            }
            else return null;
        }

        /// <summary>
        /// Checks every generation of the DCAS spec against the update set and sorts each file into
        /// valid, invalid or missing. Specs that have an MSP IC1 file spec are handed to the
        /// power-meter variant instead.
        /// </summary>
        public static FirmwareFileCheckResult CheckFirmwareFiles(FirmwareSpec fwSpec, UpdateFirmwareFileSet uffs)
        {
            if (fwSpec.MspIc1FileSpec != null)
            {
                return PowerMeterCheckFirmwareFiles(fwSpec, uffs);
            }

            // A file with embedded info must carry the series and unit numbers the generation
            // expects. A file without it is accepted only when the set version is below the
            // assist-pattern threshold, so newer sets must embed the info.
            Func<FirmwareFile, UnitGenerationInfo, FirmwareVersion, bool> checkFwFile = (f, ugi, version) =>
            {
                if (f.IsIncludeEmbedInfo)
                {
                    var seriesNoCheck = f.SeriesNo == ugi.FirmwareSeriesNo;
                    var unitNoCheck = f.UnitNo == ugi.FirmwareUnitNo;
                    return seriesNoCheck && unitNoCheck;
                }
                else
                {
                    if (version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger())
                    {
                        return true;
                    }
                    return false;
                }
            };

            // The first file passes only if its MiconVersion is at least the other file's
            // CompatibleVersion. A missing partner fails the check, so a pair with one file absent
            // can never both be valid.
            Func<FirmwareFile, FirmwareFile, bool> checkMiconCompatibility = (check1, check2) =>
            {
                if (check1 == null || check2 == null)
                    return false;
                return check1.MiconVersion.ToInteger() >= check2.CompatibleVersion.ToInteger();
            };

            List<FirmwareFile> validFiles = new List<FirmwareFile>();
            List<FirmwareFile> invalidFiles = new List<FirmwareFile>();
            List<int> notFoundgenNoes = new List<int>();
            var spec0 = fwSpec.DcasFileSpec;
            // Nothing here reads spec1. The Renesas side depends only on set1 and on whether the
            // set contains the Renesas type.
            var spec1 = uffs.ContainsFileType(FirmwareFileType.Renesas) ? fwSpec.RenesasSpec.FileSpec : null;

            var set0 = uffs[FirmwareFileType.Dcas];
            var set1 = uffs.ContainsFileType(FirmwareFileType.Renesas) ? uffs[FirmwareFileType.Renesas] : null;

            foreach (var info in spec0.UnitGenerationSpecs)
            {
                var file0 = set0 != null ? set0.Get(info.GenerationNo) : null;
                var file1 = set1 != null ? set1.Get(info.GenerationNo) : null;


                var existChk0 = false;
                var verCompChk0 = false;
                var existChk1 = false;
                var verCompChk1 = false;

                // From version 3.0.0 onward, each file of a DCAS/Renesas pair must satisfy the
                // other's CompatibleVersion. For older sets, a Renesas file that exists is
                // accepted without any check.
                if (uffs.ContainsFileType(FirmwareFileType.Renesas) && uffs.Version.ToInteger() >= NewSequenceFWVersion)
                {
                    if (file0 != null && File.Exists(file0.FilePath))
                    {
                        existChk0 = true;
                        verCompChk0 = checkFwFile(file0, info, uffs.Version) && checkMiconCompatibility(file0, file1);
                    }
                    if (file1 != null && File.Exists(file1.FilePath))
                    {
                        existChk1 = true;
                        verCompChk1 = checkFwFile(file1, info, uffs.Version) && checkMiconCompatibility(file1, file0);
                    }
                }
                else
                {
                    if (file0 != null && File.Exists(file0.FilePath))
                    {
                        existChk0 = true;
                        verCompChk0 = checkFwFile(file0, info, uffs.Version);
                    }
                    if (file1 != null && File.Exists(file1.FilePath))
                    {
                        existChk1 = true;
                        verCompChk1 = true;
                    }
                }

                // Without Renesas, each generation depends on its DCAS file alone: missing, valid
                // or invalid.
                if (!uffs.ContainsFileType(FirmwareFileType.Renesas))
                {
                    if (existChk0)
                    {
                        if (verCompChk0) validFiles.Add(file0);
                        else invalidFiles.Add(file0);
                    }
                    else
                    {
                        notFoundgenNoes.Add(info.GenerationNo);
                    }
                }
                else
                {
                    // With Renesas, a generation is valid only when both files pass, and then both
                    // are added. Otherwise the generation is counted as missing if either file is
                    // absent, and each file that exists but fails goes to the invalid list. One
                    // generation can therefore land in both the missing and invalid lists.
                    if (verCompChk0 && verCompChk1)
                    {
                        validFiles.Add(file0);
                        validFiles.Add(file1);
                    }
                    else
                    {
                        if (!existChk0 || !existChk1)
                        {
                            notFoundgenNoes.Add(info.GenerationNo);
                        }
                        if (existChk0 && !verCompChk0)
                        {
                            invalidFiles.Add(file0);
                        }
                        if (existChk1 && !verCompChk1)
                        {
                            invalidFiles.Add(file1);
                        }
                    }
                }
            }

            FirmwareFileCheckResult ret = new FirmwareFileCheckResult
            {
                ValidFiles = validFiles,
                InvalidFiles = invalidFiles,
                NotFoundGenNoes = notFoundgenNoes
            };
            return ret;
        }

        /// <summary>
        /// Works like the paired DCAS/Renesas check, but for the MSP1 and MSP2 files. It iterates
        /// only over the IC1 spec's generations and looks up both files by the same generation
        /// number.
        /// </summary>
        private static FirmwareFileCheckResult PowerMeterCheckFirmwareFiles(FirmwareSpec fwSpec, UpdateFirmwareFileSet uffs)
        {
            // Unlike the general check, this always requires the series and unit numbers to match.
            // Embedded info and the set version are ignored.
            Func<FirmwareFile, UnitGenerationInfo, FirmwareVersion, bool> checkFwFile = (f, ugi, version) =>
            {
                var seriesNoCheck = f.SeriesNo == ugi.FirmwareSeriesNo;
                var unitNoCheck = f.UnitNo == ugi.FirmwareUnitNo;
                return seriesNoCheck && unitNoCheck;
            };

            Func<FirmwareFile, FirmwareFile, bool> checkMiconCompatibility = (check1, check2) =>
            {
                if (check1 == null || check2 == null)
                    return false;
                return check1.MiconVersion.ToInteger() >= check2.CompatibleVersion.ToInteger();
            };

            List<FirmwareFile> validFiles = new List<FirmwareFile>();
            List<FirmwareFile> invalidFiles = new List<FirmwareFile>();
            List<int> notFoundgenNoes = new List<int>();
            var spec1 = fwSpec.MspIc1FileSpec;
            var set1 = uffs[FirmwareFileType.Msp1];
            var spec2 = fwSpec.MspIc2FileSpec;
            var set2 = uffs[FirmwareFileType.Msp2];

            foreach (var info in spec1.UnitGenerationSpecs)
            {
                var file1 = set1 != null ? set1.Get(info.GenerationNo) : null;
                var file2 = set2 != null ? set2.Get(info.GenerationNo) : null;

                var existChk1 = false;
                var verCompChk1 = false;
                var existChk2 = false;
                var verCompChk2 = false;

                if (file1 != null && File.Exists(file1.FilePath))
                {
                    existChk1 = true;
                    verCompChk1 = checkFwFile(file1, info, uffs.Version) && checkMiconCompatibility(file1, file2);
                }
                if (file2 != null && File.Exists(file2.FilePath))
                {
                    existChk2 = true;
                    verCompChk2 = checkFwFile(file2, info, uffs.Version) && checkMiconCompatibility(file2, file1);
                }

                // Both files must pass for the generation to count as valid. A single absent file
                // marks the generation as not found, and any file that exists but fails is listed
                // as invalid.
                if (verCompChk1 && verCompChk2)
                {
                    validFiles.Add(file1);
                    validFiles.Add(file2);
                }
                else
                {
                    if (!existChk1 || !existChk2)
                    {
                        notFoundgenNoes.Add(info.GenerationNo);
                    }
                    if (existChk1 && !verCompChk1)
                    {
                        invalidFiles.Add(file1);
                    }
                    if (existChk2 && !verCompChk2)
                    {
                        invalidFiles.Add(file2);
                    }
                }
            }

            FirmwareFileCheckResult ret = new FirmwareFileCheckResult
            {
                ValidFiles = validFiles,
                InvalidFiles = invalidFiles,
                NotFoundGenNoes = notFoundgenNoes
            };
            return ret;
        }

        /// <summary>
        /// Rebuilds both lookup tables from the newest file sets of every non-dummy unit that has a
        /// DCAS spec. New lists are filled first, and the shared dictionaries are cleared and
        /// refilled only at the end.
        /// </summary>
        private static void UpdateInfoToFwFilesDb()
        {
            var tmpdbBL = new Dictionary<uint, List<EtubeTuple<BootloaderVersion, FirmwareFile>>>();
            var tmpdbNo = new Dictionary<uint, List<EtubeTuple<byte, FirmwareFile>>>();

            var unitSpecs = Unit.AllSpecs.Where(s => !s.IsDummy && s.Firmware != null && s.Firmware.DcasFileSpec != null);

            // Records one generation's newest file in both temporary tables. The key comes from
            // the generation's firmware series and unit numbers, not from the unit spec. The key's
            // lists are created before the file lookup, so a key can end up with an empty list.
            Action<string, FirmwareFileType, UnitGenerationInfo, int> action = (baseFileName, fileType, genInfo, blGen) =>
            {
                var key = MakeKey(genInfo.FirmwareSeriesNo, genInfo.FirmwareUnitNo, fileType);

                var tlist1 = new List<EtubeTuple<BootloaderVersion, FirmwareFile>>();
                if (!tmpdbBL.ContainsKey(key))
                {
                    tmpdbBL.Add(key, new List<EtubeTuple<BootloaderVersion, FirmwareFile>>());
                }

                tlist1 = tmpdbBL[key];

                var tlist2 = new List<EtubeTuple<byte, FirmwareFile>>();
                if (!tmpdbNo.ContainsKey(key))
                {
                    tmpdbNo.Add(key, new List<EtubeTuple<byte, FirmwareFile>>());
                }

                tlist2 = tmpdbNo[key];

                // Asks for the newest set of this base name for this one generation only. If none
                // exists, this generation adds nothing.
                var fwSet = FirmwareFileManager.GetNewestFileSet(baseFileName, false, new[] { genInfo.GenerationNo });
                if (fwSet == null)
                {
                    return;
                }
                var f = fwSet.Get(genInfo.GenerationNo);
                // A file shared by several generations under the same key is added once, using the
                // first generation's bootloader version and substrate number.
                if (!tlist1.Any(t => t.Item2 == f))
                {
                    tlist1.Add(EtubeTuple.Create(genInfo.BootloaderVersion, f));
                }
                if (!tlist2.Any(t => t.Item2 == f))
                {
                    tlist2.Add(EtubeTuple.Create(genInfo.SubstrateNo, f));
                }
            };

            foreach (var spec in unitSpecs)
            {
                foreach (var genInfo in spec.Firmware.DcasFileSpec.UnitGenerationSpecs)
                {

                    action(spec.Firmware.DcasFileSpec.BaseFileName, FirmwareFileType.Dcas, genInfo, spec.MinimumBootloaderGenerationNo);
                }
                if (spec.Firmware.RenesasSpec != null)
                {
                    foreach (var genInfo in spec.Firmware.RenesasSpec.FileSpec.UnitGenerationSpecs)
                    {
                        action(spec.Firmware.RenesasSpec.FileSpec.BaseFileName, FirmwareFileType.Renesas, genInfo, spec.MinimumBootloaderGenerationNo);
                    }
                }
                if (spec.Firmware.BootPatchSpec != null)
                {
                    // The first boot-patch generation uses the file name built from the base name.
                    // When the spec lists more than one generation, every later generation uses a
                    // name built from the boot identifier instead.
                    var bootFileName = FirmwareFileManager.GetBootPatchFileName(spec.Firmware.BootPatchSpec.BaseFileName);
                    foreach (var genInfo in spec.Firmware.BootPatchSpec.UnitGenerationSpecs)
                    {
                        action(bootFileName, FirmwareFileType.BootPatch, genInfo, spec.MinimumBootloaderGenerationNo);
                        if (spec.Firmware.BootPatchSpec.UnitGenerationSpecs.Count() > 1)
                        {
                            bootFileName = FirmwareFileManager.GetBootPatchFileName(BootPatchGeneration.GetBootIdentifier(spec.Firmware.BootPatchSpec.BaseFileName));
                        }
                    }
                }
            }

            blInfoToFwFiles.Clear();
            foreach (var kvp in tmpdbBL)
            {
                // Sorting newest file first lets GetFirmwareFileFromBootloaderInfo stop at the
                // first file whose bootloader requirement is met.
                var ary = kvp.Value.OrderByDescending(t => t.Item2.Version).ThenByDescending(t => t.Item1).ToArray();
                blInfoToFwFiles.Add(kvp.Key, ary);
            }

            subInfoToFwFiles.Clear();
            foreach (var kvp in tmpdbNo)
            {
                var ary = kvp.Value.OrderByDescending(t => t.Item2.MiconGenerationNo).ThenByDescending(t => t.Item1).ToArray();
                subInfoToFwFiles.Add(kvp.Key, ary);
            }
        }

        /// <summary>
        /// Packs the three values into one key: series in bits 16 to 23, unit in bits 8 to 15 and
        /// the file type's low byte in bits 0 to 7. Example: series 2, unit 5, type value 1 gives
        /// 0x020501.
        /// </summary>
        private static uint MakeKey(byte seriesNo, byte unitNo, FirmwareFileType fileType)
        {
            return ((uint)seriesNo << 16) | ((uint)unitNo << 8) | (byte)fileType;
        }

        /// <summary>
        /// Parameter byte 0x00 selects the DCAS IC.
        /// </summary>
        public static EtubeTuple<CommunicationResult, FirmwareVersion> GetDcasFirmwareVersion(byte slotNo)
        {
            byte[] parameter = new byte[1];
            parameter[0] = 0x00;
            return GetICFirmwareVersion(slotNo, parameter);
        }

        /// <summary>
        /// Parameter byte 0x01 selects the Renesas IC.
        /// </summary>
        public static EtubeTuple<CommunicationResult, FirmwareVersion> GetRenesasFirmwareVersion(byte slotNo)
        {
            byte[] parameter = new byte[1];
            parameter[0] = 0x01;
            return GetICFirmwareVersion(slotNo, parameter);
        }

        /// <summary>
        /// Sends the IC firmware version command to the slot and expects four reply parameter
        /// bytes. On any result other than Success the version is null, so callers must check the
        /// result first.
        /// </summary>
        private static EtubeTuple<CommunicationResult, FirmwareVersion> GetICFirmwareVersion(byte slotNo, byte[] icNo)
        {
            const string commandName = "DCC_CMD_UNIT_IC_FW_VER_GET";

            var setting = UnitCommandSetting.Make(slotNo, 1, 0x84, icNo)
                .SetCommandName(commandName)
                .SetReplyParamLength(4)
                .RemoveLogOutputTimings(CommunicationResult.Success);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
            FirmwareVersion version = null;
            if (reply.Result == CommunicationResult.Success)
            {
                // Byte 0 holds major in its high nibble and minor in its low nibble, and bytes 1
                // and 2 are sub-minor and revision. Example: 0x23, 0x04, 0x01 decodes to major 2,
                // minor 3, sub-minor 4, revision 1.
                version = new FirmwareVersion
                {
                    Major = (byte)((reply.Parameters[0] & 0xf0) >> 4),
                    Minor = (byte)(reply.Parameters[0] & 0x0f),
                    SubMinor = reply.Parameters[1],
                    Revision = reply.Parameters[2],
                };
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "firmware_version", version.ToString());
            }
            return EtubeTuple.Create(reply.Result, version);
        }

        /// <summary>
        /// Parameter byte 0x00 selects the DCAS IC for the bootloader query.
        /// </summary>
        public static EtubeTuple<CommunicationResult, FirmwareVersion> GetICDCASBootloaderVersion(byte slotNo)
        {
            byte[] parameter = new byte[1];
            parameter[0] = 0x00;
            return GetICBootloaderVersion(slotNo, parameter);
        }

        /// <summary>
        /// Parameter byte 0x01 selects the Renesas IC for the bootloader query.
        /// </summary>
        public static EtubeTuple<CommunicationResult, FirmwareVersion> GetICRenesasBootloaderVersion(byte slotNo)
        {
            byte[] parameter = new byte[1];
            parameter[0] = 0x01;
            return GetICBootloaderVersion(slotNo, parameter);
        }

        /// <summary>
        /// Uses the same exchange and byte layout as GetICFirmwareVersion, but with the bootloader
        /// version command. It returns a FirmwareVersion, which is null unless the result is
        /// Success.
        /// </summary>
        private static EtubeTuple<CommunicationResult, FirmwareVersion> GetICBootloaderVersion(byte slotNo, byte[] icNo)
        {
            const string commandName = "DCC_CMD_UNIT_BOOT_VER_GET";

            var setting = UnitCommandSetting.Make(slotNo, 1, 0x9c, icNo)
                .SetCommandName(commandName)
                .SetReplyParamLength(4)
                .RemoveLogOutputTimings(CommunicationResult.Success);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
            FirmwareVersion version = null;
            if (reply.Result == CommunicationResult.Success)
            {
                version = new FirmwareVersion
                {
                    Major = (byte)((reply.Parameters[0] & 0xf0) >> 4),
                    Minor = (byte)(reply.Parameters[0] & 0x0f),
                    SubMinor = reply.Parameters[1],
                    Revision = reply.Parameters[2],
                };
                // Set only on bootloader versions, so their text form includes the revision in
                // what is logged and displayed.
                version.IsRevisionDisplay = true;
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "bootloader_version", version.ToString());
            }
            return EtubeTuple.Create(reply.Result, version);
        }

        #endregion
    }
}
