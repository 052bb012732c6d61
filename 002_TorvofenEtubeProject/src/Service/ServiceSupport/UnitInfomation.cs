using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// ユニット情報 (API "GetUnitInformation")
    /// </summary>
    internal class UnitInfomation : IUnitInfomation
    {
        public GetUnitInformationResponse GetUnitInformation(string serialNumber)
        {
            var request = new GetUnitInformationRequest();
            request.data.serial_number = serialNumber;
            return ServiceSupportClient.Post<GetUnitInformationRequest, GetUnitInformationResponse>("GetUnitInformation", request);
        }
    }
}
