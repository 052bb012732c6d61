namespace Torvofen.EtubeProject.ServiceSupport.Warranty.Report
{
    /// <summary>
    /// 保証申請のデータセット: what the user enters for the application (read by the service report
    /// definitions) and the drive unit's report values (read by the DU report definitions).
    /// </summary>
    public class WarrantyDataSet
    {
        /// <summary>
        /// ユーザID
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// E-tube Project のバージョン
        /// </summary>
        public string ETubeProjectVersion { get; set; }

        /// <summary>
        /// 車体種類
        /// </summary>
        public string BikeType { get; set; }

        /// <summary>
        /// 会社名
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// お客様コード
        /// </summary>
        public string CustomerNo { get; set; }

        /// <summary>
        /// 郵便番号
        /// </summary>
        public string ZipCodeTown { get; set; }

        /// <summary>
        /// 住所1
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        /// 住所2
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        /// 連絡先担当者名
        /// </summary>
        public string ContactPerson { get; set; }

        /// <summary>
        /// 電話番号
        /// </summary>
        public string Telefon { get; set; }

        /// <summary>
        /// E-BIKE メーカー
        /// </summary>
        public string EbikeManufacturer { get; set; }

        /// <summary>
        /// E-BIKE 型番
        /// </summary>
        public string EbikeModelName { get; set; }

        /// <summary>
        /// 製造年
        /// </summary>
        public string ProductionYear { get; set; }

        /// <summary>
        /// 購入年月日
        /// </summary>
        public string PurchaseDate { get; set; }

        /// <summary>
        /// 不良が発生したパーツ
        /// </summary>
        public string DefectiveComponent { get; set; }

        /// <summary>
        /// シリアル番号
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// DCAS識別番号
        /// </summary>
        public string DcasSerial { get; set; }

        /// <summary>
        /// 不良内容
        /// </summary>
        public string DescriptionError { get; set; }

        #region D/U レポート値

        public int ConditionFlags { get; set; }
        public double CumulativeDriveDistance { get; set; }
        public int AccumBatteryDriveTime { get; set; }
        public int ClutchCheck { get; set; }
        public int SpeedSensorMagnetCheck { get; set; }
        public int GearPosEstimateError { get; set; }
        public int ClutchSetting { get; set; }
        public int StartDriveCounter { get; set; }
        public int RefAssistSpeedMode { get; set; }
        public int? MaintenancePart { get; set; }
        public int? CumulativeUseTimeO { get; set; }
        public int CrosstalkCountCAN { get; set; }
        public double CalculatedPower { get; set; }
        public double BatteryCapacity { get; set; }
        public int? PowerOffID { get; set; }
        public int UnderVoltageStartTimes { get; set; }
        public int StartDriveDate2 { get; set; }
        public int ResetTime2 { get; set; }
        public int CumulativeUseTime2 { get; set; }
        public double CalculatedPower2 { get; set; }
        public double BatteryCapacity2 { get; set; }
        public int GearPositionAdjustmentCounter { get; set; }
        public int ChainGuideCounter { get; set; }
        public int GearShiftMotorStatusCounter { get; set; }
        public int? UnitErrorCode { get; set; }
        public int ReversePedalingTorqueWithMore8Counter { get; set; }
        public int ErastimateFrontSprocket { get; set; }
        public double TDClearLogCounter2 { get; set; }
        public int RefCrossTalkSendCount { get; set; }
        public double CalculatedPower3 { get; set; }

        #endregion
    }
}
