namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証データのアクセスキー
    /// </summary>
    public class WarrantyAccessKeyData
    {
        /// <summary>
        /// アクセスキー
        /// </summary>
        public string AccessKey { get; set; }
    }
}
