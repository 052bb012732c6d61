/*
 * Holds, as shared static values, the minimum firmware and bootloader versions that gate
 * communication and individual features for each unit model. It also holds the drive-unit model
 * codes used for per-model input-range checks. The class compares nothing itself; it only supplies
 * the thresholds. Each version field is a separate object created when the class is first used.
 * The fields are public and not readonly, so any code can replace one, and every later reader sees
 * the change.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// F/W間での互換性を保つため、動作条件（ファームウェアバージョンによるもの、機能の実装上の制約によるもの）で条件分岐する際の判定条件を定義するクラス
    /// </summary>
    public static class CompatibilityConfig
    {
		/// <summary>
		/// 通信処理を行う際に対象とする Unit に要求する最低限のファームウェアバージョン
        /// 
        /// Basic DUの要求バージョンがこれに合致していると定義されている
		/// </summary>
		public static FirmwareVersion RequiredFirmwareVersion 
			= new FirmwareVersion (3, 0, 0);

		/// <summary>
		/// Etube ETRTO Presetファイルインポート機能が対象とする Unit に要求するETubeバージョン
		/// </summary>
		public static FirmwareVersion RequiredETubeVersion_PresetIniFileRead = 
			new FirmwareVersion (3, 3, 0);
        /// <summary>
        /// DI2 gets separate minimums for the nRF application (4.2.0) and the nRF bootloader
        /// (1.2.0). Match each against the version of the image it names, not against the other.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_DI2_NrfApplication = 
			new FirmwareVersion (4, 2, 0);
		public static FirmwareVersion RequiredFirmwareVersion_DI2_NrfBootloader = 
			new FirmwareVersion (1, 2, 0);
		/// <summary>
		/// Both STEPS nRF entries hold the same value in every component, unlike the DI2 pair
		/// above.
		/// </summary>
		public static FirmwareVersion RequiredFirmwareVersion_STEPS_NrfApplication = 
			new FirmwareVersion (255, 255, 255);
		public static FirmwareVersion RequiredFirmwareVersion_STEPS_NrfBootloader = 
			new FirmwareVersion (255, 255, 255);
		/// <summary>
		/// Built with the four-component FirmwareVersion constructor; most entries here pass three.
		/// </summary>
		public static FirmwareVersion RequiredFirmwareVersion_Bt_CalcCycleCount =
            new FirmwareVersion(1, 0, 5, 0);
        /// <summary>
        /// DuE6000 has two battery-type thresholds, 2.8.0 and 3.2.0, while DuE6001 has one, 3.3.0.
        /// The same feature name carries different numbers for each model, so pick the field by
        /// both model and feature.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_DuE6000_BatteryType =
            new FirmwareVersion(2, 8, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DuE6000_BatteryType_3_2_0 =
            new FirmwareVersion(3, 2, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DuE6001_BatteryType =
            new FirmwareVersion(3, 3, 0);
        /// <summary>
        /// Battery-item minimums differ by model: 3.2.1 for DuE6000 and 3.3.3 for DuE6001.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_DuE6000_BtItem =
            new FirmwareVersion(3, 2, 1);
        public static FirmwareVersion RequiredFirmwareVersion_DuE6001_BtItem =
            new FirmwareVersion(3, 3, 3);
        /// <summary>
        /// On DuE6000, StartMode, AssistPattern and AutoGearChange rise in steps from 2.8.0 to
        /// 3.0.0 to 3.1.0.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_DuE6000_StartMode =
            new FirmwareVersion(2, 8, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DuE6000_AssistPattern =
            new FirmwareVersion(3, 0, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DuE6000_AutoGearChange =
            new FirmwareVersion(3, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DUE8000_3_1_0 =
            new FirmwareVersion(3, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DuE6001_3_2_0 =
            new FirmwareVersion(3, 2, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DuE6002_3_1_12 =
            new FirmwareVersion(3, 1, 12);
        /// <summary>
        /// Same value as RequiredFirmwareVersion and RequiredFirmwareVersion_SC_UnitData, but a
        /// separate object, so changing one leaves the others unchanged.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_DU_Unit_Data =
            new FirmwareVersion(3, 0, 0);
        /// <summary>
        /// Every DUE8000 feature entry from AssistLimit to LightingTime is 4.1.0. Each is its own
        /// instance, so raising one leaves the others unchanged.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_DUE8000_AssistLimit =
            new FirmwareVersion(4, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DUE8000_AssistMode =
            new FirmwareVersion(4, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DUE8000_RearTeethPattern =
            new FirmwareVersion(4, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DUE8000_AssistPattern =
            new FirmwareVersion(4, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DUE8000_WalkAssist =
            new FirmwareVersion(4, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DUE8000_Destination =
            new FirmwareVersion(4, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DUE8000_LightingTime =
            new FirmwareVersion(4, 1, 0);
        /// <summary>
        /// DUE8080 needs 4.3.0 for Destination and LightingTime. DUE6002 needs 3.1.12 for the same
        /// features, matching RequiredFirmwareVersion_DuE6002_3_1_12.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_DUE8080_Destination =
            new FirmwareVersion(4, 3, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DUE8080_LightingTime =
            new FirmwareVersion(4, 3, 0);
        public static FirmwareVersion RequiredFirmwareVersion_DUE6002_Destination =
            new FirmwareVersion(3, 1, 12);
        public static FirmwareVersion RequiredFirmwareVersion_DUE6002_LightingTime =
            new FirmwareVersion(3, 1, 12);
        /// <summary>
        /// RoadSynchro minimums are set per unit: 4.2.0 for BmDn100, 3.0.4 for SmEw90, and 3.0.0
        /// for both Rd and Fd.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_BmDn100_RoadSynchro =
            new FirmwareVersion(4, 2, 0);
        public static FirmwareVersion RequiredFirmwareVersion_EWEX010_LumpShift =
            new FirmwareVersion(3, 2, 0);
        /// <summary>
        /// DFly minimums range from 3.0.0 for SwE6000 up to 4.4.0 for BtDn110, so each model's own
        /// field must be used.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_BtDn110_DFly =
			new FirmwareVersion(4, 4, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SmEw90_RoadSynchro =
            new FirmwareVersion(3, 0, 4);
        /// <summary>
        /// SC-family entries mix models and features, from 2.4.0 for ScS705 display time to 4.3.0
        /// for SC DFly.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_ScS705_DisplayTime =
            new FirmwareVersion(2, 4, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SC_LogBackup =
            new FirmwareVersion(3, 0, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SCE6010_CadPowCal =
            new FirmwareVersion(3, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SC_UnitData =
            new FirmwareVersion(3, 0, 0);
        /// <summary>
        /// The stored values here are 4.0.0, 4.0.0 and 4.1.0. Any check using these fields compares
        /// against those numbers, whatever the name's suffix says.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_SCE6000_3_3_0 =
            new FirmwareVersion(4, 0, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SCE6010_3_3_0 =
            new FirmwareVersion(4, 0, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SCE8000_3_3_0 =
            new FirmwareVersion(4, 1, 0);
		/// <summary>
		/// NrfDcas is 4.3.0 for SCMT800 and EWEU101 but 255.255.255 for SCE8000.
		/// </summary>
		public static FirmwareVersion RequiredFirmwareVersion_SCMT800_NrfDcas =
			new FirmwareVersion(4, 3, 0);
		public static FirmwareVersion RequiredFirmwareVersion_SCE8000_NrfDcas =
			new FirmwareVersion(255, 255, 255);
        public static FirmwareVersion RequiredFirmwareVersion_SC_DFly =
            new FirmwareVersion(4, 3, 0);
        /// <summary>
        /// Switch-unit entries pair a model with a feature. Every M8050 field is 3.1.0; the M9050
        /// fields are 3.2.0 or 3.3.0.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_SwRl70_CTD =
            new FirmwareVersion(3, 0, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SWM8050L_ChangeSw =
            new FirmwareVersion(3, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SwM8050_DFly =
            new FirmwareVersion(3, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SwM8050L_3_3_0 =
            new FirmwareVersion(3, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SwM9050L_3_2_0 =
            new FirmwareVersion(3, 2, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SWM9050L_ChangeSw =
            new FirmwareVersion(3, 3, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SwM9050_DFly =
            new FirmwareVersion(3, 3, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SwM9050L_3_3_0 =
            new FirmwareVersion(3, 3, 0);
		public static FirmwareVersion RequiredFirmwareVersion_SwE8000L_3_3_0 =
			new FirmwareVersion(3, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_St6770_DFly =
            new FirmwareVersion(3, 2, 0);
        public static FirmwareVersion RequiredFirmwareVersion_St9070_DFly =
            new FirmwareVersion(3, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_StR9150_DFly =
            new FirmwareVersion(3, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_SwE6000_DFly =
            new FirmwareVersion(3, 0, 0);
        /// <summary>
        /// Teeth-pattern minimums are 2.7.0 for both 6870 units, but for the 9050 units they
        /// differ: 3.1.0 for Rd9050 and 3.5.0 for Fd9050.
        /// </summary>
        public static FirmwareVersion RequiredFirmwareVersion_Teeth_ptn_Rd6870 =
            new FirmwareVersion(2, 7, 0);
        public static FirmwareVersion RequiredFirmwareVersion_Teeth_ptn_Rd9050 =
            new FirmwareVersion(3, 1, 0);
        public static FirmwareVersion RequiredFirmwareVersion_Rd_RoadSynchro =
            new FirmwareVersion(3, 0, 0);
        public static FirmwareVersion RequiredFirmwareVersion_Teeth_ptn_Fd6870 =
            new FirmwareVersion(2, 7, 0);
        public static FirmwareVersion RequiredFirmwareVersion_Teeth_ptn_Fd9050 =
            new FirmwareVersion(3, 5, 0);
        public static FirmwareVersion RequiredFirmwareVersion_Fd_RoadSynchro =
            new FirmwareVersion(3, 0, 0);
		public static FirmwareVersion RequiredFirmwareVersion_EWEU101_NrfDcas =
			new FirmwareVersion(4, 3, 0);
		public static FirmwareVersion RequiredFirmwareVersion_EWWU101_DFly =
			new FirmwareVersion(4, 3, 0);
		/// <summary>
		/// Connection minimums: 3.0.2 for PCE1 and 3.0.0 for BCR2. The parallel PC interface unit
		/// also needs 3.0.0.
		/// </summary>
		public static FirmwareVersion RequiredFirmwareVersion_PCE1_Connected =
			new FirmwareVersion(3, 0, 2);
		public static FirmwareVersion RequiredFirmwareVersion_BCR2_Connected =
			new FirmwareVersion(3, 0, 0);
		public static FirmwareVersion RequiredParallelPcInterfaceUnitVersion =
			new FirmwareVersion(3, 0, 0);
        /// <summary>
        /// Bootloader thresholds use BootloaderVersion, a different type from FirmwareVersion, each
        /// with four components.
        /// </summary>
        public static BootloaderVersion RequiredBootloaderVersion_SubstrateNo =
            new BootloaderVersion(3, 2, 4, 0);
        public static BootloaderVersion RequiredDcas2iBootloaderVersion =
            new BootloaderVersion(4, 0, 0, 0);
        public static BootloaderVersion RequiredDcas2BootloaderVersion =
            new BootloaderVersion(3, 2, 0, 0);

        /// <summary>
        /// ドライブユニットのモデルコード（DuInputRange の機種別の判定に使用）
        /// </summary>
        public const string MODEL_DU_E6000 = EtubeData.Constants.Units.ModelNoes.DuE6000;
        /// <summary>
        /// These are const, so their values are fixed at compile time from the EtubeData
        /// model-number constants and built into any code that uses them.
        /// </summary>
        public const string MODEL_DU_E6001 = EtubeData.Constants.Units.ModelNoes.DuE6001;
        public const string MODEL_DU_E6002 = EtubeData.Constants.Units.ModelNoes.DuE6002;
        public const string MODEL_DU_E6010 = EtubeData.Constants.Units.ModelNoes.DuE6010;
        public const string MODEL_DU_E6012 = EtubeData.Constants.Units.ModelNoes.DuE6012;
        public const string MODEL_DU_E6050 = EtubeData.Constants.Units.ModelNoes.DuE6050;
        public const string MODEL_DU_E8000 = EtubeData.Constants.Units.ModelNoes.DuE8000;
        public const string MODEL_DU_E8080 = EtubeData.Constants.Units.ModelNoes.DuE8080;
    }
}
