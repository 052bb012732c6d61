using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// エラーログ登録用インターフェース
    /// </summary>
    [ServiceSupportApi(ImplementedBy = typeof(ErrorLogRegister))]
    public interface IErrorLogRegister
    {
        /// <summary>
        /// エラーログ登録
        /// </summary>
        /// <param name="filePath">登録対象ユニットのファイルパス</param>
        /// <returns>応答</returns>
        ServiceSupportResult Register(string filePath);
    }
}
