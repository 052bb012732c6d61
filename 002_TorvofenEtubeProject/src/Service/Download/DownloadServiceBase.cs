namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// Description of DownloadServiceBase.
    /// </summary>
    public abstract class DownloadServiceBase
    {
        /// <summary>
        /// Protected, so only derived services can be constructed.
        /// </summary>
        protected DownloadServiceBase()
        {
        }
    }
}
