using Torvofen.EtubeDataLinks;
using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// マスター機能を定義するクラス
    /// </summary>
    [Flags]
    public enum MasterFunc : uint
    {
        /// <summary> マスター機能未定義 </summary>
        None                   = 0x00000000,
        /// <summary> システム動作表示 </summary>
        [KeyFuncAttribute(KeyFunc.BatteryLevelDisplay)]
        SystemOperating        = 0x00000001,
        /// <summary> 充電インジケーター表示 </summary>
        [KeyFuncAttribute(KeyFunc.ChargerSocket)]
        Charge                 = 0x00000002,
        /// <summary> 外変速 </summary>
        [KeyFuncAttribute(KeyFunc.ExtShift | KeyFunc.AdjustSwitch, KeyFunc.ExtShift)]
        ExtShift               = 0x00000004,
        /// <summary> 内変速 </summary>
        [KeyFuncAttribute(KeyFunc.IntShift)]
        IntShift               = 0x00000008,
        /// <summary> 外微調整 </summary>
        [KeyFuncAttribute(KeyFunc.ExtShift | KeyFunc.AdjustSwitch,KeyFunc.ExtShift)]
        ExtAdjust              = 0x00000010,
        /// <summary> SW微調整(Ew-WU100) </summary>
        [KeyFuncAttribute(KeyFunc.IntShift | KeyFunc.AdjustValueDisplay)] // とりあえずDi2変速のキーファンクション
        IntAdjust              = 0x00000020,
        /// <summary> 自動変速 </summary>
        [KeyFuncAttribute(KeyFunc.AutoModeSwitch)]
        AutoShift              = 0x00000040,
        /// <summary> サス </summary>
        [KeyFuncAttribute(KeyFunc.SUSConditionDisplay)]
        SUS                    = 0x00000080,
        /// <summary> シンクロ </summary>
        [KeyFuncAttribute(KeyFunc.SynchroModeDisplay)]
        Synchro                = 0x00000100,
        /// <summary> アシストモード </summary>
        [KeyFuncAttribute(KeyFunc.AssistModeDisplay)]
        Assist                 = 0x00000200,
        /// <summary> FSUS3ポジ </summary>
        [KeyFuncAttribute(KeyFunc.FSUS3PostionMotions)]
        FSUS3PostionMotions    = 0x00000400,
        /// <summary> RSUS3ポジ </summary>
        [KeyFuncAttribute(KeyFunc.RSUS3PostionMotions)]
        RSUS3PostionMotions    = 0x00000800,
        /// <summary> ランプON/OFF/照明切替SW </summary>
        [KeyFuncAttribute(KeyFunc.LampSW)]
        DisplayChangeoverSwitch = 0x00001000,
        /// <summary> アシストロック一時解除SW </summary>
        [KeyFuncAttribute(KeyFunc.AssistLock)]
        AssistLockTempRelease  = 0x00002000,
        /// <summary> 自動切替 </summary>
        [KeyFuncAttribute(KeyFunc.AutoDisplay)]
        AutoShift2             = 0x00004000,
        /// <summary> SUSｼﾝｸﾛ </summary>
        [KeyFuncAttribute(KeyFunc.RearSupportAndSynchro)]
        RearSupportAndSynchro = 0x00008000,
        /// <summary> SUS３ポジションスイッチ </summary>
        [KeyFuncAttribute(KeyFunc.SUSUpDownSW)]
        SUSUpDown = 0x00010000,
        /// <summary> 初期化エラー </summary>
        Invalid                = 0x80000000,
            
    }
}
