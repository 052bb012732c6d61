/// <summary>
/// 拡張メソッド
/// </summary>
namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// 拡張メソッドのクラス
    /// </summary>
	public static class UpdateCheckItemsExtention
	{
        /// <summary>
        /// 指定された項目が含まれるか
        /// </summary>
        /// <param name="self">対象</param>
        /// <param name="target">比較</param>
        /// <returns>結果</returns>
		public static bool Contains(this UpdateCheckItems self ,UpdateCheckItems target)
		{
			// True only when every flag in target is set in self; an empty target always gives
			// true.
			return (self & target ) == target;
		}
	}
}
