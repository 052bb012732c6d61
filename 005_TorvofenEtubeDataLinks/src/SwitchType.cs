namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// スイッチタイプ（UnitSpec.SwitchType、SW_TYPE_SET / SW_TYPE_GET の値）
    /// </summary>
    public enum SwitchType : byte
    {
        /// <summary>変速用</summary>
        ForShift = 0x00,
    }
}
