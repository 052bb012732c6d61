/*
 * Holds the name, revision, size, URL and MD5 checksum of one manual file to download.
 */
namespace Torvofen.EtubeProject.Service.Download {
    public class ManualFileDownloadInfo {
        public string FileName { get; set; }
        public int Revision { get; set; }
        public ulong FileSize { get; set; }
        public string DownloadUrl { get; set; }
        public string Md5 { get; set; }

        /// <summary>
        /// Shows only FileName, e.g. "#&lt;ManualFileDownloadInfo a.pdf&gt;".
        /// </summary>
        public override string ToString() {
            return string.Format("#<ManualFileDownloadInfo {0}>", FileName);
        }
    }
}
