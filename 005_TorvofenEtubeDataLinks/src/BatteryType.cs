namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// DUにつながるバッテリーの種別（DCC_CMD_MBT_BT_TYPE_GET の先頭バイト）
    /// </summary>
    public enum BatteryType : byte
    {
        /// <summary>BT-E6000</summary>
        BtE6000 = 0x01,
        /// <summary>BT-E6010</summary>
        BtE6010 = 0x02,
        /// <summary>BT-E6001</summary>
        BtE6001 = 0x03,
        /// <summary>BT-E8010</summary>
        BtE8010 = 0x04,
        /// <summary>BT-E8020</summary>
        BtE8020 = 0x05,
        /// <summary>ウルトラスモールバッテリ（応答 0x00 0x08 をこの値に置き換える）</summary>
        UltaSmall = 0x08,
    }
}
