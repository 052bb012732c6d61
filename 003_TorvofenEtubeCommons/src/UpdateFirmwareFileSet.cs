/*
 * Holds one GenerationFirmwareFileSet for each FirmwareFileType and derives figures for the whole
 * update from them. Version takes the highest version among the entries whose type is outside four
 * excluded types, and IsPrototype and the comparison methods depend on it. MaximumFileSize and
 * RequiredAppVersion take the largest value over every entry. Entries are added through the
 * constructor, Add or the indexer, and all three overwrite an existing entry of the same type.
 */
namespace Torvofen.EtubeCommons
{
    using Commons;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 更新時に使用するファームウェア一式を表すクラスです。
    /// </summary>
    public class UpdateFirmwareFileSet : IComparable, IComparable<UpdateFirmwareFileSet>
    {
        /// <summary>
        /// Internal, so other code in the assembly can change the entries directly, bypassing Add.
        /// </summary>
        internal IDictionary<FirmwareFileType, GenerationFirmwareFileSet> ffsDictionary = new Dictionary<FirmwareFileType, GenerationFirmwareFileSet>();

        public UpdateFirmwareFileSet()
        {

        }

        public UpdateFirmwareFileSet(params Commons.EtubeTuple<FirmwareFileType, GenerationFirmwareFileSet>[] typeAndFileSets)
        {
            // When two tuples have the same file type, the later one replaces the earlier.
            foreach (var tfs in typeAndFileSets)
            {
                Add(tfs.Item1, tfs.Item2);
            }
        }

        /// <summary>
        /// ファームウェア一式のプロダクトバージョン情報
        /// </summary>
        public FirmwareVersion Version
        {
            get
            {
                var fws =
                    from ff in this.ffsDictionary
                    where !ff.Key.In(FirmwareFileType.BootPatch,
                                     FirmwareFileType.Application,
                                     FirmwareFileType.BootLoader,
                                     FirmwareFileType.SoftDevice)

                    select ff.Value;

                // Returns null when only excluded types, or no types, are present.
                if (fws.Count() == 0) return null;

                FirmwareVersion firmVer = null;
                Int32 maxNum = 0;
                foreach (var fw in fws)
                {
                    // The comparison is strictly greater and starts from zero, so a version whose
                    // integer is zero or less is never picked and ties keep the first one met. For
                    // integers 120 and 135, 135's version is returned.
                    if (fw.Version.ToInteger() > maxNum)
                    {
                        maxNum = fw.Version.ToInteger();
                        firmVer = fw.Version;
                    }
                }
                return firmVer;
            }
        }

        /// <summary>
        /// 試作品の場合、真を返します。
        /// </summary>
        public bool IsPrototype
        {
            get
            {
                // Version is computed twice here, once for the null check and once for the flag.
                return Version != null && Version.IsPrototype;
            }
        }

        /// <summary>
        /// ファームウェアの数を返します。
        /// </summary>
        public int FileTypeCount
        {
            // Counts every entry, including the types that Version leaves out.
            get { return this.ffsDictionary.Count; }
        }

        /// <summary>
        /// 指定したファームウェアを取得します。
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public GenerationFirmwareFileSet this[FirmwareFileType fileType]
        {
            get
            {
                if (this.ffsDictionary.ContainsKey(fileType))
                {
                    return this.ffsDictionary[fileType];
                }
                else
                {
                    return null;
                }
            }

            // Unlike the getter, the setter does not check for the key; it adds or replaces the
            // entry.
            set
            {
                this.ffsDictionary[fileType] = value;
            }
        }

        /// <summary>
        /// 指定したファームウェアを取得します。
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public GenerationFirmwareFileSet Get(FirmwareFileType fileType)
        {
            if (this.ffsDictionary.ContainsKey(fileType))
            {
                return this.ffsDictionary[fileType];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 指定したファームウェアを格納します。
        /// </summary>
        /// <param name="fileType"></param>
        /// <param name="fileSet"></param>
        public void Add(FirmwareFileType fileType, GenerationFirmwareFileSet fileSet)
        {
            this.ffsDictionary[fileType] = fileSet;
        }

        /// <summary>
        /// 指定したファームウェア種別が含まれているか判定します。
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public bool ContainsFileType(FirmwareFileType fileType)
        {
            return this.ffsDictionary.ContainsKey(fileType);
        }

        /// <summary>
        /// ファイルサイズの最大値を算出します。
        /// </summary>
        public Int64 MaximumFileSize
        {
            get
            {
                // Max on an empty sequence of Int64 throws InvalidOperationException, so this
                // needs at least one entry.
                return this.ffsDictionary.Values.Select(ffs => ffs.MaximumFileSize).Max();
            }
        }

        /// <summary>
        /// アプリケーションバージョンの最大値を算出します。
        /// </summary>
        public System.Version RequiredAppVersion
        {
            get
            {
                // For a reference type such as System.Version, Max on an empty set returns null
                // and skips null items.
                System.Version ver = this.ffsDictionary.Values.Select(ffs => ffs.RequiredAppVersion).Max();
                return ver;
            }
        }

        #region IComparable メンバ

        public int CompareTo(object obj)
        {
            // An object that is not an UpdateFirmwareFileSet becomes null through the as cast and
            // is compared as a missing version.
            return this.CompareTo(obj as UpdateFirmwareFileSet);
        }

        #endregion

        #region IComparable<UpdateFirmwareFileSet> メンバ

        public int CompareTo(UpdateFirmwareFileSet other)
        {
            // A missing other set or version counts as -1, so a set at 135 compared with null
            // gives 136 and always sorts after it.
            return Version.ToInteger() - (other != null && other.Version != null ? other.Version.ToInteger() : -1);
        }

        #endregion
    }
}
