using Commons.Attributes;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Unit 種別
    /// </summary>
    public enum UnitCategory
    {
        /// <summary>不明(表示上は「Di2-ERV300」)</summary>
        /// <remarks>
        /// 未知のデバイスは、とりあえず「Di2-ERV300」として表示する
        /// </remarks>
        Unknown = 0,
        /// <summary>PCインターフェイス</summary>
        PCInterface = 1,
        /// <summary>フロント駆動 Unit</summary>
        BMR = 2,
        /// <summary>駆動ボックス</summary>
        BTR2 = 3,
        /// <summary>ディスプレイ</summary>
        DU = 4,
        /// <summary>バッテリ</summary>
        BT = 5,
        /// <summary>EW-WU101/EW-WU111</summary>
        EW = 6,
        /// <summary>サイクルコンピューター</summary>
        SC = 7,
        /// <summary>フロントディレイラー</summary>
        FD = 8,
        /// <summary>リアディレイラー</summary>
        RD = 9,
        /// <summary>マスタースイッチ</summary>
        MU = 10,
        /// <summary>クラッチ治具</summary>
        CJ = 11,
        /// <summary>フロントサスペンション</summary>
        FSUS = 12,
        /// <summary>リアサスペンション</summary>
        RSUS = 13,
        /// <summary>サスペンションスイッチ</summary>
        SUSSW = 14,
        /// <summary>スモールテール</summary>
        ST = 15,
        /// <summary>変速機（ETUBE非対応 2010年海外テスト用）</summary>
        SW = 16,
        /// <summary>EW-WU100</summary>
        EWW = 17,
        /// <summary>非表示</summary>
        [Text("Di2 Adapter")]
        Di2Adapter = 18,
        /// <summary>PowerMeter</summary>
        PowerMeter = 19,
        /// <summary>Other</summary>
        Other = 20,
        /// <summary>Firmware broken</summary>
        FirmwareBroken = 21,
        /// <summary>CS(変速段はRD側として扱う)</summary>
        CS = 22,
        /// <summary>Wire-type battery</summary>
        BatteryWireType = 23,
        /// <summary>Sensor</summary>
        sensor = 24,
        /// <summary>Urban city fork</summary>
        UrbanCityFork = 25,
        /// <summary>Urban city BK</summary>
        UrbanCityBK = 26,
        /// <summary>SW-E8000 double type (two-button right switch)</summary>
        SwE8000RDoubleType = 27,
    }
}
