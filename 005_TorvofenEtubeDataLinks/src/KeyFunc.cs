using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// キーファンクションを定義するクラス
    /// </summary>
    [Flags]
    public enum KeyFunc : uint
    {
        /// <summary> キーファンクション未定義 </summary>
        None                    = 0x00000000,
        /// <summary> バッテリ残量 </summary>
        BatteryLevelDisplay     = 0x00000001,
        /// <summary> 充電ポート </summary>
        ChargerSocket           = 0x00000002,
        /// <summary> 外シフト </summary>
        ExtShift                = 0x00000004,
        /// <summary> Di2シフト </summary>
        IntShift                = 0x00000008,
        /// <summary> SW動作切替 </summary>
        AdjustSwitch            = 0x00000010,
        /// <summary> Di2微調整、AdjustLN Di2 </summary>
        AdjustValueDisplay      = 0x00000020,
        /// <summary> Di2自動 </summary>
        AutoModeSwitch          = 0x00000040,
        /// <summary> SUS </summary>
        SUSConditionDisplay     = 0x00000080,
        /// <summary> Di2同調 </summary>
        SynchroModeDisplay      = 0x00000100,
        /// <summary> Di2アシスト </summary>
        AssistModeDisplay       = 0x00000200,
        /// <summary> 3ポジションSUS(FRONT) </summary>
        FSUS3PostionMotions     = 0x00000400,
        /// <summary> 3ポジションSUS(REAR) </summary>
        RSUS3PostionMotions     = 0x00000800,
        /// <summary> LAMP SW </summary>
        LampSW                  = 0x00001000,
        /// <summary> 電力制限中 </summary>
        AssistLock              = 0x00002000,
        /// <summary> Di2オートAB切替 </summary>
        AutoDisplay             = 0x00004000,
        /// <summary> リヤアシストシンクロ </summary>
        RearSupportAndSynchro   = 0x00008000,
        /// <summary> SUS３ポジションスイッチ </summary>
        SUSUpDownSW             = 0x00010000,
        /// <summary> 初期化エラー </summary>
        Invalid                 = 0x80000000,
    }
}
