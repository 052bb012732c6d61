using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// ユニット情報Etube用インターフェース
    /// </summary>
    [ServiceSupportApi(ImplementedBy = typeof(UnitInfoEtube))]
    public interface IUnitInfoEtube
    {
        /// <summary>
        /// ユニット情報Etube取得
        /// </summary>
        /// <param name="dcasSerialNumber">ユニットシリアル番号(CSV先頭6キャラクタ)</param>
        /// <returns>応答</returns>
        GetUnitInfoEtubeResponse GetUnitInfoEtube(string dcasSerialNumber);
    }
}
