using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// ユニット情報Etube (API "GetUnitInfoEtube")
    /// </summary>
    internal class UnitInfoEtube : IUnitInfoEtube
    {
        public GetUnitInfoEtubeResponse GetUnitInfoEtube(string dcasSerialNumber)
        {
            var request = new GetUnitInfoEtubeRequest();
            request.data.dcas_serial_no = dcasSerialNumber;
            return ServiceSupportClient.Post<GetUnitInfoEtubeRequest, GetUnitInfoEtubeResponse>("GetUnitInfoEtube", request);
        }
    }
}
