using System.Collections.Generic;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;
using Torvofen.EtubeProject.ServiceSupport.Warranty;
using Torvofen.EtubeProject.ServiceSupport.Warranty.Report;
using GetPresetResponse = Torvofen.EtubeProject.Models.WebApi.ServiceSupport.UpdatePresetResponse;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// Warranty用インターフェース
    /// </summary>
    [ServiceSupportApi(ImplementedBy = typeof(Warranty))]
    public interface IWarranty
    {
        /// <summary>
        /// Warrantyデータ取得
        /// </summary>
        /// <param name="searchMode">チェック状況</param>
        /// <param name="userId">ユーザID</param>
        /// <param name="serialNumber">製品番号</param>
        /// <returns>応答</returns>
        GetWarrantyResponse GetWarranty(string searchMode, string userId, string serialNumber);

        /// <summary>
        /// Warrantyデータ新規登録
        /// </summary>
        /// <param name="units">ユニット</param>
        /// <param name="ds">データソース</param>
        /// <param name="duDefective">DU不良</param>
        /// <param name="ebikeCharging">ｅチューブ充電</param>
        /// <returns>応答</returns>
        RegistWarrantyResponse RegistWarranty(IList<EtubeDataLinks.Unit> units, WarrantyDataSet ds, bool duDefective, WarrantyEbikeCharging ebikeCharging);

        /// <summary>
        /// Warrantyデータ更新
        /// </summary>
        /// <param name="warranty">ワランティー情報</param>
        /// <param name="status">状態</param>
        /// <param name="warranty_memo">管理メモ</param>
        /// <returns>応答</returns>
        UpdateWarrantyResponse UpdateWarranty(WarrantySnapshot warranty, WarrantyStatus status, string warranty_memo);

        /// <summary>
        /// Warranty画面表示 もう一つ前のチェック状況取得
        /// </summary>
        /// <param name="serial_Number">製品番号</param>
        /// <returns>応答</returns>
        GetPresetResponse GetPreset(string serial_Number);
    }
}
