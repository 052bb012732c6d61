using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 入出力が完了したタイミングを定義するクラス
    /// </summary>
    [Flags]
    public enum UnitDataAcquisitionEvent
    {
        /// <summary>接続完了 => バッテリー残量、変速機微調整値、システム情報、WakeUP設定値の取得完了</summary>
        ConnectionCompleted = 0x00000001,
        /// <summary>個別通信完了  => バッテリー残量、微調整値、システム情報、WakeUP設定値、RD/PCの場合はセンサ情報 取得完了</summary>
        SingleConnectionCompleted = 0x00000002,
        /// <summary>FW書込完了 => 完了</summary>
        FirmwareUpdated = 0x00000004,
        /// <summary>カスタマイズ完了 => 完了</summary>
        CustomizeCompleted = 0x00000008,
        /// <summary>プリセット適用開始  => 完了</summary>
        PresetApplying = 0x00000010,
        /// <summary>プリセット適用完了 => 完了</summary>
        PresetApplied = 0x00000020,
        /// <summary>OEMプリセット適用開始  => 完了</summary>
        PresetOemApplying = 0x00000040,
        /// <summary>OEMプリセット適用完了 => 完了</summary>
        PresetOemApplied = 0x00000080,
        /// <summary>保証情報反映開始</summary>
        WarrantyUpdating = 0x00000100,
        /// <summary>保証情報反映完了 => システム情報の取得完了</summary>
        WarrantyCompleted = 0x00000200,
        /// <summary>適合性なし</summary>
        NoCompatibility = 0x00000400,
        /// <summary>Power Meter接続完了</summary>
        PowerMeterConnectionCompleted = 0x00000800,
        /// <summary>Power Meter FW書込完了</summary>
        PowerMeterFirmwareUpdated = 0x00001000,
        /// <summary>Power MeterZERO OFFSET書き込み完了</summary>
        PowerMeterZeroOffset = 0x00002000,
    }
}
