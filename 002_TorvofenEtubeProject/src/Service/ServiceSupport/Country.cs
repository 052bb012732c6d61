using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// 国名 (API "GetCountry")
    /// </summary>
    internal class Country : ICountry
    {
        public GetCountryResponse GetCountry()
        {
            return ServiceSupportClient.Post<GetCountryRequest, GetCountryResponse>("GetCountry", new GetCountryRequest());
        }
    }
}
