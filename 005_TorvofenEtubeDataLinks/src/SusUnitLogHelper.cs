namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// サスペンションユニットのUnitLog出力用のヘルパークラスです。
    /// </summary>
    public static class SusUnitLogHelper
    {
        /// <summary>
        /// SUSタイプ(0=シングル,1＝ハードコントロール)を指定したユニットログ定義項目を生成します。
        /// </summary>
        /// <returns>生成したUnitLog定義項目情報。</returns>
        public static UnitLogDefinitionItem CreateItemSusType()
        {
            return new UnitLogDefinitionItem
                   {
                       Key = SusLogItemKey.SusType,
                       UnitKey = null,
                       GetUnitLogData = slotNo =>
                                        {
                                            byte mode;
                                            if (!MuBaseUnit.GetSuspensionClass(slotNo, out mode))
                                            {
                                                return null;
                                            }

                                            return mode;
                                        }
                   };
        } // CreateItemSusType ()
    } // SusUnitLogHelper
} // Torvofen.EtubeDataLinks
