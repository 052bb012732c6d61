using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 駆動系ユニットログ
    /// </summary>
    public static class DULogItemKey
    {
        /// <summary>
        /// タイヤサイズ
        /// </summary>
        public const string TireCircumference = "TireCircumference";

        /// <summary>
        /// RD種別
        /// </summary>
        public const string RearForm = "RearForm";

        /// <summary>
        /// 電動アシスト機種判別コード
        /// </summary>
        public const string RearPowerType = "RearPowerType";

        /// <summary>
        /// 変速段数
        /// </summary>
        public const string MaxGear = "MaxGear";

        /// <summary>
        /// Fcの歯数
        /// </summary>
        public const string FrontTeeth = "FrontTeeth";

        /// <summary>
        /// RDの歯数
        /// </summary>
        public const string RearTeeth = "RearTeeth";

        /// <summary>
        /// RDの歯数異歯対応パターン
        /// </summary>
        public const string RearTeethPattern = "ToothGroupSelection";

        /// <summary>
        /// ライト
        /// </summary>
        public const string Lamp = "Lamp";

        /// <summary>
        /// 押し歩きアシストスイッチ入力
        /// </summary>
        public const string WalkAssistPower = "WalkAssist";

        /// <summary>
        /// Speed Sensor Magnet取付角度
        /// </summary>
        public const string MountingAngle = "MountingAngle";

        /// <summary>
        /// Assist Mode to Boost & Trail & Eco
        /// </summary>
        public const string AssistPattern = "AssistPattern";

        /// <summary>
        /// 仕向け先ID
        /// </summary>
        public const string DestinationFactory = "DestinationFactory";

        /// <summary>
        /// 仕向け先ID
        /// </summary>
        public const string DestinationOem = "Destination";

        /// <summary>
        /// ライト消灯設定
        /// </summary>
        public const string LightingTime = "LightingTime";

        /// <summary>
        /// 総移動距離
        /// </summary>
        public const string TotalDistance = "TotalDistance";

        /// <summary>
        /// キャラクタリスティック
        /// </summary>
        public const string RidingCharacteristic = "RidingCharacteristic";

        /// <summary>
        /// Boostモードかける率
        /// </summary>
        public const string AssistModeBoostRatio = "AssistModeBoostRatio";

        /// <summary>
        /// Boostモードのトルク感度
        /// </summary>
        public const string AssistModeBoostTorque = "AssistModeBoostTorque";

        /// <summary>
        /// Boostモードの出力制限値
        /// </summary>
        public const string AssistModeBoostPowerLimit = "AssistModeBoostPowerLimit";

        /// <summary>
        /// Trailモードかける率
        /// </summary>
        public const string AssistModeTrailRatio = "AssistModeTrailRatio";

        /// <summary>
        /// Trailモードのトルク感度
        /// </summary>
        public const string AssistModeTrailTorque = "AssistModeTrailTorque";

        /// <summary>
        /// Trailモードの出力制限値
        /// </summary>
        public const string AssistModeTrailPowerLimit = "AssistModeTrailPowerLimit";

        /// <summary>
        /// Ecoモードかける率
        /// </summary>
        public const string AssistModeEcoRatio = "AssistModeEcoRatio";

        /// <summary>
        /// Ecoモードのトルク感度
        /// </summary>
        public const string AssistModeEcoTorque = "AssistModeEcoTorque";

        /// <summary>
        /// Ecoモードの出力制限値
        /// </summary>
        public const string AssistModeEcoPowerLimit = "AssistModeEcoPowerLimit";

        /// <summary>
        /// 通常走行時の変速モード
        /// </summary>
        public const string AutoGearChangeMode = "AutoGearChangeModeLog";

        /// <summary>
        /// 変速調整機能 変速操作への反応度合い
        /// </summary>
        public const string AutoGearChangeAdjust = "AutoGearChangeAdjustLog";

        /// <summary>
        /// 変速させすぎを防ぐ機能
        /// </summary>
        public const string ShiftNumberLimit = "ShiftNumberLimit";

        /// <summary>
        /// 発進モード
        /// </summary>
        public const string StartMode = "StartMode";
    }
}
