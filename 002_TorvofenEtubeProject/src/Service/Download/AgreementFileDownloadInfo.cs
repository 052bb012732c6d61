namespace Torvofen.EtubeProject.Service.Download
{
	/// <summary>
	/// 機能アップデート同意書ファイルのダウンロード情報
	/// </summary>
	public class AgreementFileDownloadInfo
	{
		public string FileName { get; set; }
		public string DownloadUrl { get; set; }
		public string Md5 { get; set; }
	}
}
