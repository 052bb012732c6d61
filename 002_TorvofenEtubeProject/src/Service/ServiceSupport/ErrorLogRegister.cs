using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// エラーログ登録 (API "RegistErrorLog"): the request with the log file attached.
    /// </summary>
    internal class ErrorLogRegister : IErrorLogRegister
    {
        public ServiceSupportResult Register(string filePath)
        {
            return ServiceSupportClient.PostFile("RegistErrorLog", new RegistErrorLogRequest(), filePath);
        }
    }
}
