/*
 * Finds, reads and prunes the versioned comparison-table .dat files in the firmware directory.
 * CheckComparisonTableEexistence picks the highest version among file names that match
 * ComparisonTableNameRegex. GetSoftDeviceVersionsFilePath turns that version into a path.
 * ReadComparisonTable chains the two, decrypts the file through DatFileEncryption, and parses its
 * lines into a fwid-to-version dictionary, filtered by the two static regexes at the end of the
 * class. RemoveOldRevisionFiles keeps only the newest file for each base name and deletes the
 * rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using Commons;
using static Torvofen.EtubeCommons.Log;
using Torvofen.EtubeData;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeCommons
{
    public class DfuFwVersionMatching
    {
        /// <summary>
        /// The path has the form FirmwareDirPath, separator,
        /// "{ComparisonTableBase}.{version.ToString()}.dat". A null version yields null, and
        /// ReadComparisonTable treats that as "no table to read".
        /// </summary>
        public static String GetSoftDeviceVersionsFilePath(FirmwareVersion version)
        {
            if (version != null)
            {
                return string.Concat(ApplicationDataDirectory.FirmwareDirPath, Path.DirectorySeparatorChar,
                                 string.Format("{0}.{1}.dat", Firmware.ComparisonTableBase, version.ToString()));
            }

            return null;
        }

        public static FirmwareVersion CheckComparisonTableEexistence()
        {
            // A file is kept only if its name matches the regex and also contains
            // ComparisonTableBase as a substring.
            IEnumerable<FileInfo> fileNames = from f in new DirectoryInfo(ApplicationDataDirectory.FirmwareDirPath).GetFiles()
                                              where Firmware.ComparisonTableNameRegex.Match(f.Name).Success
                                              where f.Name.Contains(Firmware.ComparisonTableBase)
                                              select f;
            // Stays null when no file qualifies, so callers receive null rather than a default
            // version.
            FirmwareVersion tempFileVersion = null;
            if (fileNames.Any())
            {
                foreach (FileInfo file in fileNames)
                {
                    var m = Firmware.ComparisonTableNameRegex.Match(file.Name);
                    var cmpfileVersion = FirmwareVersion.From(m.Groups["version"].Value);

                    #region FW Version Check
                    /***********************************
                    *  FW Chip Comparison Table        *
                    *  Check highest version file.     *
                    ************************************/
                    if (tempFileVersion == null || (tempFileVersion != null && tempFileVersion.ToInteger() < cmpfileVersion.ToInteger()))
                    {
                        tempFileVersion = cmpfileVersion;
                    }
                    #endregion
                }
            }
            return tempFileVersion;
        }

        public static Dictionary<String, FirmwareVersion> ReadComparisonTable()
        {
            Dictionary<string, FirmwareVersion> cTable = new Dictionary<string, FirmwareVersion>();
            // This lookup runs before the try block. When no table file exists, the path is null,
            // ctableData stays empty and an empty dictionary is returned.
            String sfCTableFilePath = DfuFwVersionMatching.GetSoftDeviceVersionsFilePath(DfuFwVersionMatching.CheckComparisonTableEexistence());
            string ctableData = string.Empty;

            // Any exception from decryption or parsing is logged, and the entries parsed before
            // the failure are still returned.
            try
            {
                if (sfCTableFilePath != null)
                {
                    ctableData = DatFileEncryption.EncryptedFileRead(sfCTableFilePath);
                }

                if (ctableData != string.Empty)
                {
                    // Read Comaparison Table
                    string[] separator = new string[] { "\r\n" };
                    // Lines are split only on CRLF.
                    string[] lines = ctableData.Split(separator, StringSplitOptions.None);
                    foreach (String item in lines)
                    {
                       
                        // Lines without a comma are skipped, which covers empty lines such as the
                        // one produced by a trailing CRLF.
                        if (item.IndexOf(",") == -1)
                            continue;
                        var lineBytes = System.Text.Encoding.UTF8.GetBytes(item);
                        using (MemoryStream msFw2 = new MemoryStream(lineBytes))
                        {
                            var jsonSerializerw = new DataContractJsonSerializer(typeof(WirelessChipFwIdItem));
                            var item2 = jsonSerializerw.ReadObject(msFw2) as WirelessChipFwIdItem;
                            // An entry passes only if fwid is exactly four hex digits and version
                            // has three or four dot-separated numeric parts. Entries that fail are
                            // logged and not added.
                            if (DfuFwVersionMatching.downloadFwIdCheck.IsMatch(item2.fwid) && DfuFwVersionMatching.downloadVersionCheck.IsMatch(item2.version))
                            {
                                // The first entry for a fwid wins and later duplicates are
                                // ignored. Keys are not case-normalised, so "00AB" and "00ab"
                                // become separate entries.
                                if (!cTable.ContainsKey(item2.fwid))
                                {                                        
                                    // The version regex guarantees three or four parts, so the
                                    // else branch always sees exactly three. Each part is parsed
                                    // as a byte. A part over 255, for example "1.256.0", throws
                                    // OverflowException, which the outer catch turns into the end
                                    // of the whole read.
                                    string[] tempVersions = item2.version.ToString().Split(new Char[] { '.' });
                                    if (tempVersions.Length == 4)
                                    {
                                        FirmwareVersion fw;
                                        fw = new FirmwareVersion(
                                            byte.Parse(tempVersions[0]),
                                            byte.Parse(tempVersions[1]),
                                            byte.Parse(tempVersions[2]),
                                            byte.Parse(tempVersions[3])
                                            );
                                        cTable.Add(item2.fwid.ToString(), fw);
                                    }
                                    else
                                    {
                                        FirmwareVersion fw;
                                        fw = new FirmwareVersion(
                                            byte.Parse(tempVersions[0]),
                                            byte.Parse(tempVersions[1]),
                                            byte.Parse(tempVersions[2])
                                            );
                                        cTable.Add(item2.fwid.ToString(), fw);
                                    }                                   
                                    
                                }
                                
                            }
                            else
                            {
                                var message = String.Format("FWID:{0},Version:{1}", item2.fwid, item2.version);
                                Log.ApplicationLog(message);
                            }
                        }
                    }

                }
            }
            catch
            {
                Log.ApplicationLog("softdevice Comparison table read error");
            }
            return cTable;
        }

        public static void RemoveOldRevisionFiles()
        {
            // The glob is a coarse prefilter; the regex below decides which files count.
            string ComparisonTableFilesPattern = String.Format("{0}*.dat", Firmware.ComparisonTableBase);

            // <swfw 근본 filename, version 별 file 이름 >
            Dictionary<string, IList<EtubeTuple<int, string>>> groupedFiles = new Dictionary<string, IList<EtubeTuple<int, string>>>();
            var FwDirInfo = new DirectoryInfo(ApplicationDataDirectory.FirmwareDirPath);
            FileInfo[] files = FwDirInfo.GetFiles(ComparisonTableFilesPattern, SearchOption.TopDirectoryOnly);
            foreach (var file in files)
            {
                var match = Firmware.ComparisonTableNameRegex.Match(file.Name);
                if (!match.Success)
                {
                    continue;
                }
                // Files are grouped by the regex's base_filename group, and each entry pairs the
                // version's integer form with the file's full path.
                var baseFilename = match.Groups["base_filename"].Value;
                var versionString = match.Groups["version"].Value;
                var version = FirmwareVersion.From(versionString);
                if (!groupedFiles.ContainsKey(baseFilename))
                {
                    groupedFiles[baseFilename] = new List<EtubeTuple<int, string>>();
                }
                groupedFiles[baseFilename].Add(Commons.EtubeTuple.Create(version.ToInteger(), file.FullName));
            }

            foreach (var sameBaseNameFiles in groupedFiles.Values)
            {
                // The group is sorted newest first, and Skip(1) keeps the top entry. LINQ ordering
                // is stable, so among equal versions the file listed first by GetFiles survives.
                var fileListToRemove = from t in sameBaseNameFiles
                                       orderby t.Item1 descending
                                       select t;
                var fileNameToRemove = from t in fileListToRemove.Skip(1) // except the most recent one
                                       select t.Item2;
                foreach (var fileName in fileNameToRemove)
                {
                    // A failed delete is logged and does not stop the remaining deletions.
                    try
                    {
                        File.Delete(fileName);
                    }
                    catch
                    {
                        Log.ApplicationLog("softdevice file remove failed");
                    }
                }
            }
        }

        public static Regex downloadVersionCheck = new Regex(@"^[0-9]+(?:\.[0-9]+){2,3}$");
        /// <summary>
        /// Accepts exactly four hex digits in either case, for example "0a1F".
        /// </summary>
        public static Regex downloadFwIdCheck = new Regex(@"^[a-fA-F0-9]{4}$");

    }
}
