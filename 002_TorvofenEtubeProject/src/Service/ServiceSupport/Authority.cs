using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// 画面権限情報 (API "GetScreenAuthority")
    /// </summary>
    internal class Authority : IAuthority
    {
        public GetScreenAuthorityResponse GetScreenAuthority(string userId, string checkTarget)
        {
            var request = new GetScreenAuthorityRequest();
            request.data.user_id = userId;
            request.data.check_target = checkTarget;
            return ServiceSupportClient.Post<GetScreenAuthorityRequest, GetScreenAuthorityResponse>("GetScreenAuthority", request);
        }
    }
}
