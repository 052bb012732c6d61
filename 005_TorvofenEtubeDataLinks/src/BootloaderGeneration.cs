/*
 * Maps a bootloader version to a generation number using a static table of minimum versions. Get
 * turns the version into an integer, walks the table from its last entry back to its first, and
 * returns the first entry whose minimum integer is at or below it, so entries must stay in
 * ascending version order. Read top to bottom, the table switches Gen1, Gen2, Gen1, Gen2, Gen3, so
 * a later version can map to an earlier generation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ブートローダの世代を表現、提供します。
    /// ブートローダの世代はブートローダのバージョンから判断します。
    /// </summary>
    public class BootloaderGeneration
    {
        /// <summary>
        /// 世代番号を表現、提供します。
        /// </summary>
        public static class Generations
        {
            /// <summary>
            /// 第1世代を表す世代番号。
            /// </summary>
            public const int Gen1 = 1;

            /// <summary>
            /// 第2世代を表す世代番号。30A対応。
            /// </summary>
            public const int Gen2 = 2;

            /// <summary>
            /// 第3世代を表す世代番号。!5V10A対応。
            /// </summary>
            public const int Gen3 = 3;
        }

        /// <summary>
        /// StatusUnitエラーの世代判別ロジックのリスト。
        /// </summary>
        static IEnumerable<BootloaderGeneration> generations = new BootloaderGeneration[]
        {
            new BootloaderGeneration(){MinimumVersion = new BootloaderVersion(0, 0, 0, 0), GenerationNo =                 Generations.Gen1},
            new BootloaderGeneration(){MinimumVersion = new BootloaderVersion(3, 1, 2, 0), GenerationNo =                 Generations.Gen2},
            new BootloaderGeneration(){MinimumVersion = new BootloaderVersion(3, 2, 0, 0), GenerationNo =                 Generations.Gen1},
            new BootloaderGeneration(){MinimumVersion = new BootloaderVersion(3, 2, 4, 0), GenerationNo =                 Generations.Gen2},
            new BootloaderGeneration(){MinimumVersion = new BootloaderVersion(4, 1, 0, 0), GenerationNo =                 Generations.Gen3},
        };

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        private BootloaderGeneration()
        {
        }

        /// <summary>
        /// このブートローダ世代の最低バージョンを取得、設定します。
        /// </summary>
        public BootloaderVersion MinimumVersion
        {
            get;
            // Set only by the object initializers of the static table, so each entry is fixed once
            // built.
            private set;
        }

        /// <summary>
        /// このバージョンの世代を取得、設定します。
        /// </summary>
        public int GenerationNo
        {
            get;
            private set;
        }
        /// <summary>
        /// 世代情報を取得します。
        /// </summary>
        /// <param name="version">ブートローダのバージョン。</param>
        /// <returns>指定したバージョンの世代。判別できない場合は null。</returns>
        public static BootloaderGeneration Get(BootloaderVersion version)
        {
            // A null version is compared as the integer 0.
            var lv = (version == null) ? 
                        0 : version.ToInteger();
            
            foreach (var gen in generations.Reverse())
            {
                if (gen.MinimumVersion.ToInteger() <= lv)
                {
                    return gen;
                }
            }

            // Reached only when every minimum in the table exceeds the version's integer.
            return null;
        }
    }
}
