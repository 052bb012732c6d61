/*
 * Holds the list of manual files to download. It starts as an empty sequence, and the debug string
 * guards against null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// マニュアルダウンロード用情報クラス
    /// </summary>
    public class ManualDownloadInfo
    {
        /// <summary>
        /// マニュアルファイルダウンロード情報
        /// </summary>
		public IEnumerable<ManualFileDownloadInfo> FileDownInfos;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ManualDownloadInfo()
        {
			// Starting empty lets callers enumerate the list or call Count before anything is
			// assigned.
			FileDownInfos = Enumerable.Empty<ManualFileDownloadInfo>();
        }

        /// <summary>
        /// オブジェクトのデバッグ表示を返します。
        /// </summary>
        /// <returns>オブジェクトのデバッグ表示</returns>
        public override string ToString()
        {
            // Count enumerates the sequence. Three entries print as #<ManualDownloadInfo 3 files>,
            // and null prints as 0 files.
            return String.Format("#<ManualDownloadInfo {0} files>",
                FileDownInfos == null ? 0 : FileDownInfos.Count());
        }
    }
}
