using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.UnitLog
{
    /// <summary>
    /// ユニットログの必須ユニットを管理するクラス
    /// </summary>
    public class RequiredUnitManager
    {
        /// <summary>
        /// 接続されていない必須ユニットの機能種別を取得します。
        /// 必須ユニットは現在の自転車タイプのマスターユニット(E-BIKEではドライブユニット)で、
        /// ユニットログはその先のバッテリーもマスター経由で読む。
        /// </summary>
        /// <returns>接続されていない必須ユニットの機能種別</returns>
        public IEnumerable<UnitCategory> GetNonConnectedRequiredUnits()
        {
            return UnitManager.UnitListMaster()
                .Select(spec => spec.Category)
                .Distinct()
                .Where(category => !UnitManager.IsAnyUnitCategoryConnected(category))
                .ToList();
        }
    }
}
