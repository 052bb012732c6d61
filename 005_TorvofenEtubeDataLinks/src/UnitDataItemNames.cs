namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニットからダウンロードするデータ項目名を提供します。
    /// フィールドの名称はダウンロード項目名と対応しています。
    /// </summary>
    public static class UnitDataItemNames
    {
        #region Common Setting Category

        /// <summary>
        /// 共通設定カテゴリ内のダウンロード項目を提供します。
        /// </summary>
        public static class CommonSetting
        {
            /// <summary>
            /// システム時計時刻の項目名を取得します。
            /// </summary>
            /// <remarks>
            /// 日時情報を "yyyy-MM-ddTHH:mm:ss" 形式の文字列で提供します。
            /// </remarks>
            public static readonly string OutputDateTime = "output_date_time";

            /// <summary>
            /// 接続端末情報の項目名を取得します。
            /// </summary>           
            public static readonly string TerminalInfo = "terminal_info";

            /// <summary>
            /// 接続PCインターフェースの項目名を取得します。(USB/WEB)
            /// </summary>
            public static readonly string PCInterface = "pc_interface";

            /// <summary>
            /// e-TUBEプロジェクトのバージョンの項目名を取得します。
            /// </summary>
            public static readonly string EtubeProjectVersion  = "e-tube_project_version";

            /// <summary>
            /// ソフトウェアバージョンの項目名を取得します。
            /// </summary>
            public static readonly string SoftwareVersion = "software_version";

            /// <summary>
            /// ブートローダバージョンの項目名を取得します。
            /// </summary>
            public static readonly string BootLoaderVersion = "boot_loader_version";

            /// <summary>
            /// ソフトデバイスバージョンの項目名を取得します。
            /// </summary>
            public static readonly string SoftDeviceVersion = "soft_device_version";

            /// <summary>
            /// アプリケーションバージョンの項目名を取得します。
            /// </summary>
            public static readonly string ApplicationVersion = "application_version";
        }

        #endregion

        #region Unit Setting

        /// <summary>
        /// ユニット情報カテゴリ内のダウンロード項目名を提供します。
        /// </summary>
        public static class UnitSetting
        {
            /// <summary>
            /// DCAS シリアル番号の項目名を提供します。
            /// </summary>
            public static readonly string DcasSerialNo = "dcas_serial_no";

            /// <summary>
            /// ファームウェアバージョンの項目名を提供します。
            /// </summary>
            public static readonly string FirmwareVersion = "firmware_version";

            /// <summary>
            /// 自転車番号の項目名を提供します。
            /// </summary>
            public static readonly string BikeNumber = "bike_number";

            /// <summary>
            /// ブランドの項目名を提供します。
            /// </summary>
            public static readonly string BikeBrand = "bike_manufacturer_name";

            /// <summary>
            /// 型式の項目名を提供します。
            /// </summary>
            public static readonly string BikeModel = "bike_model";

            /// <summary>
            /// 名称の項目名を提供します。
            /// </summary>
            public static readonly string BikeName = "bike_name";

            /// <summary>
            /// 製造シリアル番号の項目名を提供します。
            /// </summary>
            public static readonly string ProductionSerialNo = "production_serial_no";

            /// <summary>
            /// クランク位置の項目名を提供します。
            /// </summary>
            public static readonly string CrankPosition = "crank_position";

            /// <summary>
            /// 製造シリアル番号(その他)の項目名を提供します。
            /// </summary>
            public static readonly string ProductionSerialNoOther = "production_serial_no_other";
        }

        #endregion

        #region Connection Setting

        /// <summary>
        /// 接続機器情報カテゴリ内のダウンロード項目名を提供します。
        /// </summary>
        public static class ConnectionSetting
        {
            /// <summary>
            /// バッテリー情報の項目名を提供します。
            /// </summary>
            public static class Battery
            {
                /// <summary>
                /// ファームウェアバージョンの項目名を提供します。
                /// </summary>
                public static readonly string FirmwareVersion = "battery_firmware_version";
            }
        }

        #endregion

        #region Setting
        /// <summary>
        /// パワーメータ設定情報カテゴリ内のダウンロード項目名を提供します。
        /// </summary>
        public static class Setting
        {
            /// <summary>
            /// パワーメーター設定情報カテゴリ内のダウンロード項目を提供します。
            /// パワーメーターモデルのみ存在する項目名を提供します。
            /// </summary>
            public static class PowerMeter
            {
                /// <summary>
                /// 校正係数K11(チャンネル1)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK11 = "corr_coef_k11";

                /// <summary>
                /// 校正係数K12(チャンネル1)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK12 = "corr_coef_k12";

                /// <summary>
                /// 校正係数K13(チャンネル1)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK13 = "corr_coef_k13";

                /// <summary>
                /// 校正係数K14(チャンネル1)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK14 = "corr_coef_k14";

                /// <summary>
                /// 校正係数K21(チャンネル2)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK21 = "corr_coef_k21";

                /// <summary>
                /// 校正係数K22(チャンネル2)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK22 = "corr_coef_k22";

                /// <summary>
                /// 校正係数K23(チャンネル2)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK23 = "corr_coef_k23";

                /// <summary>
                /// 校正係数K24(チャンネル2)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK24 = "corr_coef_k24";

                /// <summary>
                /// 校正係数K31(チャンネル3)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK31 = "corr_coef_k31";

                /// <summary>
                /// 校正係数K32(チャンネル3)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK32 = "corr_coef_k32";

                /// <summary>
                /// 校正係数K33(チャンネル3)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK33 = "corr_coef_k33";

                /// <summary>
                /// 校正係数K34(チャンネル3)の項目名を提供します。
                /// </summary>
                public static readonly string CorrCoefK34 = "corr_coef_k34";

                /// <summary>
                /// 校正温度(チャンネル1)の項目名を提供します。
                /// </summary>
                public static readonly string CalibCh1 = "calib_ch1";

                /// <summary>
                /// 校正温度(チャンネル2)の項目名を提供します。
                /// </summary>
                public static readonly string CalibCh2 = "calib_ch2";

                /// <summary>
                /// 校正温度(チャンネル3)の項目名を提供します。
                /// </summary>
                public static readonly string CalibCh3 = "calib_ch3";

                /// <summary>
                /// 校正時温度の項目名を提供します。
                /// </summary>
                public static readonly string calib_temp = "calib_temp";
            }
        }

        /// <summary>
        /// 機能設定情報1カテゴリ内のダウンロード項目を提供します。
        /// </summary>
        public static class Setting1
        {
            /// <summary>
            /// タイヤ周長の項目名を取得します。
            /// </summary>
            public static readonly string TyreCircumference = "tyre_circumference";

            /// <summary>
            /// 駆動ユニット取付角度の項目名を提供します。
            /// </summary>
            public static readonly string DriveUnitInstallationAngle = "drive_unit_installation_angle";

            /// <summary>
            /// フロント歯数パターンの項目名を提供します。
            /// </summary>
            public static readonly string NumberOfFrontGearTeeth = "number_of_front_gear_teeth";

            /// <summary>
            /// 変速制御の項目名を提供します。
            /// </summary>
            public static readonly string GearShiftingType = "gear_shifting_type";

            /// <summary>
            /// 動作モード設定の項目名を提供します。
            /// </summary>
            public static readonly string Method = "method";

            /// <summary>
            /// 最大多段数設定の項目名を提供します。
            /// </summary>
            public static readonly string MaximumNumberOfGears = "maximum_number_of_gears";

            /// <summary>
            /// リア歯数パターンの項目名を提供します。
            /// </summary>
            public static readonly string NumberOfRearGearTeeth = "number_of_rear_gear_teeth";

            /// <summary>
            /// スプロケット形状の項目名を提供します。
            /// </summary>
            public static readonly string RearTeethPattern = "rear_teeth_pattern";

            /// <summary>
            /// 設定仕向先(外国規格)の項目名を提供します。
            /// </summary>
            public static readonly string DestinationFactory = "destination_factory";

            /// <summary>
            /// 設定仕向先(国内OEM)の項目名を提供します。
            /// </summary>
            public static readonly string DestinationOem = "destination_oem";


            /// <summary>
            /// ライトON時間(補助START時間)の項目名を提供します。
            /// </summary>
            public static readonly string LightingTime = "lighting_time";
        }

        /// <summary>
        /// 機能設定情報2カテゴリ内のダウンロード項目を提供します。
        /// </summary>
        public static class Setting2
        {
            /// <summary>
            /// SUS種類の項目名を提供します。
            /// </summary>
            public const string SusType = "sus_type";

            /// <summary>
            /// モデルコードの項目名を提供します。
            /// </summary>
            public static readonly string ModelNo = "model_no";

            /// <summary>
            /// ライトの連動の項目名を提供します。
            /// </summary>
            public static readonly string LightConnection = "light_connection";

            /// <summary>
            /// ライトオートの項目名を提供します。
            /// </summary>
            public static readonly string AutoMode = "auto_mode";

            /// <summary>
            /// ライトオート設定の項目名を提供します。
            /// </summary>
            public static readonly string AutoSetting = "auto_setting";

            /// <summary>
            /// 動作開始タイミングの項目名を提供します。
            /// </summary>
            public static readonly string StartMode = "start_mode";

            /// <summary>
            /// 押し歩き出力の項目名を提供します。
            /// </summary>
            public static readonly string WalkPower = "walk_power";

            /// <summary>
            /// アシストパターンの項目名を提供します。
            /// </summary>
            public static readonly string AssistPattern = "assist_pattern";

            /// <summary>
            /// 乗り味の項目名を提供します。
            /// </summary>
            public static readonly string RidingCharacteristic = "riding_characteristic";

            /// <summary>
            /// モード ブーストのアシスト比の項目名を提供します。
            /// </summary>
            public static readonly string AssistModeBoostRatio = "assist_mode_boost_ratio";

            /// <summary>
            /// モード ブーストのアシストトルクの項目名を提供します。
            /// </summary>
            public static readonly string AssistModeBoostTorque = "assist_mode_boost_torque";

            /// <summary>
            /// モード ブーストのアシスト出力制限値の項目名を提供します。
            /// </summary>
            public static readonly string AssistModeBoostPowerLimit = "assist_mode_boost_power_limit";

            /// <summary>
            /// モード トレイルのアシスト比の項目名を提供します。
            /// </summary>
            public static readonly string AssistModeTrailRatio = "assist_mode_trail_ratio";

            /// <summary>
            /// モード トレイルのアシストトルクの項目名を提供します。
            /// </summary>
            public static readonly string AssistModeTrailTorque = "assist_mode_trail_torque";

            /// <summary>
            /// モード トレイルのアシスト出力制限値の項目名を提供します。
            /// </summary>
            public static readonly string AssistModeTrailPowerLimit = "assist_mode_trail_power_limit";

            /// <summary>
            /// モード エコのアシスト比の項目名を提供します。
            /// </summary>
            public static readonly string AssistModeEcoRatio = "assist_mode_eco_ratio";

            /// <summary>
            /// モード エコのアシストトルクの項目名を提供します。
            /// </summary>
            public static readonly string AssistModeEcoTorque = "assist_mode_eco_torque";

            /// <summary>
            /// モード エコのアシスト出力制限値の項目名を提供します。
            /// </summary>
            public static readonly string AssistModeEcoPowerLimit = "assist_mode_eco_power_limit";

            /// <summary>
            /// ブザー設定の項目名を提供します。
            /// </summary>
            public static readonly string BeepSetting = "beep_setting";

            /// <summary>
            /// バックライト設定の項目名を提供します。
            /// </summary>
            public static readonly string BacklightSetting = "backlight_setting";

            /// <summary>
            /// 表示ユニットの項目名を提供します。
            /// </summary>
            public static readonly string DisplayUnits = "display_units";

            /// <summary>
            /// 表示言語の項目名を提供します。
            /// </summary>
            public static readonly string DisplayLanguage = "display_language";

            /// <summary>
            /// 表示時間の項目名を提供します。
            /// </summary>
            public static readonly string DisplayTime = "display_time";

            /// <summary>
            /// バックライト輝度の項目名を提供します。
            /// </summary>
            public static readonly string BacklightBrightness = "backlight_brightness";

            /// <summary>
            /// 表示カラーの項目名を提供します。
            /// </summary>
            public static readonly string FontColor = "font_color";
 
            /// <summary>
            /// フロント歯数の項目名を提供します。
            /// </summary>
            public static readonly string FrontTeeth = "front_teeth";

            /// <summary>
            /// リア形状の項目名を提供します。
            /// </summary>
            public static readonly string RearForm = "rear_form";

            /// <summary>
            /// リア電動タイプの項目名を提供します。
            /// </summary>
            public static readonly string RearPowerType = "rear_power_type";

            /// <summary>
            /// 段数リア歯数の項目名を提供します。
            /// </summary>
            public static readonly string MaxGear = "max_gear";

            /// <summary>
            /// リア歯数の項目名を提供します。
            /// </summary>
            public static readonly string RearTeeth = "rear_teeth";
            /// <summary>
            /// リア歯数パターンの項目名を提供します。
            /// </summary>
            public static readonly string RearTeethPattern = "rear_teeth_pattern";

            /// <summary>
            /// 駆動ユニット取付角度の項目名を提供します。
            /// </summary>
            public static readonly string DriveUnitInstallationAngle = "drive_unit_installation_angle";

            /// <summary>
            /// タイヤ周長の項目名を提供します。
            /// </summary>
            public static readonly string TyreCircumference = "tyre_circumference";

            /// <summary>
            /// 連動チェーンリングの項目名を提供します。
            /// </summary>
            public static readonly string MaximumNumberOfGearsSetting = "maximum_number_of_gears_setting";

            /// <summary>
            /// 変速設定モードの項目名を提供します。
            /// </summary>
            public static readonly string SwitchMode = "swtich_mode";

            /// <summary>
            /// 機能設定情報2カテゴリ内の表示設定データ項目を提供します。
            /// </summary>
            public static class DisplaySettings
            {
                /// <summary>
                /// 走行時間の項目名を提供します。
                /// </summary>
                public static readonly string TravelingTime = "traveling_time";

                /// <summary>
                /// 平均速度の項目名を提供します。
                /// </summary>
                public static readonly string AverageSpeed = "average_speed";

                /// <summary>
                /// 最大速度の項目名を提供します。
                /// </summary>
                public static readonly string MaximumSpeed = "maximum_speed";

                /// <summary>
                /// 航続可能距離の項目名を提供します。
                /// </summary>
                public static readonly string RangeOverview = "range_overview";

                /// <summary>
                /// 回転数の項目名を提供します。
                /// </summary>
                public static readonly string Cadence = "cadence";

                /// <summary>
                /// 現在時計時刻の項目名を提供します。
                /// </summary>
                public static readonly string Nowtime = "nowtime";
            }

            /// <summary>
            /// Holds the item name for the adjustment level within the function settings 2
            /// category. Like the other nested classes, it only groups names in code and adds no
            /// level to the exported JSON.
            /// </summary>
            public static class AdjustSetting
            {
                /// <summary>
                /// The value is the key written for this item in the JSON, so changing it renames
                /// the key in every exported file.
                /// </summary>
                public static readonly string AdjustLevel = "adjust_level";
            }
            /// <summary>
            /// 機能設定情報2カテゴリ内の特殊用途変速設定データ項目を提供します。
            /// </summary>
            public static class SynchroMap
            {
                /// <summary>
                /// シンクロ開始フロント位置の項目名を提供します。
                /// </summary>
                public static readonly string Fc = "synchro_fc";

                /// <summary>
                /// CS段数の項目名を提供します。
                /// </summary>
                public static readonly string Cs = "synchro_cs";

                /// <summary>
                /// シフト間隔の項目名を提供します。
                /// </summary>
                public static readonly string ShiftInterval = "synchro_shift_interval";

                /// <summary>
                /// シンクロ1 変速位置1の周回方向の項目名を提供します。
                /// </summary>
                public static readonly string S1P1Direction = "synchro1_p1_direction";

                /// <summary>
                /// シンクロ1 変速位置1のフロント段数の項目名を提供します。
                /// </summary>
                public static readonly string S1P1Fd = "synchro1_p1_fd";

                /// <summary>
                /// シンクロ1 変速位置1のリア段数の項目名を提供します。
                /// </summary>
                public static readonly string S1P1Rd = "synchro1_p1_rd";

                /// <summary>
                /// シンクロ1 変速位置1の変速目標位置の項目名を提供します。
                /// </summary>
                public static readonly string S1P1Target = "synchro1_p1_target";

                /// <summary>
                /// シンクロ1 変速位置２の周回方向の項目名を提供します。
                /// </summary>
                public static readonly string S1P2Direction = "synchro1_p2_direction";

                /// <summary>
                /// シンクロ1 変速位置２のフロント段数の項目名を提供します。
                /// </summary>
                public static readonly string S1P2Fd = "synchro1_p2_fd";

                /// <summary>
                /// シンクロ1 変速位置２のリア段数の項目名を提供します。
                /// </summary>
                public static readonly string S1P2Rd = "synchro1_p2_rd";

                /// <summary>
                /// シンクロ1 変速位置２の変速目標位置の項目名を提供します。
                /// </summary>
                public static readonly string S1P2Target = "synchro1_p2_target";

                /// <summary>
                /// シンクロ1 変速位置３の周回方向の項目名を提供します。
                /// </summary>
                public static readonly string S1P3Direction = "synchro1_p3_direction";

                /// <summary>
                /// シンクロ1 変速位置３のフロント段数の項目名を提供します。
                /// </summary>
                public static readonly string S1P3Fd = "synchro1_p3_fd";

                /// <summary>
                /// シンクロ1 変速位置３のリア段数の項目名を提供します。
                /// </summary>
                public static readonly string S1P3Rd = "synchro1_p3_rd";

                /// <summary>
                /// シンクロ1 変速位置３の変速目標位置の項目名を提供します。
                /// </summary>
                public static readonly string S1P3Target = "synchro1_p3_target";

                /// <summary>
                /// シンクロ1 変速位置４の周回方向の項目名を提供します。
                /// </summary>
                public static readonly string S1P4Direction = "synchro1_p4_direction";

                /// <summary>
                /// シンクロ1 変速位置４のフロント段数の項目名を提供します。
                /// </summary>
                public static readonly string S1P4Fd = "synchro1_p4_fd";

                /// <summary>
                /// シンクロ1 変速位置４のリア段数の項目名を提供します。
                /// </summary>
                public static readonly string S1P4Rd = "synchro1_p4_rd";

                /// <summary>
                /// シンクロ1 変速位置４の変速目標位置の項目名を提供します。
                /// </summary>
                public static readonly string S1P4Target = "synchro1_p4_target";

                /// <summary>
                /// シンクロ2 変速位置1の周回方向の項目名を提供します。
                /// </summary>
                public static readonly string S2P1Direction = "synchro2_p1_direction";

                /// <summary>
                /// シンクロ2 変速位置1のフロント段数の項目名を提供します。
                /// </summary>
                public static readonly string S2P1Fd = "synchro2_p1_fd";

                /// <summary>
                /// シンクロ2 変速位置1のリア段数の項目名を提供します。
                /// </summary>
                public static readonly string S2P1Rd = "synchro2_p1_rd";

                /// <summary>
                /// シンクロ2 変速位置1の変速目標位置の項目名を提供します。
                /// </summary>
                public static readonly string S2P1Target = "synchro2_p1_target";

                /// <summary>
                /// シンクロ2 変速位置２の周回方向の項目名を提供します。
                /// </summary>
                public static readonly string S2P2Direction = "synchro2_p2_direction";

                /// <summary>
                /// シンクロ2 変速位置２のフロント段数の項目名を提供します。
                /// </summary>
                public static readonly string S2P2Fd = "synchro2_p2_fd";

                /// <summary>
                /// シンクロ2 変速位置２のリア段数の項目名を提供します。
                /// </summary>
                public static readonly string S2P2Rd = "synchro2_p2_rd";

                /// <summary>
                /// シンクロ2 変速位置２の変速目標位置の項目名を提供します。
                /// </summary>
                public static readonly string S2P2Target = "synchro2_p2_target";

                /// <summary>
                /// シンクロ2 変速位置３の周回方向の項目名を提供します。
                /// </summary>
                public static readonly string S2P3Direction = "synchro2_p3_direction";

                /// <summary>
                /// シンクロ2 変速位置３のフロント段数の項目名を提供します。
                /// </summary>
                public static readonly string S2P3Fd = "synchro2_p3_fd";

                /// <summary>
                /// シンクロ2 変速位置３のリア段数の項目名を提供します。
                /// </summary>
                public static readonly string S2P3Rd = "synchro2_p3_rd";

                /// <summary>
                /// シンクロ2 変速位置３の変速目標位置の項目名を提供します。
                /// </summary>
                public static readonly string S2P3Target = "synchro2_p3_target";

                /// <summary>
                /// シンクロ2 変速位置４の周回方向の項目名を提供します。
                /// </summary>
                public static readonly string S2P4Direction = "synchro2_p4_direction";

                /// <summary>
                /// シンクロ2 変速位置４のフロント段数の項目名を提供します。
                /// </summary>
                public static readonly string S2P4Fd = "synchro2_p4_fd";

                /// <summary>
                /// シンクロ2 変速位置４のリア段数の項目名を提供します。
                /// </summary>
                public static readonly string S2P4Rd = "synchro2_p4_rd";

                /// <summary>
                /// シンクロ2 変速位置４の変速目標位置の項目名を提供します。
                /// </summary>
                public static readonly string S2P4Target = "synchro2_p4_target";

                /// <summary>
                /// FD1 OKRD ギア位置の項目名を提供します。
                /// </summary>
                public static readonly string GearPosFd1Okrd = "synchro_gear_pos_fd1_okrd";

               /// <summary>
                /// FD1 SUB ギア位置の項目名を提供します。
                /// </summary>
                public static readonly string GearPosFd1Sub = "synchro_gear_pos_fd1_sub";

                /// <summary>
                /// FD2 OKRD ギア位置の項目名を提供します。
                /// </summary>
                public static readonly string GearPosFd2Okrd = "synchro_gear_pos_fd2_okrd";

                 /// <summary>
                /// FD2 SUB ギア位置の項目名を提供します。
                /// </summary>
                public static readonly string GearPosFd2Sub = "synchro_gear_pos_fd2_sub";
             }

            /// <summary>
            /// 機能設定情報2カテゴリ内の複数段シフト設定データ項目を提供します。
            /// </summary>
            public static class MultiShiftSetting
            {
                /// <summary>
                /// シフト回数上限の項目名を提供します。
                /// </summary>
                public static readonly string NumberLimit = "shift_number_limit";

                /// <summary>
                /// シフト時間間隔の項目名を提供します。
                /// </summary>
                public static readonly string ShitTimeInterval = "shift_time_interval";

                /// <summary>
                /// 速度連動設定の項目名を提供します。
                /// </summary>
                public static readonly string SpeedSw = "shift_speed_sw";

                /// <summary>
                /// 設定速度の項目名を提供します。
                /// </summary>
                public static readonly string Speed = "shift_speed";
            }

            /// <summary>
            /// 機能設定情報2カテゴリ内の変速設定データ項目を提供します。
            /// </summary>
            public static class ShiftingSwitch
            {
                /// <summary>
                /// シフトX - X/Y変速切替機能ありの時 + X変速切替機能なしの時の項目名を提供します。
                /// </summary>
                public static readonly string SwitchX = "switch_x";

                /// <summary>
                /// シフトY - X/Y変速切替機能ありの時 + X変速切替機能なしの時の項目名を提供します。
                /// </summary>
                public static readonly string SwitchY = "switch_y";

                /// <summary>
                /// シフトZ - Y/Z変速切替機能ありの時 + Y変速切替機能なしの時の項目名を提供します。
                /// </summary>
                public static readonly string SwitchZ = "switch_z";

                /// <summary>
                /// シフトA - A/Z変速切替機能ありの時 + Z変速切替機能なしの時の項目名を提供します。
                /// </summary>
                public static readonly string SwitchA = "switch_a";

                /// <summary>
                /// シフトXの項目名を提供します。
                /// </summary>
                public static readonly string SwitchX2 = "switch_x2";

                /// <summary>
                /// シフトYの項目名を提供します。
                /// </summary>
                public static readonly string SwitchY2 = "switch_y2";

                /// <summary>
                /// サイクロのシフトロックの項目名を提供します。
                /// </summary>
                public static readonly string SwitchSp = "switch_sp";

                /// <summary>
                /// サイクロのシフトCの項目名を提供します。
                /// </summary>
                public static readonly string SwitchSc = "switch_sc";
            }

            /// <summary>
            /// 機能設定情報2カテゴリ内のSUS設定データ項目を提供します。
            /// </summary>
            public static class SusSw
            {
                /// <summary>
                /// 前位置1の項目名を提供します。
                /// </summary>
                public const string Pos1Front = "sus_pos1_front";

                /// <summary>
                /// 後位置1の項目名を提供します。
                /// </summary>
                public const string Pos1Rear = "sus_pos1_rear";

                /// <summary>
                /// ダンプ1の項目名を提供します。
                /// </summary>
                public const string Pos1Ctd = "sus_pos1_ctd";

                /// <summary>
                /// 前位置2の項目名を提供します。
                /// </summary>
                public const string Pos2Front = "sus_pos2_front";

                /// <summary>
                /// 後位置2の項目名を提供します。
                /// </summary>
                public const string Pos2Rear = "sus_pos2_rear";

                /// <summary>
                /// ダンプ2の項目名を提供します。
                /// </summary>
                public const string Pos2Ctd = "sus_pos2_ctd";

                /// <summary>
                /// 前位置3の項目名を提供します。
                /// </summary>
                public const string Pos3Front = "sus_pos3_front";

                /// <summary>
                /// 後位置3の項目名を提供します。
                /// </summary>
                public const string Pos3Rear = "sus_pos3_rear";

                /// <summary>
                /// ダンプ3の項目名を提供します。
                /// </summary>
                public const string Pos3Ctd = "sus_pos3_ctd";
            }
        }
        #endregion

        #region Use History
        /// <summary>
        /// 使用履歴情報カテゴリ内のダウンロード項目を提供します。
        /// </summary>
        public static class UseHistory
        {
            /// <summary>
            /// バックアップ日時の項目名を提供します。
            /// </summary>
            /// <remarks>
            /// "yyyy-MM-ddTHH:mm:ss" 形式の文字列で提供します。
            /// </remarks>
            public static readonly string BackupDateTime = "backup_date_time";

            /// <summary>
            /// 表示内容の項目名を提供します。
            /// </summary>
            public static readonly string DisplayContents = "display_contents";

            /// <summary>
            /// リセット回数の項目名を提供します。
            /// </summary>
            public static readonly string ResetCount = "reset_count";

            /// <summary>
            /// 充電回数の項目名を提供します。
            /// </summary>
            public static readonly string ChargeCount = "charge_count";

            /// <summary>
            /// 充電開始電圧の項目名を提供します。
            /// </summary>
            public static readonly string ChargeStartVoltage = "charge_start_voltage";

            /// <summary>
            /// ユニット通信接続履歴の項目名を提供します。
            /// </summary>
            public static readonly string UnitRegistHist = "unit_regist_hist";

            /// <summary>
            /// ADJ-LED総点灯時間の項目名を提供します。
            /// </summary>
            public static readonly string AdjLedTotalLightTime = "adj_led_total_light_time";

            /// <summary>
            /// BT-LED総点灯時間の項目名を提供します。
            /// </summary>
            public static readonly string BtLedTotalLightTime = "bt_led_total_light_time";

            /// <summary>
            /// 充電LED総点灯時間の項目名を提供します。
            /// </summary>
            public static readonly string ChargeLedTotalLightTime = "charge_led_total_light_time";
            /// <summary>
            /// 使用履歴情報カテゴリ内のバッテリ使用履歴データ項目を提供します。
            /// </summary>
            public static class Battery
            {
                /// <summary>
                /// SOC0の項目名を提供します。
                /// </summary>
                public static readonly string SOC0Count = "soc0_count";

                /// <summary>
                /// 低電圧1の項目名を提供します。
                /// </summary>
                public static readonly string LowVoltage1Count = "low_voltage1_count";

                /// <summary>
                /// 低電圧2の項目名を提供します。
                /// </summary>
                public static readonly string LowVoltage2Count = "low_voltage2_count";

                /// <summary>
                /// 高電圧の項目名を提供します。
                /// </summary>
                public static readonly string HighVoltageCount = "high_voltage_count";

                /// <summary>
                /// 充電サイクル回数の項目名を提供します。
                /// </summary>
                public static readonly string CycleCount = "cycle_count";

                /// <summary>
                /// 電池残容量の項目名を提供します。
                /// </summary>
                public static readonly string BatteryRemainingCapacity = "battery_remaining_capacity";

                /// <summary>
                /// 電池残量の項目名を提供します。
                /// </summary>
                public static readonly string StateOfCharge = "state_of_charge";

                /// <summary>
                /// 最大温度の項目名を提供します。
                /// </summary>
                public static readonly string MaximumTemperature = "battery_maximum_temperature";

                /// <summary>
                /// 最低温度の項目名を提供します。
                /// </summary>
                public static readonly string MinimumTemperature = "battery_minimum_temperature";
            }
            /// <summary>
            /// 使用履歴情報カテゴリ内の走行データ項目を提供します。
            /// </summary>
            public static class TravelingInformation
            {
                /// <summary>
                /// 走行時間の項目名を提供します。
                /// </summary>
                public static readonly string TravelingTime = "traveling_time";

                /// <summary>
                /// 走行距離の項目名を提供します。
                /// </summary>
                public static readonly string Mileage = "mileage";

                /// <summary>
                /// DCAS総走行距離の項目名を提供します。
                /// </summary>
                public static readonly string TotalDistance = "total_distance";

                /// <summary>
                /// 平均速度の項目名を提供します。
                /// </summary>
                public static readonly string AverageSpeed = "average_speed";

                /// <summary>
                /// 最大速度の項目名を提供します。
                /// </summary>
                public static readonly string MaximumSpeed = "maximum_speed";
            }
            /// <summary>
            /// 使用履歴情報カテゴリ内の表示部データ項目を提供します。
            /// </summary>
            public static class Display
            {
                /// <summary>
                /// 表示部 点灯時間の項目名を提供します。
                /// </summary>
                public static readonly string DisplayLighting = "display_lighting";

                /// <summary>
                /// 表示部 点灯回数の項目名を提供します。
                /// </summary>
                public static readonly string DisplayLightingCount = "display_lighting_count";

                /// <summary>
                /// バックライト 点灯時間の項目名を提供します。
                /// </summary>
                public static readonly string BacklightLighting = "backlight_lighting";
            }
            /// <summary>
            /// 使用履歴情報カテゴリ内のSW押下回数データ項目を提供します。
            /// </summary>
            public static class SWPressCount
            {
                /// <summary>
                /// 電源SWの項目名を提供します。
                /// </summary>
                public static readonly string PowerSW = "power_sw_press_count";

                /// <summary>
                /// ライトSWの項目名を提供します。
                /// </summary>
                public static readonly string LampSW = "lamp_sw_press_count";
            }
            /// <summary>
            /// 使用履歴情報カテゴリ内の変速使用履歴データ項目を提供します。
            /// </summary>
            public static class GearShift
            {
                /// <summary>
                /// + + + + + +調整の項目名を提供します。
                /// </summary>
                public static readonly string AdjustCont = "adjust_count";

                /// <summary>
                /// - - - - - -調整の項目名を提供します。
                /// </summary>
                public static readonly string Adjust2Cont = "adjust2_count";

                /// <summary>
                /// 通常カウントの項目名を提供します。
                /// </summary>
                public static readonly string ShiftCount = "shift_count";

                /// <summary>
                /// 多段シフト通常カウントの項目名を提供します。
                /// </summary>
                public static readonly string MultiShiftCount = "multi_shift_count";

                /// <summary>
                /// 多段シフトセットカウントの項目名を提供します。
                /// </summary>
                public static readonly string MultiShiftSetCount = "multi_shift_set_count";

                /// <summary>
                /// 多段シフト-セットカウントの項目名を提供します
                /// </summary>
                public static readonly string MultiShiftSet2Count = "multi_shift_set2_count";

                /// <summary>
                /// Tr調整の項目名を提供します。
                /// </summary>
                public static readonly string TrimCount = "shift_trim_count";

                /// <summary>
                /// 変速保護リセットの項目名を提供します。
                /// </summary>
                public static readonly string SaverResetCount = "shift_saver_reset_count";

                /// <summary>
                /// 多段シフトIW 2段カウントの項目名を提供します。
                /// </summary>
                public static readonly string MultiShiftCntIw2Stage = "multi_shift_cnt_iw_2stage";

                /// <summary>
                /// 多段シフトIW 3段カウントの項目名を提供します。
                /// </summary>
                public static readonly string MultiShiftCntIw3Stage = "multi_shift_cnt_iw_3stage";

                /// <summary>
                /// 多段シフトIW 4段カウントの項目名を提供します。
                /// </summary>
                public static readonly string MultiShiftCntIw4Stage = "multi_shift_cnt_iw_4stage";

                /// <summary>
                /// 多段シフトOW 2段カウントの項目名を提供します。
                /// </summary>
                public static readonly string MultiShiftCntOw2Stage = "multi_shift_cnt_ow_2stage";

                /// <summary>
                /// 多段シフトOW 3段カウントの項目名を提供します。
                /// </summary>
                public static readonly string MultiShiftCntOw3Stage = "multi_shift_cnt_ow_3stage";

                /// <summary>
                /// 多段シフトOW 4段カウントの項目名を提供します。
                /// </summary>
                public static readonly string MultiShiftCntOw4Stage = "multi_shift_cnt_ow_4stage";
            }
            /// <summary>
            /// 使用履歴情報カテゴリ内の変速SW押下回数データ項目を提供します。
            /// </summary>
            public static class SwitchPressCount
            {
                /// <summary>
                /// シフトX再認識変速の項目名を提供します。
                /// </summary>
                public static readonly string SwitchX = "sw_x_press_count";

                /// <summary>
                /// シフトY再認識変速の項目名を提供します。
                /// </summary>
                public static readonly string SwitchY = "sw_y_press_count";

                /// <summary>
                /// シフトZ再認識変速の項目名を提供します。
                /// </summary>
                public static readonly string SwitchZ = "sw_z_press_count";

                /// <summary>
                /// シフトX2再認識変速の項目名を提供します。
                /// </summary>
                public static readonly string SwitchX2 = "sw_x2_press_count";

                /// <summary>
                /// シフトY2再認識変速の項目名を提供します。
                /// </summary>
                public static readonly string SwitchY2 = "sw_y2_press_count";

                /// <summary>
                /// ADJ-SW 短押し1回 / 長押しの項目名を提供します。
                /// </summary>
                public static readonly string AdjShort = "sw_p_cnt_adj_short";

                /// <summary>
                /// ADJ-SW 長押し2回1の項目名を提供します。
                /// </summary>
                public static readonly string AdjLong1 = "sw_p_cnt_adj_long1";

                /// <summary>
                /// ADJ-SW 長押し2回2の項目名を提供します。
                /// </summary>
                public static readonly string AdjLong2 = "sw_p_cnt_adj_long2";

                /// <summary>
                /// シフトゲート(左側)の項目名を提供します。
                /// </summary>
                public static readonly string SwitchSp = "sp_sw_press_count";

                /// <summary>
                /// シフトゲート(右側)の項目名を提供します。
                /// </summary>
                public static readonly string SwitchSc = "sc_sw_press_count";

                /// <summary>
                /// ADJ-LED 押下回数の項目名を提供します。
                /// </summary>
                public static readonly string AdjLed = "sw_p_cnt_adj_led";                
            }

            /// <summary>
            /// 使用履歴情報カテゴリ内のSUS SW押下回数データ項目を提供します。
            /// </summary>
            public static class SusSw
            {
                /// <summary>
                /// サス操作1の項目名を提供します。
                /// </summary>
                public static readonly string LockoutCount = "sus_lockout_cnt";

                /// <summary>
                /// サス操作2の項目名を提供します。
                /// </summary>
                public static readonly string UnlockCount = "sus_unlock_cnt";

                /// <summary>
                /// ミッド回数の項目名を提供します。
                /// </summary>
                public static readonly string MidCount = "sus_mid_cnt";

                /// <summary>
                /// 位置1回数の項目名を提供します。
                /// </summary>
                public static readonly string Pos1Count = "sus_pos1_cnt";

                /// <summary>
                /// 位置2回数の項目名を提供します。
                /// </summary>
                public static readonly string Pos2Count = "sus_pos2_cnt";

                /// <summary>
                /// 位置3回数の項目名を提供します。
                /// </summary>
                public static readonly string Pos3Count = "sus_pos3_cnt";
            }
            /// <summary>
            /// パワーメータユーザ情報カテゴリ内のダウンロード項目を提供します。
            /// パワーメーターモデルのみ存在する項目名を提供します。
            /// </summary>
            public static class PowerMeter
            {
                /// <summary>
                /// 校正回数の項目名を提供します。
                /// </summary>
                public static readonly string CalibrationCount = "calibration_count";

                /// <summary>
                /// サブ1リセット回数の項目名を提供します。
                /// </summary>
                public static readonly string Sub1ResetCount = "sub1_reset_count";

                /// <summary>
                /// サブ2リセット回数の項目名を提供します。
                /// </summary>
                public static readonly string Sub2ResetCount = "sub2_reset_count";
            }
        }
        #endregion

        #region Failure History
        /// <summary>
        /// 故障履歴情報カテゴリ内のダウンロード項目を提供します。
        /// </summary>
        public static class FailureHistory
        {
            /// <summary>
            /// ダイアグ情報の項目名を提供します。
            /// </summary>
            public static readonly string DTC = "dtc";

            /// <summary>
            /// 故障表示の項目名を提供します。
            /// </summary>
            public static readonly string FailureData = "failure_data";

            /// <summary>
            /// CPU通信重故障回数の項目名を提供します。
            /// </summary>
            public static readonly string CPUCommunicationFailureCount = "cpu_communication_failure_count";

            /// <summary>
            /// CPUリセット回数の項目名を提供します。
            /// </summary>
            public static readonly string RtcResetCount = "rtc_reset_count";

            /// <summary>
            /// 時計素子不正回数の項目名を提供します。
            /// </summary>
            public static readonly string RtcCommunicationCount = "rtc_communication_count";

            /// <summary>
            /// 内部通信重故障回数の項目名を提供します。
            /// </summary>
            public static readonly string SocComFailCount = "soc_com_fail_count";

            /// <summary>
            /// ANT通信重故障回数の項目名を提供します。
            /// </summary>
            public static readonly string AntComFailCount = "antcom_fail_count";

            /// <summary>
            /// 多重通信重故障回数の項目名を提供します。
            /// </summary>
            public static readonly string OtherMasterDetectionCount = "other_master_detection_count";

            /// <summary>
            /// シリアルNo未登録重故障回数の項目名を提供します。
            /// </summary>
            public static readonly string SerialNoRegistrationFailureCount = "serial_no_registration_failure_count";

            /// <summary>
            /// ユニット接続重故障回数の項目名を提供します。
            /// </summary>
            public static readonly string UnitDisconnectCount = "unit_disconnect_count";

            /// <summary>
            /// 適合外部品重故障回数の項目名を提供します。
            /// </summary>
            public static readonly string CompatibilityNCCount = "compatibility_nc_count";

            /// <summary>
            /// 電源出力重故障回数の項目名を提供します。
            /// </summary>
            public static readonly string PwOutputFailCount = "pw_output_fail_count";

            /// <summary>
            /// 大電流重故障回数の項目名を提供します。
            /// </summary>
            public static readonly string HiAmpereCount = "hi_ampere_count";
            /// <summary>
            /// 故障履歴情報カテゴリ内のダイアグ情報データ項目を提供します。
            /// </summary>
            public static class Dtc
            {
                /// <summary>
                /// ダイアグ日時の項目名を提供します。
                /// </summary>
                public static readonly string DateTime = "dtc_date_time";

                /// <summary>
                /// ダイアグ時リセット回数の項目名を提供します。
                /// </summary>
                public static readonly string ResetCount = "dtc_reset_count";

                /// <summary>
                /// ダイアグコード の項目名を提供します。
                /// </summary>
                public static readonly string Value = "dtc_value";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のバッテリ故障履歴項目を提供します。
            /// </summary>
            public static class Battery
            {
                /// <summary>
                /// 電池認証重故障回数の項目名を提供します。
                /// </summary>
                public static readonly string CertificationFailureCount = "battery_certification_failure_count";

                /// <summary>
                /// 通信重故障回数の項目名を提供します。
                /// </summary>
                public static readonly string CommunicationFailureCount = "battery_communication_failure_count";

                /// <summary>
                /// 故障履歴情報カテゴリ内のバッテリ故障履歴保護データ項目を提供します。
                /// </summary>
                public static readonly string ProtectionLog = "battery_protection_log";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のADコンバータ項目を提供します。
            /// </summary>
            public static class ADConverter
            {
                /// <summary>
                ///AD値異常重故障回数の項目名を提供します。
                /// </summary>
                public static readonly string FailureCount = "adc_failure_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内の放電保護回数データ項目を提供します。
            /// </summary>
            public static class DischargeProtectionCount
            {
                /// <summary>
                /// 低温の項目名を提供します。
                /// </summary>
                public static readonly string LibLowTemperature = "lib_low_temperature";

                /// <summary>
                /// 高温の項目名を提供します。
                /// </summary>
                public static readonly string LibHighTemperature = "lib_high_temperature";

                /// <summary>
                /// 過放電の項目名を提供します。
                /// </summary>
                public static readonly string LibLowVoltage = "lib_low_voltage";

                /// <summary>
                /// 過充電の項目名を提供します。
                /// </summary>
                public static readonly string PlcHighVoltage = "plc_high_voltage";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内の充電保護回数データ項目を提供します。
            /// </summary>
            public static class ChargeProtectionCount
            {
                /// <summary>
                /// 低温の項目名を提供します。
                /// </summary>
                public static readonly string LowTemperature = "cpc_low_temperature";

                /// <summary>
                /// 高温の項目名を提供します。
                /// </summary>
                public static readonly string HighTemperature = "cpc_high_temperature";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のSWスティック回数データ項目を提供します。
            /// </summary>
            public static class SWStickCount
            {
                /// <summary>
                /// 電源SWの項目名を提供します。
                /// </summary>
                public static readonly string PoswerSW = "power_sw_stick_count";

                /// <summary>
                /// ライトSWの項目名を提供します。
                /// </summary>
                public static readonly string LampSW = "lamp_sw_stick_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のATUアシストトルクセンサー故障回数を提供します。
            /// </summary>
            public static class PotentioSensor
            {
                /// <summary>
                /// ATUアシストトルクセンサーの項目名を提供します。
                /// </summary>
                public static readonly string FailureCount = "potentio_sensor_failure_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内の動作停止回数を提供します。
            /// </summary>
            public static class OperationStop
            {
                /// <summary>
                /// 動作停止回数の項目名を提供します。
                /// </summary>
                public static readonly string Count = "operation_stop_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内の動作時間超過回数を提供します。
            /// </summary>
            public static class OperationTime
            {
                /// <summary>
                /// 動作時間超過回数の項目名を提供します。
                /// </summary>
                public static readonly string OverCount = "operation_time_over_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内の変速系のスティック回数データ項目を提供します。
            /// </summary>
            public static class SwitchStickCount
            {
                /// <summary>
                /// シフトX再認識変速の項目名を提供します。
                /// </summary>
                public static readonly string SwitchX = "sw_x_stick_count";

                /// <summary>
                /// シフトY再認識変速の項目名を提供します。
                /// </summary>
                public static readonly string SwitchY = "sw_y_stick_count";

                /// <summary>
                /// シフトZ再認識変速の項目名を提供します。
                /// </summary>
                public static readonly string SwitchZ = "sw_z_stick_count";

                /// <summary>
                /// ADJ-SW の項目名を提供します。
                /// </summary>
                public static readonly string AdjustSw = "sw_stick_adjust_sw";

                /// <summary>
                /// シフトゲート(右側)の項目名を提供します。
                /// </summary>
                public static readonly string SwitchSc = "sc_sw_stick_count";

                /// <summary>
                /// シフトゲート(左側)の項目名を提供します。
                /// </summary>
                public static readonly string SwitchSp = "sp_sw_stick_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内の操作レバー回数データ項目を提供します。
            /// </summary>
            public static class OperationLever
            {
                /// <summary>
                /// 操作レバーの項目名を提供します。
                /// </summary>
                public static readonly string FailureCount = "operation_lever_failure_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のシフトMRセンサー回数を提供します。
            /// </summary>
            public static class MRSensor
            {
                /// <summary>
                /// シフトMRセンサーの項目名を提供します。
                /// </summary>
                public static readonly string FailureCount = "mr_sensor_failure_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のX-Hall IC回数を提供します。
            /// </summary>
            public static class HallICX
            {
                /// <summary>
                /// X-Hall ICの項目名を提供します。
                /// </summary>
                public static readonly string FailureCount = "hall_ic_x_failure_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のY-Hall ICを提供します。
            /// </summary>
            public static class HallICY
            {
                /// <summary>
                /// Y-Hall ICの項目名を提供します。
                /// </summary>
                public static readonly string FailureCount = "hall_ic_y_failure_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のシフト位置ギャップの項目を提供します。
            /// </summary>
            public static class PositionGap
            {
                /// <summary>
                /// シフト位置ギャップ校正の項目名を提供します。
                /// </summary>
                public static readonly string SftCalibCount = "pst_gap_sft_calib_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のシフトモータ回数データ項目を提供します。
            /// </summary>
            public static class Motor
            {
                /// <summary>
                /// シフトモータの項目名を提供します。
                /// </summary>
                public static readonly string FailureCount = "motor_failure_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のシフトインチングの項目を提供します。
            /// </summary>
            public static class Inching
            {
                /// <summary>
                /// シフトインチングの項目名を提供します。
                /// </summary>
                public static readonly string TimeOutCount = "inch_tmout_count";
            }
            /// <summary>
            /// 故障履歴情報カテゴリ内のEEPROM故障回数の項目を提供します。
            /// </summary>
            public static class Eeprom
            {
                /// <summary>
                /// EEPROMの項目名を提供します。
                /// </summary>
                public static readonly string FailCount = "eeprom_fail_count";
            }

            /// <summary>
            /// Holds the item name for the linear hole IC failure count in the failure history
            /// category.
            /// </summary>
            public static class LinearHoleIC
            {
                /// <summary>
                /// This string is written verbatim as the JSON key, so its spelling must stay as it
                /// is for existing readers of the file to keep matching it.
                /// </summary>
                public static readonly string FailCount = "linear_holeic_fail_count";
            }

            /// <summary>
            /// 故障履歴情報カテゴリ内のSUS SW故障回数の項目を提供します。
            /// </summary>
            public static class SusSw
            {
                /// <summary>
                /// SUS SW の項目名を提供します。
                /// </summary>
                public static readonly string FailureCount = "sus_sw_failure_count";
            }

            /// <summary>
            /// Holds the failure history item names that only power meter units carry. UseHistory
            /// and Setting also contain classes named PowerMeter. The enclosing class tells them
            /// apart.
            /// </summary>
            public static class PowerMeter
            {
                /// <summary>
                /// Unlike most failure history names, this one has no category-specific prefix. It
                /// stays distinct only because it is written inside the failure history category
                /// object.
                /// </summary>
                public static readonly string StrainSensorCount = "strain_sensor_count";
                /// <summary>
                /// This name also has no category prefix, so a unit must not carry another item
                /// named the same inside the same category object.
                /// </summary>
                public static readonly string OutOfTempCount = "out_of_temp_count";
            }
        }
        #endregion
    }
}
