using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// 画面権限情報用インターフェース
    /// </summary>
    [ServiceSupportApi(ImplementedBy = typeof(Authority))]
    public interface IAuthority
    {
        /// <summary>
        /// 画面権限情報取得
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="checkTarget">参照対象</param>
        /// <returns>応答</returns>
        GetScreenAuthorityResponse GetScreenAuthority(string userId, string checkTarget);
    }
}
