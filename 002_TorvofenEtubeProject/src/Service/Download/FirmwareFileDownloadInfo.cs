/*
 * Holds the metadata of one firmware file to download and derives values from its file name: a
 * leading digit gives the generation, the text between that digit and the first dot gives the base
 * name, and the save path lies under the firmware directory.
 */
using System;
using System.IO;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.Service.Download
{
    public class FirmwareFileDownloadInfo
    {
        public string FileName { get; set; }
        public FirmwareVersion Version { get; set; }
        public string DownloadUrl { get; set; }
        public string Md5 { get; set; }
        public ulong FileSize { get; set; }
        public string TemporaryPath { get; set; }
        public FirmwareDownloadStatus Status { get; set; }

        /// <summary>
        /// Only a name longer than one character that starts with a digit counts, so "3abc.bin"
        /// gives 3, while "3" alone or a leading '0' gives 0.
        /// </summary>
        public int GenerationNumber {
            get {
                if (!string.IsNullOrEmpty(FileName)
                    && 1 < FileName.Length) {

                    char c = FileName[0];
                    if ('0' <= c && c <= '9') {
                        return c - '0';
                    }
                }

                return 0;
            }
        }

        public string BaseFileName {
            get {
                if(string.IsNullOrEmpty(FileName)) {
                    return null;
                }

                // For "3abc.bin" the digit is skipped and the dot is at 4, giving "abc"; with no
                // dot, or a dot first, null is returned.
                int st = GenerationNumber == 0 ? 0 : 1;
                int idx = FileName.IndexOf('.');

                if (0 < idx) {
                    int len = idx - st;
                    return FileName.Substring(st, len);
                }

                return null;
            }
        }

        public string SavePath {
            get {
                return Path.Combine(ApplicationDataDirectory.FirmwareDirPath, FileName);
            }
        }
    }
}
