namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// DUのユニットデータのコマンドコード（DUUnitDataLink）
    /// <para>設定コマンドの値。取得はこの値に 0x04 を足したコマンド。</para>
    /// </summary>
    public enum UnitDataType : byte
    {
        /// <summary>DCC_CMD_EXTM_FR_EVEGEA_STG_SET</summary>
        FRONT_UPS_SET_INFORMATION_FR_EVEGEA_STG = 0x20,

        /// <summary>DCC_CMD_EXTM_RA_EVEGEA_STG_SET</summary>
        REAR_UPS_SET_INFORMATION_RA_EVEGEA_STG = 0x20,
        /// <summary>DCC_CMD_EXTM_RA_SFT_INF_SET</summary>
        REAR_UPS_SET_INFORMATION_RA_SFT_INF = 0x28,
        /// <summary>DCC_CMD_EXTM_RA_STARTMODE_SET_C</summary>
        REAR_UPS_SET_INFORMATION_RA_STARTMODE = 0x30,
        /// <summary>DCC_CMD_EXTM_RA_SFT_MODE_SET_C</summary>
        REAR_UPS_SET_INFORMATION_RA_SFT_MODE = 0x38,
        /// <summary>DCC_CMD_EXTM_RA_AUTO_CDN_SET_C</summary>
        REAR_UPS_SET_INFORMATION_RA_AUTO_CDN = 0x40,
        /// <summary>DCC_CMD_EXTM_RA_TEETH_PTN_SET（MUUnitDataLink と同じ 0xB0）</summary>
        REAR_UPS_SET_INFORMATION_RA_TEETH_PTN = 0xB0,

        /// <summary>PU_MD_TEST_SET</summary>
        PU_SENSOR_SET_PU_MD_TEST = 0x00,
        /// <summary>DCC_CMD_PU_MD_MOUNT_ANGLE_SET</summary>
        PU_CHAINRING_SET_INFORMATION_PU_MD_MOUNT_ANGLE = 0x10,
        /// <summary>DCC_CMD_PU_MD_ASSIST_MODE_OUTPUT_SET_C（+0x10、+0x18 も使う）</summary>
        PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_MODE = 0x20,
        /// <summary>DCC_CMD_PU_MD_ASSIST_LOCK_SET_C</summary>
        PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_LOCK = 0x40,
        /// <summary>DCC_CMD_PU_MD_LIGHTING_TIME_SET</summary>
        PU_CHAINRING_SET_INFORMATION_PU_MD_LIGHTING_TIME = 0x48,
        /// <summary>DCC_CMD_PU_MD_DESTINATION_SET</summary>
        PU_CHAINRING_SET_INFORMATION_PU_MD_DESTINATION = 0x50,
        /// <summary>DCC_CMD_PU_MD_WALK_POW_SET_C</summary>
        PU_CHAINRING_SET_INFORMATION_PU_MD_WALK_POW = 0x58,

        /// <summary>DCC_CMD_TIRS_FR_CIRCUM_SET</summary>
        TIRE_UPS_CALIBRATION_INFORMATION_TIRS_FR_CIRCUM = 0x00,

        /// <summary>MBT_TEST_SET</summary>
        BATREI_CONTROL_SET_MBT_TEST = 0x20,
        /// <summary>MBT_LED_SET</summary>
        BATREI_CONTROL_SET_MBT_LED_SET = 0x28,
        /// <summary>DCC_CMD_MBT_BT_TYPE（取得は +0x04）</summary>
        BATREI_CONTROL_SET_MBT_BT_TYPE = 0x30,
        /// <summary>MBT_SOC2_GET（Smrd79AUnit、SmBmr1Unit と同じ 0x44）</summary>
        BATREI_CONTROL_SET_MBT_SOC2_GET = 0x44,

        /// <summary>LP_FR_LV_SET</summary>
        LAMP_CONTROL_SET_LP_FR_LV = 0x00,
        /// <summary>DCC_CMD_LP_FR_CONNECTION_SET</summary>
        LAMP_FRONT_UPS_INFORMATION_LP_FR_CONNECTION = 0x08,

        /// <summary>PWM_TEST_SET（FcR9100PUnit の DCC_CMD_PWM_TEST_SET_C と同じ 0x00）</summary>
        ANLTK_TEST_SET_PWM_TEST = 0x00,
    }
}
