using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// ユニット情報用インターフェース
    /// </summary>
    [ServiceSupportApi(ImplementedBy = typeof(UnitInfomation))]
    public interface IUnitInfomation
    {
        /// <summary>
        /// ユニット情報取得
        /// </summary>
        /// <param name="serialNumber">シリアル番号</param>
        /// <returns>応答</returns>
        GetUnitInformationResponse GetUnitInformation(string serialNumber);
    }
}
