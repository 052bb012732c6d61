/*
 * Supplies the per-model limits and defaults used to check drive-unit settings: tire circumference
 * range and default, cycle computer mounting angle maximum, and the auto gear change adjustment
 * range. Each lookup method matches the model code against CompatibilityConfig constants and, in
 * three of the four, compares FirmwareVersion.ToInteger() with a required version from
 * CompatibilityConfig. The methods only read the readonly fields and return one of them, so they
 * can be called in any order.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// USB設定項目に対する入力チェック用の閾値などを定義する。
    /// </summary>
    public static class DuInputRange
    {
        /// <summary>チューブ周長の最大値</summary>
        public static readonly int MAX_TIRE_CIRCUMFERENCE_2400 = 2400;
        /// <summary>
        /// GetMaxTireCircumfrence returns this for E8000 and E8080; other models get the 2400
        /// limit.
        /// </summary>
        public static readonly int MAX_TIRE_CIRCUMFERENCE_3000 = 3000;
        /// <summary>チューブの最小設定値</summary>
        public static readonly int MIN_TIRE_CIRCUMFERENCE_2000 = 2000;
        /// <summary>
        /// Lower bound for models outside the listed cases and for the listed ones on newer
        /// firmware.
        /// </summary>
        public static readonly int MIN_TIRE_CIRCUMFERENCE_1300 = 1300;

        /// <summary>チューブのデフォルト出荷値</summary>
        private static readonly int DEFAULT_TIRE_CIRCUMFERENCE_2000 = 2000;
        private static readonly int DEFAULT_TIRE_CIRCUMFERENCE_2400 = 2400;
        private static readonly int DEFAULT_TIRE_CIRCUMFERENCE_3000 = 3000;

        /// <summary>取付角度の最大値</summary>
        private static readonly int MAX_MOUNTING_ANGLE_75 = 75;
        private static readonly int MAX_MOUNTING_ANGLE_60 = 60;
        private static readonly int MAX_MOUNTING_ANGLE_45 = 45;

        /// <summary>取付角度の最小値(0固定)</summary>
        public static readonly int MIN_MOUNTING_ANGLE = 0;
        /// <summary>取付角度デフォルト値</summary>
        public static readonly int DEFAULT__MOUNTING_ANGLE = 0;

        /// <summary>自動変速調整値(Base)</summary>
        public static readonly short BASE_AUTO_GEAR_CHANGE_ADJUST = 63;
        /// <summary>自動変速調整値の最大値</summary>
        public static readonly short MAX_AUTO_GEAR_CHANGE_ADJUST = 13;
        /// <summary>自動変速調整値の最小値</summary>
        public static readonly short MIN_AUTO_GEAR_CHANGE_ADJUST = -13;
        /// <summary>自動変速調整値デフォルト値</summary>
        public static readonly short DEFAULT_AUTO_GEAR_CHANGE_ADJUST = 0;

        /// <summary>
        /// モデルコードに基づくチューブ周長最小値を取得します。
        /// 現在はリリース済みのファームバージョンによって最小値が違うのでver情報も持つようにしている
        /// </summary>
        /// <param name="modelNo">モデルコード</param>
        /// <returns>モデルコードに基づくチューブ周長最小値</returns>
        public static int GetMinTireCircumfrence(FirmwareVersion version, string modelNo)
        {
            // A null or unlisted model code matches no case and reaches the final return, giving
            // 1300.
            switch (modelNo)
            {
                case CompatibilityConfig.MODEL_DU_E6000:
                    return MIN_TIRE_CIRCUMFERENCE_2000;

                case CompatibilityConfig.MODEL_DU_E6001:
                case CompatibilityConfig.MODEL_DU_E6010:
                // These three share one firmware threshold; the comparison is strict, so firmware
                // exactly at the required version is not below it and gets 1300.
                case CompatibilityConfig.MODEL_DU_E6050:
                    //ファームが指定バージョン未満ならMIN2000mm
                    if (version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6001_3_2_0.ToInteger())
                    {
                        return MIN_TIRE_CIRCUMFERENCE_2000;
                    }
                    // Leaving the switch here falls through to the 1300 return below.
                    break;

                case CompatibilityConfig.MODEL_DU_E6002:
                // Here the test is strictly greater, so firmware exactly equal to the E6002
                // required version still gets 2000.
                case CompatibilityConfig.MODEL_DU_E6012:
                    //ファームが指定バージョン超ならMIN1300mm
                    if(version.ToInteger() > CompatibilityConfig.RequiredFirmwareVersion_DuE6002_3_1_12.ToInteger())
                    {
                        return MIN_TIRE_CIRCUMFERENCE_1300; 
                    }
                    return MIN_TIRE_CIRCUMFERENCE_2000;                    
                    

                // E8000, E8080 and any other model not named above end up at 1300.
                default:
                    break;
            }
            //上記条件外MIN1300mm
            return MIN_TIRE_CIRCUMFERENCE_1300;
        }

        /// <summary>
        /// モデルコードに基づくチューブ周長最大値を取得します。
        /// </summary>
        /// <param name="modelNo">モデルコード</param>
        /// <returns>モデルコードに基づくチューブ周長最大値</returns>
        public static int GetMaxTireCircumfrence(string modelNo)
        {
            // Only the model code decides the maximum; firmware is not consulted.
            if (modelNo == CompatibilityConfig.MODEL_DU_E8000 || modelNo == CompatibilityConfig.MODEL_DU_E8080)
            {
                    return MAX_TIRE_CIRCUMFERENCE_3000;
            }
            return MAX_TIRE_CIRCUMFERENCE_2400;           
        }

        /// <summary>
        /// モデルコードに基づくチューブ周長デフォルト値を取得します。
        /// </summary>
        /// <param name="modelNo">モデルコード</param>
        /// <returns>モデルコードに基づくチューブ周長デフォルト値</returns>
        public static int GetDefaultCircumfrence(FirmwareVersion version, string modelNo)
        {
            //機種対象はE6002/6012
            if (modelNo == CompatibilityConfig.MODEL_DU_E6002 || modelNo == CompatibilityConfig.MODEL_DU_E6012)
            {
                // E6002/E6012 default to 2400 whatever the firmware version.
                return DEFAULT_TIRE_CIRCUMFERENCE_2400;
            }
            else if (modelNo == CompatibilityConfig.MODEL_DU_E8000 || modelNo == CompatibilityConfig.MODEL_DU_E8080)
            {
                return DEFAULT_TIRE_CIRCUMFERENCE_3000;
            }
            // Reached by E6000 and every other model not matched above; a version below the
            // assist-pattern threshold or an invalid version gives 2000. For example, an invalid
            // version returns 2000 even if its ToInteger() value is above the threshold.
            if (version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger() || version.IsInvalid)
            {
                return DEFAULT_TIRE_CIRCUMFERENCE_2000;
            }
            // A valid version at or above the assist-pattern threshold gives 2400.
            return DEFAULT_TIRE_CIRCUMFERENCE_2400;        
        }

        /// <summary>
        /// モデルコードに基づくサイクルコンピュータ取付角度最大値を取得します。
        /// </summary>
        /// <param name="modelNo">モデルコード</param>
        /// <returns>モデルコードに基づくサイクルコンピュータ取付角度最大値</returns>
        public static int GetMaxMountingAngle(FirmwareVersion version, string modelNo)
        {
            //機種対象はE6002/6012
            if (modelNo == CompatibilityConfig.MODEL_DU_E6002 || modelNo == CompatibilityConfig.MODEL_DU_E6012)
            {
                return MAX_MOUNTING_ANGLE_60;
            }
            else if (modelNo == CompatibilityConfig.MODEL_DU_E8000 || modelNo == CompatibilityConfig.MODEL_DU_E8080)
            {
                return MAX_MOUNTING_ANGLE_75;
            }
            // Same model and firmware split as the default circumference: below the threshold or
            // invalid gives 45, otherwise 60.
            if (version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger() || version.IsInvalid)
            {
                return MAX_MOUNTING_ANGLE_45;
            }
            return MAX_MOUNTING_ANGLE_60;
        }
    }
}
