using System;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
	/// <summary>
	/// 保証情報受信処理で、タイムアウトが発生した例外
	/// </summary>
	public class WarrantyCollectTimeoutException : Exception
	{
	}
}
