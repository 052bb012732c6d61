/*
 * Holds the list of agreement files to download, which starts empty; ToString reports the file
 * count and treats a null list as zero files.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeProject.Service.Download
{
	public class AgreementDownloadInfo
	{
		public IEnumerable<AgreementFileDownloadInfo> FileDownInfos;

		public AgreementDownloadInfo()
		{
			FileDownInfos = Enumerable.Empty<AgreementFileDownloadInfo>();
		}

		public override string ToString()
		{
			return string.Format("#<AgreementDownloadInfo {0} files>",
			                     FileDownInfos == null ? 0 : FileDownInfos.Count());
		}
	}
}
