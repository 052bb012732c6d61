namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// DUのユニットデータのグループコード（DUUnitDataLink）
    /// <para>同じ番号を直接書いている箇所（0x0A、0x0B、0x16、0x26、0x38）と同じ値にしている。</para>
    /// </summary>
    public enum UnitDataId : byte
    {
        /// <summary>フロント変速の設定（EXTM_FR_xxx）</summary>
        FRONT_UPS_SET_INFORMATION = 0x0A,
        /// <summary>リア変速の設定（EXTM_RA_xxx）</summary>
        REAR_UPS_SET_INFORMATION = 0x0B,
        /// <summary>ドライブユニットの診断（PU_MD_TEST_SET）</summary>
        PU_SENSOR_SET = 0x16,
        /// <summary>ドライブユニットの設定（PU_MD_xxx）</summary>
        PU_CHAINRING_SET_INFORMATION = 0x16,
        /// <summary>タイヤ周長（TIRS_xxx）</summary>
        TIRE_UPS_CALIBRATION_INFORMATION = 0x24,
        /// <summary>バッテリーの制御（MBT_xxx）</summary>
        BATREI_CONTROL_SET = 0x26,
        /// <summary>ライトの制御（LP_FR_LV_SET）</summary>
        LAMP_CONTROL_SET = 0x28,
        /// <summary>ライトの接続設定（LP_FR_CONNECTION）</summary>
        LAMP_FRONT_UPS_INFORMATION = 0x28,
        /// <summary>アナログ系の診断（PWM_TEST_SET）</summary>
        ANLTK_TEST_SET = 0x38,
    }
}
