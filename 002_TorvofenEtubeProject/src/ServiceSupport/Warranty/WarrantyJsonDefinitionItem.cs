/*
 * Describes one item of warranty JSON data as values and delegates that other code reads: the JSON
 * send key, an internal unit key, the unit category and minimum firmware version for logging, the
 * target bike types, and functions that produce a serial number, request data, user setting data
 * and a report display value. The class does no work itself. Every property is a plain get/set
 * over a private field, with no validation or defaulting. The two-argument constructor fills the
 * key, the inherited Name and the request data delegate, and all the rest must be assigned through
 * properties afterwards.
 */
namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    using System;
    using Torvofen.EtubeDataLinks;
    using Torvofen.EtubeCommons;
    using Torvofen.EtubeProject.ServiceSupport.Warranty.Report;

    /// <summary>
    /// 保証データ処理定義項目。
    /// </summary>
    public class WarrantyJsonDefinitionItem : UnitDataDefinitionItem
    {
        /// <summary>
        /// キー情報。
        /// </summary>
        private string key;

        /// <summary>
        /// Json送信内部キー情報。
        /// </summary>
        private string unitKey;

        /// <summary>
        /// ロギング対象Unit種別。
        /// </summary>
        private UnitCategory unitType;

        /// <summary>
        /// ロギング対象Unitが、このバージョン以上の時に、ロギング対象Json提供データになります。
        /// </summary>
        private FirmwareVersion logEnableVersion;

        /// <summary>
        /// 対象bikeタイプ。
        /// </summary>
        private string[] logEnableBikeType;

        /// <summary>
        /// シリアルNO取得項目。
        /// </summary>
        private Func<Unit, string> serialNo;

        /// <summary>
        /// リクエストデータ取得項目。
        /// </summary>
        private Func<object, string> getRequestData;

        /// <summary>
        /// ユーザ設定データ取得項目。
        /// </summary>
        private Func<WarrantyDataSet, object> getUserData;

        /// <summary>
        /// 帳票表示用情報取得項目。
        /// 引数： 列挙値、データ型、文字列値
        /// </summary>
        private Func<int, string, string, string> getToShowValueInReport;

        /// <summary>
        /// 既定の定義項目を生成します。
        /// </summary>
        public WarrantyJsonDefinitionItem()
        {
        }

        /// <summary>
        /// Json送信キーと、その値を取得する処理から定義項目を生成します。
        /// </summary>
        /// <param name="key">キー情報(Json送信名)</param>
        /// <param name="getRequestData">リクエストデータ取得項目</param>
        public WarrantyJsonDefinitionItem(string key, Func<object, string> getRequestData)
        {
            this.key = key;
            // Name is inherited from the base class and starts equal to the key, but the Key
            // setter below does not touch Name, so the two can differ after a later assignment.
            this.Name = key;
            // Only this delegate is set here; UnitKey, LogEnableVersion, LogEnableBikeType and the
            // other delegates stay null, and UnitType keeps its default value until assigned.
            this.getRequestData = getRequestData;
        }

        /// <summary>
        /// キー情報。
        /// </summary>
        public string Key
        {
            get
            {
                return this.key;
            }

            // Changes only the key field; Name keeps whatever value it had before.
            set
            {
                this.key = value;
            }
        }

        /// <summary>
        /// Json送信内部キー情報。
        /// </summary>
        public string UnitKey
        {
            get
            {
                return this.unitKey;
            }

            set
            {
                this.unitKey = value;
            }
        }

        /// <summary>
        /// ロギング対象Unit種別。
        /// </summary>
        public UnitCategory UnitType
        {
            get
            {
                return this.unitType;
            }

            set
            {
                this.unitType = value;
            }
        }

        /// <summary>
        /// ロギング対象Unitが、このバージョン以上の時に、ロギング対象Json提供データになります。
        /// </summary>
        public FirmwareVersion LogEnableVersion
        {
            get
            {
                return this.logEnableVersion;
            }

            // Stored as given, and null is accepted; no version comparison happens in this class.
            set
            {
                this.logEnableVersion = value;
            }
        }

        /// <summary>
        /// 対象bikeタイプ。
        /// </summary>
        public string[] LogEnableBikeType
        {
            get
            {
                return this.logEnableBikeType;
            }

            // The array reference is kept as is, so later changes to the caller's array are
            // visible through this property.
            set
            {
                this.logEnableBikeType = value;
            }
        }

        /// <summary>
        /// シリアルNO取得項目。
        /// </summary>
        public Func<Unit, string> SerialNo
        {
            get
            {
                return this.serialNo;
            }

            // Delegates are stored without a null check; anything that invokes them must handle an
            // item where they were never assigned.
            set
            {
                this.serialNo = value;
            }
        }

        /// <summary>
        /// リクエストデータ取得項目。
        /// </summary>
        public Func<object, string> GetRequestData
        {
            get
            {
                return this.getRequestData;
            }

            set
            {
                this.getRequestData = value;
            }
        }

        /// <summary>
        /// ユーザ設定データ取得項目。
        /// </summary>
        public Func<WarrantyDataSet, object> GetUserData
        {
            get
            {
                return this.getUserData;
            }

            set
            {
                this.getUserData = value;
            }
        }

        /// <summary>
        /// 帳票表示用情報取得項目。
        /// 引数： 列挙値、データ型、文字列値
        /// </summary>
        public Func<int, string, string, string> GetToShowValueInReport
        {
            get
            {
                return this.getToShowValueInReport;
            }

            // Per the comment above, the delegate takes an enumeration value, a data type and a
            // string value, and returns the text shown in the report.
            set
            {
                this.getToShowValueInReport = value;
            }
        }
    }
}
