/*
 * Builds an in-memory index of the firmware files in the application's firmware directory, keyed
 * by base file name. Each name has a list of file sets, one per version, and each set maps unit
 * generation numbers to files. Reload clears and rebuilds the index, sorts each list by ascending
 * version and raises Updated. The query methods read that index and assume Reload has filled it.
 * Boot patch files are indexed under a prefixed name, and their generation comes from
 * BootPatchGeneration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Torvofen.EtubeData;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeCommons
{
    public static class FirmwareFileManager
    {
        /// <summary>
        /// Maps a base file name to its file sets, one per distinct version. After Reload each list
        /// is in ascending version order, which GetNewestFileSet relies on when it walks the list
        /// backwards.
        /// </summary>
        private static readonly IDictionary<string, List<GenerationFirmwareFileSet>> db = new Dictionary<string, List<GenerationFirmwareFileSet>>();
        /// <summary>
        /// Total number of files across all sets, recomputed at the end of Reload.
        /// </summary>
        private static int count = 0;

        static FirmwareFileManager()
        {
            RequiredUnitGenerations = new Dictionary<string, IEnumerable<int>>();
        }

        /// <summary>
        /// Starts with an empty handler, so Reload can raise the event without a null check.
        /// </summary>
        public static event EventHandler Updated = (s, e) => { };
        public static int Count { get { return count; } }
        /// <summary>
        /// Includes the prefixed boot-patch names as well as ordinary base names.
        /// </summary>
        public static IEnumerable<string> FoundBaseFileNames { get { return db.Keys; } }

        public static void Reload()
        {
            db.Clear();
            count = 0;

            var dir = new DirectoryInfo(ApplicationDataDirectory.FirmwareDirPath);
            // Only a match against Firmware.Bootbatch decides whether a file is a boot patch.
            // Ordinary files are indexed first, then boot files.
            var files = dir.GetFiles().Where(r => !Firmware.Bootbatch.Match(r.Name).Success);
            foreach (var f in files)
            {
                PutFileInfo(f);
            }

            var bootfiles = dir.GetFiles().Where(r => Firmware.Bootbatch.Match(r.Name).Success);
            foreach (var f in bootfiles)
            {
                PutBootFileInfo(f);
            }

            var ffs = db.Values.SelectMany(fileSets => fileSets);
            count = ffs.Sum(set => set.Count);

            foreach (var fileSet in db.Values)
            {
                // Sorting uses GenerationFirmwareFileSet.CompareTo, which orders sets by ascending
                // Version.ToInteger.
                fileSet.Sort();
            }

            Updated(null, EventArgs.Empty);
        }
        
        /// <summary>
        /// Tries the regular name pattern first, then the DFU pattern. Returns true only when a
        /// file was added. A later file with the same base name, version and generation is ignored,
        /// so the first one enumerated is kept.
        /// </summary>
        private static bool PutFileInfo(FileInfo fileInfo)
        {
            var ret = false;

            var m = Firmware.FileNameRegex.Match(fileInfo.Name);
            if (!m.Success)
            {
                m = Firmware.DfuFileNameRegex.Match(fileInfo.Name);
            }
            Console.WriteLine("fname={0} m={1}", fileInfo.Name, m);
            if (m.Success)
            {
                // A name without a unit_generation group is stored under generation 0.
                var generationNo = 0;
                var s = m.Groups["unit_generation"].Value;
                if (!string.IsNullOrEmpty(s))
                {
                    generationNo = int.Parse(s);
                }

                var basename = m.Groups["base_filename"].Value;
                var version = FirmwareVersion.From(m.Groups["version"].Value);
                if (!db.ContainsKey(basename))
                {
                    db[basename] = new List<GenerationFirmwareFileSet>();
                }

                var fileSet = db[basename].Find(x => x.Version.ToInteger() == version.ToInteger());
                if (fileSet == null)
                {
                    fileSet = new GenerationFirmwareFileSet();
                    fileSet.Version = version;
                    db[basename].Add(fileSet);
                }

                // A newly created set is always empty here, so every set in the index holds at
                // least one file.
                if (!fileSet.firmwareByUnitGeneration.ContainsKey(generationNo))
                {
                    var fw = FirmwareFile.Create(fileInfo.FullName, basename, version);
                    fileSet.firmwareByUnitGeneration.Add(generationNo, fw);

                    ret = true;
                }
            }

            return ret;
        }


        /// <summary>
        /// The captured identifier becomes the key "&lt;BootBaseName&gt;-&lt;identifier&gt;".
        /// GetGeneration is called with isPutInfo true, so the identifier is looked up without
        /// translation. Identifiers absent from the comparison table are stored under generation 0.
        /// </summary>
        private static bool PutBootFileInfo(FileInfo fileInfo)
        {
            var ret = false;

            var m = Firmware.Bootbatch.Match(fileInfo.Name);
            Console.WriteLine("fname={0} m={1}", fileInfo.Name, m);
            if (m.Success)
            {
                var basename = GetBootPatchFileName(m.Groups["identifier"].Value);
                var version = FirmwareVersion.From(m.Groups["version"].Value);
                if (!db.ContainsKey(basename))
                {
                    db[basename] = new List<GenerationFirmwareFileSet>();
                }

                var fileSet = db[basename].Find(x => x.Version.ToInteger() == version.ToInteger());
                if (fileSet == null)
                {
                    fileSet = new GenerationFirmwareFileSet();
                    fileSet.Version = version;
                    db[basename].Add(fileSet);
                }

                var generationNo = BootPatchGeneration.GetGeneration(basename, true);
                if (!fileSet.firmwareByUnitGeneration.ContainsKey(generationNo))
                {
                    var fw = FirmwareFile.Create(fileInfo.FullName, basename, version);
                    fileSet.firmwareByUnitGeneration.Add(generationNo, fw);

                    ret = true;
                }
            }

            return ret;
        }

        public static IDictionary<string, IEnumerable<int>> RequiredUnitGenerations { get; set; }

        /// <summary>
        /// With no generations passed, ContainsGenerationNo gets an empty array and returns true.
        /// The result is therefore true whenever a set with that exact version exists.
        /// </summary>
        public static bool Contains(string baseFilename, string version)
        {
            var v = FirmwareVersion.From(version);
            return Contains(baseFilename, v);
        }

        public static bool Contains(string baseFilename, string version, params int[] generationNoes)
        {
            var v = FirmwareVersion.From(version);
            return Contains(baseFilename, v, generationNoes);
        }

        /// <summary>
        /// True only when a set for exactly this version exists and that set holds every requested
        /// generation.
        /// </summary>
        public static bool Contains(string baseFilename, FirmwareVersion version, params int[] generationNoes)
        {
            if (!db.ContainsKey(baseFilename))
                return false;

            var fileSet = db[baseFilename].Find(x => x.Version.ToInteger() == version.ToInteger());

            if (fileSet == null)
                return false;

            return fileSet.ContainsGenerationNo(generationNoes);
        }

        /// <summary>
        /// Same as the overload below, with a checker that accepts every set.
        /// </summary>
        public static GenerationFirmwareFileSet GetNewestFileSet(string baseFilename, bool? isPrototype, params int[] generationNoes)
        {
            return GetNewestFileSet(baseFilename, isPrototype, _ => true, generationNoes);
        }

        /// <summary>
        /// Walks the ascending list from its end, so the first set that passes is the highest
        /// version. For names containing BootBaseName, a set qualifies if it holds any of the
        /// requested generations; for other names it must hold all of them. A null isPrototype
        /// accepts any version, true accepts only prototypes (Minor 0x0f), and false accepts only
        /// non-prototypes. Returns null when nothing qualifies.
        /// </summary>
        public static GenerationFirmwareFileSet GetNewestFileSet(string baseFilename, bool? isPrototype, Func<GenerationFirmwareFileSet, bool> checker, params int[] generationNoes)
        {
            if (db.ContainsKey(baseFilename))
            {               
                foreach (var fileSet in db[baseFilename].AsEnumerable().Reverse())
                {
                    bool isBootFind = false;
                    if (baseFilename.Contains(Firmware.BootBaseName))
                    {
                        isBootFind = fileSet.ContainsGenerationNo(true, generationNoes);
                    }
                    else
                    {
                        isBootFind = fileSet.ContainsGenerationNo(generationNoes);
                    }

                    if (isBootFind)
                    {
                        if (checker(fileSet))
                        {
                            if (!isPrototype.HasValue)
                                return fileSet;
                            else if (isPrototype.Value && isPrototype.HasValue && fileSet.Version.IsPrototype)
                                return fileSet;
                            else if (!isPrototype.Value && isPrototype.HasValue && !fileSet.Version.IsPrototype)
                                return fileSet;
                        }
                    }
                }
            }

            // A miss is logged only for non-boot names.
            if (!baseFilename.Contains(Firmware.BootBaseName))
                Log.CommunicationLog(baseFilename, "A firmware file is not found.");
            return null;
        }

        /// <summary>
        /// Same as the overload below, with a checker that accepts every set.
        /// </summary>
        public static IEnumerable<GenerationFirmwareFileSet> GetAllFileSet(string baseFilename, bool? isPrototype, params int[] generationNoes)
        {
            return GetAllFileSet(baseFilename, isPrototype, _ => true, generationNoes);
        }

        /// <summary>
        /// Lazily yields the matching sets in ascending version order. Unlike GetNewestFileSet, it
        /// requires all requested generations even for boot names, and it logs nothing when none
        /// match. The index is read only during enumeration, so a Reload before enumeration changes
        /// the result.
        /// </summary>
        public static IEnumerable<GenerationFirmwareFileSet> GetAllFileSet(string baseFilename, bool? isPrototype, Func<GenerationFirmwareFileSet, bool> checker, params int[] generationNoes)
        {
            if (db.ContainsKey(baseFilename))
            {
                foreach (var fileSet in db[baseFilename])
                {
                    if (fileSet.ContainsGenerationNo(generationNoes))
                    {
                        if (checker(fileSet))
                        {
                            if (!isPrototype.HasValue)
                                yield return fileSet;
                            else if (isPrototype.Value && isPrototype.HasValue && fileSet.Version.IsPrototype)
                                yield return fileSet;
                            else if (!isPrototype.Value && isPrototype.HasValue && !fileSet.Version.IsPrototype)
                                yield return fileSet;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For identifier X this gives "&lt;BootBaseName&gt;-X". BootPatchGeneration.GetGeneration
        /// strips this same prefix again.
        /// </summary>
        public static string GetBootPatchFileName(string identifier)
        {
            return string.Format("{0}-{1}", Firmware.BootBaseName, identifier);
        }
    }

    /// <summary>
    /// Holds every file that shares one version, keyed by unit generation number; sets order by
    /// that version.
    /// </summary>
    public class GenerationFirmwareFileSet : IComparable, IComparable<GenerationFirmwareFileSet>
    {
        /// <summary>
        /// Internal so FirmwareFileManager can fill it directly during Reload.
        /// </summary>
        internal IDictionary<int, FirmwareFile> firmwareByUnitGeneration;
        
        public GenerationFirmwareFileSet()
        {
            firmwareByUnitGeneration = new Dictionary<int, FirmwareFile>();
        }

        public FirmwareVersion Version { get; set; }
        
        public IEnumerable<int> GenerationNoes { get { return firmwareByUnitGeneration.Keys; } }

        public IEnumerable<FirmwareFile> AllFiles { get { return firmwareByUnitGeneration.Values; } }

        public int Count { get { return firmwareByUnitGeneration.Count; } }
        
        public long MaximumFileSize
        {
            // Enumerable.Max throws on an empty set; sets built by Reload always hold at least one
            // file.
            get { return firmwareByUnitGeneration.Values.Select(ff => ff.FileSize).Max(); }
        }

        public Version RequiredAppVersion
        {
            get
            {
                // LINQ Max over a reference type skips nulls and returns null for an empty set.
                return firmwareByUnitGeneration.Values.Select(ff => ff.RequiredAppVersion).Max();
            }
        }

        public FirmwareFile Get(int unitGenerationNo)
        {
            if (firmwareByUnitGeneration.ContainsKey(unitGenerationNo))
            {
                return firmwareByUnitGeneration[unitGenerationNo];
            }
            return null;
        }

        /// <summary>
        /// Overwrites an existing entry for the generation, whereas Reload keeps the first file it
        /// finds.
        /// </summary>
        public void Add(int generationNo, FirmwareFile fwFile)
        {
            firmwareByUnitGeneration[generationNo] = fwFile;
        }

        /// <summary>
        /// True only if every requested generation is present; with no arguments it returns true.
        /// </summary>
        public bool ContainsGenerationNo(params int[] generationNoes)
        {
            foreach (var generationNo in generationNoes)
            {
                if (!firmwareByUnitGeneration.ContainsKey(generationNo))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True as soon as any requested generation is present; with no arguments it returns false.
        /// </summary>
        public bool ContainsGenerationNo(bool isBootPatch, params int[] generationNoes)
        {
            foreach (var generationNo in generationNoes)
            {
                if (firmwareByUnitGeneration.ContainsKey(generationNo))
                {
                    return true;
                }
            }
            return false;
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as GenerationFirmwareFileSet);
        }

        /// <summary>
        /// Positive when this set is newer. For example, 1.2.0 (0x120000) against 1.1.0 (0x110000)
        /// gives 0x10000. A null other, or a null Version on it, is treated as -1.
        /// </summary>
        public int CompareTo(GenerationFirmwareFileSet other)
        {
            return Version.ToInteger() - (null != other && null != other.Version ? other.Version.ToInteger() : -1);
        }
    }
}
