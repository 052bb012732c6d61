using System.Linq;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// STユニットのUnitLog出力用のヘルパークラスです。
    /// </summary>
    public static class StUnitLogHelper
    {
        /// <summary>
        /// スイッチ割り付けのユニットログ定義項目を生成します。
        /// </summary>
        /// <param name="key">StLogItemKeyのキー(SwitchX/SwitchY/SwitchA/SwitchSc/SwitchSp)。</param>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateUnitLogDefinitionItem(string key)
        {
            var buttonType = GetButtonType(key);
            return new UnitLogDefinitionItem
                   {
                       Key = key,
                       UnitKey = null,
                       GetUnitLogData = slotNo =>
                                        {
                                            SwitchFunctionalUnit unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit
                                                    ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;

                                            if (!unit.LoadSwitchCondition())
                                            {
                                                return null;
                                            }

                                            var button = unit.Buttons.First(s => s.ButtonType == buttonType);
                                            return (long)button.ConditionValue;
                                        }
                   };
        } // CreateUnitLogDefinitionItem ()

        /// <summary>
        /// ログキーに対応するスイッチボタン種別を取得します。
        /// </summary>
        private static SwitchButtonType GetButtonType(string key)
        {
            switch (key)
            {
                case StLogItemKey.SwitchX:
                    return SwitchButtonType.X;
                case StLogItemKey.SwitchY:
                    return SwitchButtonType.Y;
                case StLogItemKey.SwitchA:
                    return SwitchButtonType.A;
                case StLogItemKey.SwitchSc:
                    return SwitchButtonType.Sc;
                case StLogItemKey.SwitchSp:
                    return SwitchButtonType.Sprinter;
                default:
                    throw new System.ArgumentException(key, "key");
            } // switch
        } // GetButtonType ()
    } // StUnitLogHelper
} // Torvofen.EtubeDataLinks
