namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// スイッチタイプ（UnitSpec.SwitchType、SW_TYPE_SET / SW_TYPE_GET の値）
    /// </summary>
    public enum E_SWITCH_TYPE : byte
    {
        /// <summary>変速用</summary>
        FOR_SHIFT = 0x00,
        /// <summary>アシスト用</summary>
        FOR_ASSIST = 0x02,
    }
}
