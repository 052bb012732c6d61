using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// ユニットデータ登録 (API "RegistUnitInformation"): the request with the unit data file attached.
    /// </summary>
    internal class UnitDataRegister : IUnitDataRegister
    {
        public ServiceSupportResult Register(string filePath)
        {
            return ServiceSupportClient.PostFile("RegistUnitInformation", new RegistUnitInformationRequest(), filePath);
        }
    }
}
