using System;
using System.Linq;
using Torvofen.EtubeDataLinks;
using Commons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// スイッチユニット専用Util
    /// </summary>
    public static class SwitchUnitCommon
    {
        #region 定数

        /// <summary>
        /// The pattern removes a suffix such as " for Shift", so "SW-M8050-L for Shift" becomes
        /// "SW-M8050-L".
        /// </summary>
        private const string REG_STR = " for [a-zA-Z]*";

        /// <summary>
        /// This removes "-L", or a two-character pair made of '-' or 'L' followed by '-' or 'R', for
        /// example "-R" or "LR".
        /// </summary>
        private const string DIRECTION_STR = @"\-L|[\-L][\-R]";

        #endregion

        #region メソッド

        /// <summary>
        /// ユニット名から製品名までのみ抽出
        /// </summary>
        /// <param name="unitName">ユニット名(品番を想定)</param>
        /// <returns>ユニット名から製品名までの文字列</returns>
        public static string GetRemoveAttributeName(string unitName)
        {
            return unitName.ReplaceRegex(REG_STR, string.Empty);
        }
        public static string GetRemoveDirectionName(string unitName)
        {
            return unitName.ReplaceRegex( DIRECTION_STR, string.Empty);
        }

        /// <summary>
        /// タイプ切替機能サポート可否フラグ
        /// </summary>
        /// <param name="unit"></param>
        public static bool IsSupportedChangeType(Unit unit)
        {
            // Every "SW-E6000…" model number is accepted here before the exact-name switch,
            // whatever its suffix.
            if (unit.UnitSpec.ModelNo.StartsWith("SW-E6000"))
            {
                return true;
            }
            switch (unit.UnitSpec.ModelNo) {
                case "SW-E6010-L for Assist":
                case "SW-E6010-L for Shift":
                    return true;
                case "SW-M8050-L for Shift":
                case "SW-M8050-L for Assist":
                case "SW-E8000-L for Assist":
                case "SW-E8000-L for Shift":
                    // Both SW-M8050-L and SW-E8000-L use the SW-M8050-L firmware threshold.
                    return unit.IsCurrentVersionExceed(CompatibilityConfig.RequiredFirmwareVersion_SWM8050L_ChangeSw);
                case "SW-M9050-L for Shift":
                case "SW-M9050-L for Assist":
                    return unit.IsCurrentVersionExceed(CompatibilityConfig.RequiredFirmwareVersion_SWM9050L_ChangeSw);
                default:
                    return false;
            }

        }

        /// <summary>
        /// タイプ切替機能完了の為、完了画面チェック
        /// </summary>
        /// <param name="target">書込対象ユニットインスタンス</param>
        /// <returns></returns>
        public static bool HasAfterChangeCompatibility(Unit target)
        {
            // With the " for X" suffix removed, both the Shift and Assist variants of a switch
            // share this prefix.
            string removeName = GetRemoveAttributeName(target.UnitSpec.ModelNo);
            //スイッチ接続時
            if (target.UnitSpec.ModelNo == "SW-E8000-L for Shift" && ApplicationCommons.CurrentBikeType.BikeType == BikeType.EMTB)
            {
                //スイッチを接続していない
                return !UnitManager.IsAnyUnitConnected("DU-E8080", "SC-E6010");
            }
            //Assist,Shiftの混在
            return UnitManager.CurrentBikeTypeDataLink.GetSupportedUnits().Where(
                tuple => tuple.Item1.Category.In(UnitCategory.SW, UnitCategory.ST)).Select(tuple => tuple.Item1).Count(
                u => u.ModelNo.StartsWith(removeName)) >= 2;
        }
        /// <summary>
        /// 不変条件チェック機能
        /// </summary>
        /// <param name="target">書込対象ユニットインスタンス</param>
        /// <returns>エラー無しの時true</returns>
        public static bool CheckUnChangedCondition(Unit target)
        {
            bool errExist = false;
            bool isCs = ApplicationCommons.CurrentBikeType.BikeType.In(BikeType.MTB);
            bool isJakella = ApplicationCommons.CurrentBikeType.BikeType.In(BikeType.OtherEBike);
            bool isJake = ApplicationCommons.CurrentBikeType.BikeType.In(BikeType.EMTB);
            bool isJakeTypeSwitch = ( isJake &&
                UnitManager.IsAnyUnitConnected("DU-E8080", "SC-E6010"));
            // A Shift switch is rejected when an EMTB bike has DU-E8080 or SC-E6010 connected, or
            // when an OtherEBike bike has any SC unit connected.
            bool isJakeValidater = ( isJakeTypeSwitch ||
                (isJakella && UnitManager.IsAnyUnitCategoryConnected(UnitCategory.SC)));
            // Each rule ORs into errExist, so any single match makes the result false. A model
            // with no rule always passes.
            errExist |= (target.UnitSpec.ModelNo == "SW-E6000 for Shift" && ( isJakella || isJake ));
            errExist |= (target.UnitSpec.ModelNo == "SW-E6010-L for Shift" && ( isJakella || isJake )) ;
            errExist |= (target.UnitSpec.ModelNo == "SW-M8050-L for Shift" && isJakeValidater);
            errExist |= (target.UnitSpec.ModelNo == "SW-M9050-L for Shift" && isJakeValidater);
            errExist |= (target.UnitSpec.ModelNo == "SW-E8000-L for Shift" && isJakeValidater);
            errExist |= (target.UnitSpec.ModelNo == "SW-M8050-L for Assist" && isCs);
            errExist |= (target.UnitSpec.ModelNo == "SW-E8000-L for Assist" && isCs);
            // SW-M9050-L Assist is rejected on MTB only when an SC unit is connected, while the
            // M8050 and E8000 Assist variants are rejected on MTB unconditionally.
            errExist |= (target.UnitSpec.ModelNo == "SW-M9050-L for Assist" && isCs && UnitManager.IsAnyUnitCategoryConnected(UnitCategory.SC));
            return !errExist;
        }
        #endregion
    }
}
