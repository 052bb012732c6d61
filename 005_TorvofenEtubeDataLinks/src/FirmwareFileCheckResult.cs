using Torvofen.EtubeCommons;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ファイル名チェック結果
    /// </summary>
    public class FirmwareFileCheckResult
    {
        /// <summary>
        /// チェック対象に選ばれたファイル
        /// </summary>
        public IEnumerable<FirmwareFile> ValidFiles { get; set; }

        /// <summary>
        /// チェック対象に選ばれなかったファイル
        /// </summary>
        public IEnumerable<FirmwareFile> InvalidFiles { get; set; }

        /// <summary>
        /// 見つからなかったGenerationNo
        /// </summary>
        public IEnumerable<int> NotFoundGenNoes { get; set; }
    }
}
