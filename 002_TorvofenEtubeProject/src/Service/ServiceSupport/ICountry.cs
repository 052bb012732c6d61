using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// 国名用インターフェース
    /// </summary>
    [ServiceSupportApi(ImplementedBy = typeof(Country))]
    public interface ICountry
    {
        /// <summary>
        /// 国名取得
        /// </summary>
        /// <returns>応答</returns>
        GetCountryResponse GetCountry();
    }
}
