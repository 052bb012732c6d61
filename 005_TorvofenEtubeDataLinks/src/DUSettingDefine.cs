/*
 * Holds the drive-unit setting codes (rear form, shift method, gear and tooth counts, assist
 * limits, assist modes) and static rules that turn a model number and firmware version into what
 * may be offered. IsSupportedVersionTo* methods gate whole features. The GetSelectableValues*
 * methods build option arrays in dependency order: rear form first, then shift method, max gear
 * and teeth, each taking earlier choices as arguments. GetDefault* supply starting values,
 * GetString* turn codes into text through TextTableManager, and the remaining methods convert
 * between setting codes and transmitted values. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeCommons;
using System.Windows.Forms;
using Commons;
using static Torvofen.EtubeData.Constants;
using static Torvofen.EtubeData.Constants.Units;

namespace Torvofen.EtubeDataLinks
{
  /// <summary>
  /// DU設定値関連ユーティリティクラスです。
  /// </summary>
  public static class DUSettingDefine
  {
    /// <summary>
    /// アシスト上限：EU 25km/h 500W
    /// </summary>
    public const byte ASSIST_LIMIT_EU_25_500 = 0;

    /// <summary>
    /// アシスト上限：US 32km/h 500W
    /// </summary>
    public const byte ASSIST_LIMIT_US_32_500 = 1;

    /// <summary>
    /// アシスト上限：EU 25km/h 400W
    /// </summary>
    public const byte ASSIST_LIMIT_EU_25_400 = 2;

    /// <summary>
    /// リアフォーム：外装
    /// </summary>
    public static readonly byte FOMR_TYPE_EXTERIOR = 0;

    /// <summary>
    /// リアフォーム：内装
    /// </summary>
    public static readonly byte FOMR_TYPE_INTERIOR = 1;

    /// <summary>
    /// リアフォーム：内装ベルト式
    /// </summary>
    public static readonly byte FOMR_TYPE_INTERIOR_BELT = 2;

    /// <summary>
    /// リアギア方式：機械式
    /// </summary>
    public static readonly byte METHOD_TYPE_MECHANICAL = 0;

    /// <summary>
    /// リアギア方式：電動
    /// </summary>
    public static readonly byte METHOD_TYPE_ELECTRIC = 2;

    /// <summary>
    /// リアギア変数値：1速
    /// </summary>
    public static readonly byte MAX_GEAR_1 = 1;

    /// <summary>
    /// リアギア変数値：7速
    /// </summary>
    public static readonly byte MAX_GEAR_7 = 7;

    /// <summary>
    /// リアギア変数値：8速
    /// </summary>
    public static readonly byte MAX_GEAR_8 = 8;

    /// <summary>
    /// リアギア変数値：11速
    /// </summary>
    public static readonly byte MAX_GEAR_11 = 11;

    /// <summary>
    /// フロント歯数変数値：34T
    /// </summary>
    public static readonly byte FRONT_TEETH_34 = 34;

    /// <summary>
    /// フロント歯数変数値：38T
    /// </summary>
    public static readonly byte FRONT_TEETH_38 = 38;

    /// <summary>
    /// フロント歯数変数値：43T
    /// </summary>
    public static readonly byte FRONT_TEETH_43 = 43;

    /// <summary>
    /// フロント歯数変数値：44T
    /// </summary>
    public static readonly byte FRONT_TEETH_44 = 44;

    /// <summary>
    /// フロント歯数変数値：46T
    /// </summary>
    public static readonly byte FRONT_TEETH_46 = 46;

    /// <summary>
    /// フロント歯数変数値：50T
    /// </summary>
    public static readonly byte FRONT_TEETH_50 = 50;

    /// <summary>
    /// フロント歯数変数値：55T
    /// </summary>
    public static readonly byte FRONT_TEETH_55 = 55;

    /// <summary>
    /// リア歯数変数値： 10T
    /// </summary>
    public static readonly byte REAR_TEETH_10 = 10;

    /// <summary>
    /// リア歯数変数値：11T
    /// </summary>
    public static readonly byte REAR_TEETH_11 = 11;

    /// <summary>
    /// リア歯数変数値：12T
    /// </summary>
    public static readonly byte REAR_TEETH_12 = 12;

    /// <summary>
    /// リア歯数変数値：16T
    /// </summary>
    public static readonly byte REAR_TEETH_16 = 16;

    /// <summary>
    /// リア歯数変数値：17T
    /// </summary>
    public static readonly byte REAR_TEETH_17 = 17;

    /// <summary>
    /// リア歯数変数値：18T
    /// </summary>
    public static readonly byte REAR_TEETH_18 = 18;

    /// <summary>
    /// リア歯数変数値：19T
    /// </summary>
    public static readonly byte REAR_TEETH_19 = 19;

    /// <summary>
    /// リア歯数変数値：20T
    /// </summary>
    public static readonly byte REAR_TEETH_20 = 20;

    /// <summary>
    /// リア歯数変数値：21T
    /// </summary>
    public static readonly byte REAR_TEETH_21 = 21;

    /// <summary>
    /// リア歯数変数値：22T
    /// </summary>
    public static readonly byte REAR_TEETH_22 = 22;

    /// <summary>
    /// リア歯数変数値：23T
    /// </summary>
    public static readonly byte REAR_TEETH_23 = 23;

    /// <summary>
    /// リア歯数変数値：24T
    /// </summary>
    public static readonly byte REAR_TEETH_24 = 24;

    /// <summary>
    /// リア歯数変数値：28T
    /// </summary>
    public static readonly byte REAR_TEETH_28 = 28;

    /// <summary>
    /// リア歯数セットパターン：40
    /// </summary>
    public static readonly byte REAR_TEETH_PATTERN_40 = 0;

    /// <summary>
    /// リア歯数セットパターン：42
    /// </summary>
    public static readonly byte REAR_TEETH_PATTERN_42 = 1;

    /// <summary>
    /// リア歯数セットパターン：46
    /// </summary>
    public static readonly byte REAR_TEETH_PATTERN_46 = 10;

    /// <summary>
    /// リア歯数セットパターン：対象外
    /// </summary>
    public static readonly byte REAR_TEETH_PATTERN_OUT = 255;

    /// <summary>
    /// アシスト解除開閉領域OFF
    /// </summary>
    public static readonly byte ASSIST_LOCK_OFF = 0;

    /// <summary>
    /// アシスト解除開閉領域チェーンテンションON
    /// </summary>
    public static readonly byte ASSIST_LOCK_CHAIN_TENSION_ON = 1;

    /// <summary>
    /// アシスト解除開閉領域クランク角度ON
    /// </summary>
    public static readonly byte ASSIST_LOCK_CRANK_ANGLE_ON = 2;

    /// <summary>
    /// アシスト比率ブーストの設定範囲の値：High
    /// </summary>
    public const ushort ASSIST_MODE_BOOST_HIGH = 300;

    /// <summary>
    /// アシスト比率ブーストの設定範囲の値：Meduim
    /// </summary>
    public const ushort ASSIST_MODE_BOOST_MEDIUM = 200;

    /// <summary>
    /// アシスト比率ブーストの設定範囲の値：Low
    /// </summary>
    public const ushort ASSIST_MODE_BOOST_LOW = 150;

    /// <summary>
    /// アシスト比率トレイルの設定範囲の値：High
    /// </summary>
    public const ushort ASSIST_MODE_TRAIL_HIGH = 110;

    /// <summary>
    /// アシスト比率トレイルの設定範囲の値：Meduim
    /// </summary>
    public const ushort ASSIST_MODE_TRAIL_MEDIUM = 90;

    /// <summary>
    /// アシスト比率トレイルの設定範囲の値：Low
    /// </summary>
    public const ushort ASSIST_MODE_TRAIL_LOW = 70;

    /// <summary>
    /// アシスト比率エコの設定範囲の値：Low
    /// </summary>
    public const ushort ASSIST_MODE_ECO_4 = 30;

    /// <summary>
    /// アシスト比率エコの設定範囲の値：Low
    /// </summary>
    public const ushort ASSIST_MODE_ECO_1 = 60;

    /// <summary>
    /// アシストモードECO最大トルク
    /// </summary>
    public const ushort ASSIST_MODE_MAX_TORQUE_ECO = 30;

    /// <summary>
    ///　アシストモードトレイル、ブースト最大トルク
    /// </summary>
    public const ushort ASSIST_MODE_MAX_TORQUE = 70;

    /// <summary>
    ///　アシストモード出力上限
    /// </summary>
    public const ushort ASSIST_MODE_POWER_LIMIT = 500;

    /// <summary>
    /// アシストモードカスタム設定値：No.1
    /// </summary>
    public const string ASSIST_MODE_SETNO_1 = "0";

    /// <summary>
    /// アシストモードカスタム設定値：No.2
    /// </summary>
    public const string ASSIST_MODE_SETNO_2 = "1";

    /// <summary>
    /// アシストモードカスタム設定値：No.3
    /// </summary>
    public const string ASSIST_MODE_SETNO_3 = "2";

    /// <summary>
    /// アシストモードカスタム設定値：No.4
    /// </summary>
    public const string ASSIST_MODE_SETNO_4 = "3";

    /// <summary>
    /// アシストモードカスタム設定値：No.5
    /// </summary>
    public const string ASSIST_MODE_SETNO_5 = "4";

    /// <summary>
    /// アシストモード名称
    /// </summary>
    public const string ASSIST_MODE_BOOST_NAME = "Boost";

    /// <summary>
    /// アシストモード名称
    /// </summary>
    public const string ASSIST_MODE_TRAIL_NAME = "Trail";

    /// <summary>
    /// アシストモード名称
    /// </summary>
    public const string ASSIST_MODE_ECO_NAME = "Eco";

    /// <summary>
    /// アシスト出力上限500W
    /// </summary>
    public static readonly ushort ASSIST_POWER_LIMIT_500 = 500;

    /// <summary>
    /// アシスト出力上限400W
    /// </summary>
    public static readonly ushort ASSIST_POWER_LIMIT_400 = 400;

    /// <summary>
    /// アシスト出力上限対象外
    /// </summary>
    public static readonly ushort ASSIST_POWER_LIMIT_OUT = 65535;

    /// <summary>
    /// アシスト上限最大速度レンジ250ｍｐｈ
    /// </summary>
    public static readonly ushort ASSIST_SPEED_LIMIT_25 = 250;

    /// <summary>
    /// アシスト上限最大速度レンジ320ｍｐｈ
    /// </summary>
    public static readonly ushort ASSIST_SPEED_LIMIT_32 = 320;

    /// <summary>
    /// アシスト上限最大速度レンジ対象外
    /// </summary>
    public static readonly ushort ASSIST_SPEED_LIMIT_OUT = 65535;

    /// <summary>
    /// アシスト上限値：対象外
    /// </summary>
    public static readonly byte ASSIST_LIMIT_OUT_VALUE = 255;

    /// <summary>
    /// ギア位置補正値：初期値・未設定
    /// </summary>
    public static readonly byte DEFAULT_SFT_INF = 255;

    #region バージョンによる判定メソッド
    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToStartMode(FirmwareVersion version, string modelNo)
    {
      // A null or invalid version rejects the unit before any model test, so the CompareTo below
      // only ever runs on a usable version.
      if (version == null || version.IsInvalid)
      {
        return false;
      }

      // Models matching the alternation pattern built from the DuE6002 and DuE6012 specs qualify
      // at any valid version. Every other model must be at or above the DuE6000 start-mode
      // firmware. For example, a version equal to that threshold gives CompareTo 0 and so true.
      return modelNo.IsMatch(CreateModelNoRegex(DuE6002Unit.Spec, DuE6012Unit.Spec))
        ? true
        : version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DuE6000_StartMode) >= 0;
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToAssistPattern(FirmwareVersion version, string modelNo)
    {
      // The checks run in a fixed order. The version check comes first, then the two literal model
      // numbers, then the pattern test, so DU-E8080 is refused whatever its version.
      if (version == null || version.IsInvalid)
      {
        return false;
      }
      else if (modelNo == "DU-E8080")
      {
        return false;
      }
      else if (modelNo == "DU-E8000")
      {
        // DU-E8000 has its own threshold and never reaches the DuE6000 comparison below.
        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistPattern) >= 0;
      }
      
      // Models in the DuE6002/DuE6012 pattern pass outright. The remaining models are measured
      // against the DuE6000 assist-pattern firmware.
      return modelNo.IsMatch(CreateModelNoRegex(DuE6002Unit.Spec, DuE6012Unit.Spec))
        ? true
        : version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern) >= 0;
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToAutoGearChange(FirmwareVersion version, string modelNo)
    {
      // Without a valid version the feature is off for every model, including those that would
      // otherwise pass unconditionally.
      if (version == null || version.IsInvalid)
      {
        return false;
      }
      else if (modelNo.IsMatch(CreateModelNoRegex(DuE6002Unit.Spec, DuE6012Unit.Spec)))
      {
        // Models in the DuE6002/DuE6012 pattern support automatic gear change at any valid
        // version.
        return true;
      }
      else
      {
        // The threshold depends on the model. An exact match on DuE6000Unit.Spec.ModelNo uses the
        // DuE6000 auto-gear-change version, and every other model here is compared against
        // RequiredFirmwareVersion_DuE6001_3_2_0.
        return version.CompareTo(modelNo == DuE6000Unit.Spec.ModelNo
          ? CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AutoGearChange
          : CompatibilityConfig.RequiredFirmwareVersion_DuE6001_3_2_0) >= 0;
      }
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToAssistLimit(FirmwareVersion version, string modelNo)
    {
      // Only DU-E8000 is decided by firmware version, so only that branch needs the null and
      // invalid guard.
      if (modelNo == "DU-E8000")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistLimit) >= 0;
      }
      else
      {
        // For every other model the version argument is ignored and the answer is membership in
        // MasterGroups.AssistLimitSupportUnits, so a null version is harmless on this path.
        return MasterGroups.AssistLimitSupportUnits.Contains(modelNo);    
      }
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToAssistSpeedLimit(FirmwareVersion version, string modelNo)
    {
      // The result depends only on the model number; the version argument is not read.
      if (modelNo == "DU-E6002"
        || modelNo == "DU-E6012")
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToDestination(FirmwareVersion version, string modelNo)
    {
      // Each supported model family has its own destination threshold. The guard is repeated
      // inside each branch so that unlisted models return false without touching the version at
      // all.
      if (modelNo == "DU-E6002"
        || modelNo == "DU-E6012")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE6002_Destination) >= 0;
      }
      else if (modelNo == "DU-E8000")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        // DU-E8000 is compared against its own destination threshold, separate from the
        // DU-E6002/DU-E6012 one above.
        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_Destination) >= 0;
      }
      else if (modelNo == "DU-E8080")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        // DU-E8080 has a third, separate destination threshold.
        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE8080_Destination) >= 0;
      }

      return false;
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToLightingTime(FirmwareVersion version, string modelNo)
    {
      // This has the same shape as the destination check, with a lighting-time threshold for each
      // model family. Any model outside the three branches is unsupported whatever its version.
      if (modelNo == "DU-E6002"
        || modelNo == "DU-E6012")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE6002_LightingTime) >= 0;
      }
      else if (modelNo == "DU-E8000")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_LightingTime) >= 0;
      }
      else if (modelNo == "DU-E8080")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE8080_LightingTime) >= 0;
      }

      return false;
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToAssistMode(FirmwareVersion version, string modelNo)
    {
      // Only DU-E8000 at or above its assist-mode firmware reports support; every other model
      // returns false.
      if (modelNo == "DU-E8000")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistMode) >= 0;
      }

      return false;
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToShiftLimit(FirmwareVersion version, string modelNo)
    {
      // This is a pure model test against four specs; the version is not consulted.
      return modelNo.IsMatch(CreateModelNoRegex(DuE6002Unit.Spec, DuE6012Unit.Spec, DuE8000Unit.Spec, DuE8080Unit.Spec));
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToMaxGear(FirmwareVersion version, string modelNo)
    {
      // Six specs are joined into one alternation pattern string p. p then goes through the string
      // overload of CreateModelNoRegex before the match. The version argument plays no part.
      string p = CreateModelNoRegex(new UnitSpec[] {
        DuE6000Unit.Spec,
        DuE6001Unit.Spec,
        DuE6002Unit.Spec,
        DuE6010Unit.Spec,
        DuE6012Unit.Spec,
        DuE6050Unit.Spec,
      });
      return modelNo.IsMatch(CreateModelNoRegex(p));
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="version">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool IsSupportedVersionToWalkAssist(FirmwareVersion version, string modelNo)
    {
      // Models in the DuE6002/DuE6012 pattern get walk assist without any version check.
      if (modelNo.IsMatch(CreateModelNoRegex(DuE6002Unit.Spec, DuE6012Unit.Spec)))
      {
        return true;
      }

      if (modelNo.IsMatch(CreateModelNoRegex(DuE8000Unit.Spec, DuE8080Unit.Spec)))
      {
        // Both DuE8000 and DuE8080 are measured against the DU-E8000 walk-assist threshold.
        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_WalkAssist) >= 0;
      }

      // Models outside both patterns never support walk assist.
      return false;
    }
    #endregion

    #region 選択肢取得メソッド

    /// <summary>
    /// リアフォーム選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <returns>リア選択肢値リスト</returns>
    public static byte[] GetSelectableValuesRearForm(string modelNo, FirmwareVersion firmwareVersion)
    {
      // Known models get a fixed list of form codes. For example, DU-E6002 gives {0,1,2}
      // (exterior, interior, belt), DU-E6010 gives {1}, and DU-E8000 gives {0}. Only models that
      // add nothing fall through to the firmware rule below.
      var list = new List<byte>();

      if (modelNo == "DU-E6000" || modelNo == "DU-E6012")
      {
        list.Add(FOMR_TYPE_EXTERIOR);
        list.Add(FOMR_TYPE_INTERIOR);
      }

      if (modelNo == "DU-E6002")
      {
        list.Add(FOMR_TYPE_EXTERIOR);
        list.Add(FOMR_TYPE_INTERIOR);
        list.Add(FOMR_TYPE_INTERIOR_BELT);
      }

      if (modelNo == "DU-E6010")
      {
        list.Add(FOMR_TYPE_INTERIOR);
      }

      if (modelNo == "DU-E8000"
        || modelNo == "DU-E8080")
      {
        list.Add(FOMR_TYPE_EXTERIOR);
      }

      // A non-empty list means the model was recognised above, so its fixed list is returned and
      // the firmware version is never read.
      if (list.Count > 0)
      {
        return list.ToArray();
      }

      // For unrecognised models, firmware below the DuE6000 assist-pattern version, or an invalid
      // version, offers exterior and interior only. Newer firmware also offers the belt form.
      if (firmwareVersion.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger()
        || firmwareVersion.IsInvalid)
      {
        list.Add(FOMR_TYPE_EXTERIOR);
        list.Add(FOMR_TYPE_INTERIOR);
      }
      else
      {
        list.Add(FOMR_TYPE_EXTERIOR);
        list.Add(FOMR_TYPE_INTERIOR);
        list.Add(FOMR_TYPE_INTERIOR_BELT);
      }

      return list.ToArray();
    }

    /// <summary>
    /// リアギア選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <returns>リア選択肢値リスト</returns>
    public static byte[] GetSelectableValuesRearMethodType(string modelNo,
      FirmwareVersion firmwareVersion, byte rearForm)
    {
      // Builds the shift-method options for a chosen rear form. The result is either both methods
      // or an empty array; a single method is never offered alone.
      var list = new List<byte>();

      // Despite its name, this action adds both codes, mechanical 0 and electric 2, in that order.
      Action actionMechanical = () =>
      {
        list.Add(METHOD_TYPE_MECHANICAL);
        list.Add(METHOD_TYPE_ELECTRIC);
      };

      // These four models offer both methods regardless of the rear form passed in.
      if (modelNo == "DU-E6002"
        || modelNo == "DU-E6012"
        || modelNo == "DU-E8000"
        || modelNo == "DU-E8080")
      {
        actionMechanical();

        return list.ToArray();
      }

      // On the remaining models, interior and belt forms offer both methods. The exterior form, or
      // an unknown code, falls through to an empty array.
      if (rearForm == FOMR_TYPE_INTERIOR)
      {
        actionMechanical();

        return list.ToArray();
      }

      if (rearForm == FOMR_TYPE_INTERIOR_BELT)
      {
        actionMechanical();
      }
      
      return list.ToArray();
    }

    /// <summary>
    /// リアギアリスト取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="rearMethodType">リア変速方式</param>
    /// <returns>選択肢リスト</returns>
    public static byte[] GetSelectableValuesRearMaxGear(string modelNo,
      FirmwareVersion firmwareVersion, byte rearForm, byte rearMethodType)
    {
      // Builds the maximum-gear options, which depend on rear form and shift method. An empty
      // result means gear count is not selectable for that combination.
      var list = new List<byte>();

      // Electric shifting offers {8,11} and mechanical offers {7,8,11}. A method code other than 0
      // or 2 adds nothing.
      Action actionAllArray = () =>
      {
        if (rearMethodType == METHOD_TYPE_ELECTRIC)
        {
          list.Add(MAX_GEAR_8);
          list.Add(MAX_GEAR_11);
        }

        if (rearMethodType == METHOD_TYPE_MECHANICAL)
        {
          list.Add(MAX_GEAR_7);
          list.Add(MAX_GEAR_8);
          list.Add(MAX_GEAR_11);
        }
      };

      // DU-E8000, DU-E8080 and any exterior form return an empty array before the form-specific
      // rules run.
      if (modelNo == "DU-E8000"
        || modelNo == "DU-E8080"
        || rearForm == FOMR_TYPE_EXTERIOR)
      {
        return list.ToArray();
      }

      if (rearForm == FOMR_TYPE_INTERIOR)
      {
        actionAllArray();

        return list.ToArray();
      }

      // The belt form offers {8,11} whatever the shift method, unlike the interior form above.
      if (rearForm == FOMR_TYPE_INTERIOR_BELT)
      {
        list.Add(MAX_GEAR_8);
        list.Add(MAX_GEAR_11);
      }
      return list.ToArray();
    }

    /// <summary>
    /// フロント歯数選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="rearPowerType">リア変速方式</param>
    /// <returns>選択肢リスト</returns>
    public static byte[] GetSelectableValuesFrontTeeth(string modelNo,
      FirmwareVersion firmwareVersion, byte rearForm, byte rearPowerType)
    {
      // Builds front chainring tooth options. Model checks run before rear-form checks, so a model
      // match decides the result on its own.
      var list = new List<byte>();

      // The shared default pair: 38 and 44 teeth.
      Action actionAllArray = () =>
      {
        list.Add(FRONT_TEETH_38);
        list.Add(FRONT_TEETH_44);
      };

      if (modelNo == "DU-E8000"
        || modelNo == "DU-E8080")
      {
        // DU-E8000 and DU-E8080 add a 34-tooth option in front of the shared pair, giving
        // {34,38,44}.
        list.Add(FRONT_TEETH_34);
        list.Add(FRONT_TEETH_38);
        list.Add(FRONT_TEETH_44);

        return list.ToArray();
      }

      // DU-E6000 always gets {38,44}, even when a belt form is passed.
      if (modelNo == "DU-E6000")
      {
        actionAllArray();

        return list.ToArray();
      }

      // The interior and exterior forms share the {38,44} pair on the remaining models.
      if (rearForm == FOMR_TYPE_INTERIOR
        || rearForm == FOMR_TYPE_EXTERIOR)
      {
        actionAllArray();

        return list.ToArray();
      }

      // The belt form depends on the method: electric gives {55}, mechanical gives {43,46,50,55}.
      // An unknown form code leaves the array empty.
      if (rearForm == FOMR_TYPE_INTERIOR_BELT)
      {
        if (rearPowerType == METHOD_TYPE_ELECTRIC)
        {
          list.Add(FRONT_TEETH_55);
        }

        if (rearPowerType == METHOD_TYPE_MECHANICAL)
        {
          list.Add(FRONT_TEETH_43);
          list.Add(FRONT_TEETH_46);
          list.Add(FRONT_TEETH_50);
          list.Add(FRONT_TEETH_55);
        }
      }

      return list.ToArray();
    }

    /// <summary>
    /// リアギアテールトルク値選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="rearPowerType">リア変速方式</param>
    /// <param name="rearMaxGear">リアギア(ｎ速)</param>
    /// <returns>選択肢リスト</returns>
    public static byte[] GetSelectableValuesRearTeeth(string modelNo,
      FirmwareVersion firmwareVersion, byte rearForm, byte rearPowerType, byte rearMaxGear)
    {
      // Builds rear sprocket tooth options. The first two branches handle the DU-E8000/DU-E8080
      // family, split by the rear-teeth-pattern firmware threshold. The remaining models use rules
      // based on rear form.
      var list = new List<byte>();

      // Adds 16 and 18 to 23 (17 is not included), then drops 16 for 11-speed hubs. For example,
      // an interior 11-speed gives {18,19,20,21,22,23}. List.Remove deletes the first 16, which is
      // the only one present.
      Action actionAllArray = () =>
      {
        list.Add(REAR_TEETH_16);
        list.Add(REAR_TEETH_18);
        list.Add(REAR_TEETH_19);
        list.Add(REAR_TEETH_20);
        list.Add(REAR_TEETH_21);
        list.Add(REAR_TEETH_22);
        list.Add(REAR_TEETH_23);

        if (rearMaxGear == MAX_GEAR_11)
        {
          list.Remove(REAR_TEETH_16);
        }
      };

      // DU-E8000 below the rear-teeth-pattern firmware gets 16 to 24 for interior and belt forms.
      // Any other form gets {10,11,12}, whatever the shift method.
      if (modelNo == "DU-E8000"
        && firmwareVersion.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DUE8000_RearTeethPattern.ToInteger())
      {
        if (rearForm == FOMR_TYPE_INTERIOR || rearForm == FOMR_TYPE_INTERIOR_BELT)
        {
          list.Add(REAR_TEETH_16);
          list.Add(REAR_TEETH_17);
          list.Add(REAR_TEETH_18);
          list.Add(REAR_TEETH_19);
          list.Add(REAR_TEETH_20);
          list.Add(REAR_TEETH_21);
          list.Add(REAR_TEETH_22);
          list.Add(REAR_TEETH_23);
          list.Add(REAR_TEETH_24);
        }
        else
        {
          list.Add(REAR_TEETH_10);
          list.Add(REAR_TEETH_11);
          list.Add(REAR_TEETH_12);
        }

        return list.ToArray();
      }
      else if (modelNo == "DU-E8000"
        && firmwareVersion.ToInteger() >= CompatibilityConfig.RequiredFirmwareVersion_DUE8000_RearTeethPattern.ToInteger()
        || modelNo == "DU-E8080")
      {
        // The condition parses as (DU-E8000 and at or above the threshold) or DU-E8080, because &&
        // binds tighter than ||. Here an exterior electric setup gets an empty array; that same
        // combination is the one GetSelectableValueRearTeethPattern offers tooth patterns for.
        if (rearForm == FOMR_TYPE_INTERIOR || rearForm == FOMR_TYPE_INTERIOR_BELT)
        {
          list.Add(REAR_TEETH_16);
          list.Add(REAR_TEETH_17);
          list.Add(REAR_TEETH_18);
          list.Add(REAR_TEETH_19);
          list.Add(REAR_TEETH_20);
          list.Add(REAR_TEETH_21);
          list.Add(REAR_TEETH_22);
          list.Add(REAR_TEETH_23);
          list.Add(REAR_TEETH_24);
        }
        else if (rearPowerType == METHOD_TYPE_MECHANICAL)
        {
          list.Add(REAR_TEETH_10);
          list.Add(REAR_TEETH_11);
          list.Add(REAR_TEETH_12);
        }

        return list.ToArray();
      }

      // Models outside the DU-E8000/DU-E8080 branches start here. The interior form uses the
      // shared list, with 16 removed for 11-speed.
      if (rearForm == FOMR_TYPE_INTERIOR)
      {
        actionAllArray();

        return list.ToArray();
      }
      else if (rearForm == FOMR_TYPE_EXTERIOR)
      {
        // On the exterior form, DU-E6002/DU-E6012 depend on the method: electric gives {11},
        // mechanical gives {10,11,12}. Other models get {11,12} regardless of method.
        if (modelNo == "DU-E6002"
          || modelNo == "DU-E6012")
        {
          if (rearPowerType == METHOD_TYPE_ELECTRIC)
          {
            list.Add(REAR_TEETH_11);
          }

          if (rearPowerType == METHOD_TYPE_MECHANICAL)
          {
            list.Add(REAR_TEETH_10);
            list.Add(REAR_TEETH_11);
            list.Add(REAR_TEETH_12);
          }
        }
        else
        {
          list.Add(REAR_TEETH_11);
          list.Add(REAR_TEETH_12);
        }

        return list.ToArray();
      }

      // The belt form offers {28} for electric and {20,23,24,28} for mechanical. An unknown form
      // or method code returns an empty array.
      if (rearForm == FOMR_TYPE_INTERIOR_BELT)
      {
        if (rearPowerType == METHOD_TYPE_ELECTRIC)
        {
          list.Add(REAR_TEETH_28);
        }

        if (rearPowerType == METHOD_TYPE_MECHANICAL)
        {
          list.Add(REAR_TEETH_20);
          list.Add(REAR_TEETH_23);
          list.Add(REAR_TEETH_24);
          list.Add(REAR_TEETH_28);
        }
      }

      return list.ToArray();
    }

    /// <summary>
    /// リアギアテールトルク選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <returns>リアギアテールトルク選択肢リスト</returns>
    public static bool GetValueRearTeethPattern(string modelNo,
      FirmwareVersion firmwareVersion)
    {
      // Uses the same model and firmware condition as the tooth-pattern option list. True means
      // the unit works with a tooth set pattern rather than the individual tooth counts.
      if (modelNo == "DU-E8000"
        && firmwareVersion.ToInteger() >= CompatibilityConfig.RequiredFirmwareVersion_DUE8000_RearTeethPattern.ToInteger()
        || modelNo == "DU-E8080")
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// リアギアテールトルク選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="rearPowerType">リア変速方式</param>
    /// <returns>選択肢リスト</returns>
    public static byte[] GetSelectableValueRearTeethPattern(string modelNo,
      byte rearForm, byte rearPowerType)
    {
      // Delegates with FirmwareVersion.Minimum as the version. For DU-E8000 the result therefore
      // depends on how that value compares with the rear-teeth-pattern threshold, while DU-E8080
      // passes whatever the version.
      return GetSelectableValueRearTeethPattern(modelNo, FirmwareVersion.Minimum, rearForm, rearPowerType);
    }

    /// <summary>
    /// リアギアテールトルク選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="rearPowerType">リア変速方式</param>
    /// <returns>選択肢リスト</returns>
    public static byte[] GetSelectableValueRearTeethPattern(string modelNo,
      FirmwareVersion firmwareVersion, byte rearForm, byte rearPowerType)
    {
      // Pattern codes 0, 1 and 10 are offered only for qualifying units with an exterior form and
      // electric shifting. Every other combination yields an empty array.
      var list = new List<byte>();

      if (modelNo == "DU-E8000"
        && firmwareVersion.ToInteger() >= CompatibilityConfig.RequiredFirmwareVersion_DUE8000_RearTeethPattern.ToInteger()
        || modelNo == "DU-E8080")
      {
        if (rearForm == FOMR_TYPE_EXTERIOR && rearPowerType == METHOD_TYPE_ELECTRIC)
        {
          list.Add(REAR_TEETH_PATTERN_40);
          list.Add(REAR_TEETH_PATTERN_42);
          list.Add(REAR_TEETH_PATTERN_46);
        }
      }

      return list.ToArray();
    }

    /// <summary>
    /// ディレーラーハンガー角度選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <returns>表示可否</returns>
    public static bool CanSetMountingAngle(string modelNo,
      FirmwareVersion firmwareVersion, byte rearForm)
    {
      // Old or invalid firmware shows the mounting angle for every form and model. The
      // form-specific rules apply only from the DuE6000 assist-pattern version onward.
      if (firmwareVersion.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger()
        || firmwareVersion.IsInvalid)
      {
        return true;
      }

      // The interior form always allows the angle setting on newer firmware.
      if (rearForm == FOMR_TYPE_INTERIOR)
      {
        return true;
      }

      if (rearForm == FOMR_TYPE_INTERIOR_BELT)
      {
        // The belt form allows it only on these four model numbers.
        return modelNo == "DU-E6001"
          || modelNo == "DU-E6002"
          || modelNo == "DU-E6012"
          || modelNo == "DU-E6050";
      }

      if (rearForm == FOMR_TYPE_EXTERIOR)
      {
        // The exterior form allows it on every model except DU-E6010.
        return modelNo != "DU-E6010";
      }

      // Any other form code hides the setting.
      return false;
    }

    /// <summary>
    /// 対象バージョンかを判定する
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">対象のバージョン</param>
    /// <returns>trueの場合、対象のバージョン、falseの場合、対象外</returns>
    public static bool GetValuesRidingCharacteristic(string modelNo, FirmwareVersion firmwareVersion)
    {
      // An invalid version yields false before any model test. Only DU-E8000 at or above its
      // assist-pattern firmware returns true.
      if (firmwareVersion.IsInvalid)
      {
        return false;
      }

      if (modelNo == "DU-E8000")
      {
        if (firmwareVersion.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistPattern) >= 0)
        {
          return true;
        }
      }

      return false;
    }


    /// <summary>
    /// アシストパターン選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <returns>アシストパターン選択肢リスト</returns>
    public static byte[] GetSelectableValuesAssistPattern(string modelNo,
      FirmwareVersion firmwareVersion, byte rearForm)
    {
      // Builds assist pattern codes. DU-E8000 uses codes 2 to 4, and DuE6000-family models use 0
      // and 1, so the two ranges never mix in one result.
      var list = new List<byte>();

      // An invalid version offers no patterns for any model.
      if (firmwareVersion.IsInvalid)
      {
        return list.ToArray();
      }

      if (modelNo == "DU-E8000")
      {
        // Codes 2, 3 and 4 are the same pattern numbers that both GetSelectableValuesAssistMode
        // overloads branch on. Older DU-E8000 firmware returns an empty array.
        if (firmwareVersion.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistPattern) >= 0)
        {
          list.Add(2);
          list.Add(3);
          list.Add(4);
        }

        return list.ToArray();
      }

      // The DuE6002 match adds {0,1} without returning, so execution continues into the later
      // pattern checks.
      if (modelNo.IsMatch(CreateModelNoRegex(DuE6002Unit.Spec)))
      {
        list.Add(0);
        list.Add(1);
      }

      if (modelNo.IsMatch(CreateModelNoRegex(DuE6012Unit.Spec)))
      {
        // DuE6012 offers {0,1} only for the exterior and interior forms. A belt form gets nothing.
        if (rearForm.In(new byte[] { FOMR_TYPE_EXTERIOR, FOMR_TYPE_INTERIOR }))
        {
          list.Add(0);
          list.Add(1);
        }
        return list.ToArray();
      }

      if (modelNo.IsMatch(CreateModelNoRegex(DuE6001Unit.Spec, DuE6050Unit.Spec)))
      {
        // DuE6001 and DuE6050 need at least the DuE6000 assist-pattern firmware and an exterior
        // form. Any other form or older firmware gives an empty array.
        if (firmwareVersion.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern) >= 0)
        {
          if (rearForm == FOMR_TYPE_EXTERIOR)
          {
            list.Add(0);
            list.Add(1);
          }
        }
        return list.ToArray();
      }

      return list.ToArray();
    }

    /// <summary>
    /// アシストモード選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="assistPattern">アシストパターン</param>
    /// <param name="assistMode">アシストモード</param>
    /// <param name="assistRatio">アシスト比率</param>
    /// <param name="maxTorque">最大トルク値</param>
    /// <returns>選択肢</returns>
    public static byte GetSelectableValuesAssistMode(string modelNo, FirmwareVersion firmwareVersion,
      byte assistPattern, string assistMode, ushort assistRatio, ushort maxTorque)
    {
      // Maps a DU-E8000 pattern, mode name, ratio and torque to a custom setting number. For
      // example, pattern 2, "Boost", ratio 300 and torque 70 returns byte.Parse("2") = 2. Every
      // other model, older firmware or non-matching input returns 0.
      if (modelNo == "DU-E8000")
      {
        if (CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistPattern.ToInteger()
          <= firmwareVersion.ToInteger()
          && !firmwareVersion.IsInvalid)
        {
          // Pattern 2 has one fixed combination per mode: Boost High, Trail Low, and Eco at ratio
          // 60 with torque 30.
          if (assistPattern == 2)
          {
            switch (assistMode)
            {
              // ブースト
              case ASSIST_MODE_BOOST_NAME:
                if (assistRatio == ASSIST_MODE_BOOST_HIGH && maxTorque == ASSIST_MODE_MAX_TORQUE)
                {
                  // ToString on a string returns the same string, so this parses "2" into the byte
                  // 2.
                  return byte.Parse(ASSIST_MODE_SETNO_3.ToString());
                }
                break;
              // トレイル
              case ASSIST_MODE_TRAIL_NAME:
                if (assistRatio == ASSIST_MODE_TRAIL_LOW && maxTorque == ASSIST_MODE_MAX_TORQUE)
                {
                  return byte.Parse(ASSIST_MODE_SETNO_1.ToString());
                }
                break;
              // エコ
              case ASSIST_MODE_ECO_NAME:
                if (assistRatio == ASSIST_MODE_ECO_1 && maxTorque == ASSIST_MODE_MAX_TORQUE_ECO)
                {
                  return byte.Parse(ASSIST_MODE_SETNO_1.ToString());
                }
                break;
            }
          }

          // Pattern 3 fixes Boost and Trail at Medium, and Eco at the single Eco setting.
          if (assistPattern == 3)
          {
            switch (assistMode)
            {
              // ブースト
              case ASSIST_MODE_BOOST_NAME:
                if (assistRatio == ASSIST_MODE_BOOST_MEDIUM && maxTorque == ASSIST_MODE_MAX_TORQUE)
                {
                  return byte.Parse(ASSIST_MODE_SETNO_2.ToString());
                }
                break;
              // トレイル
              case ASSIST_MODE_TRAIL_NAME:
                if (assistRatio == ASSIST_MODE_TRAIL_MEDIUM && maxTorque == ASSIST_MODE_MAX_TORQUE)
                {
                  return byte.Parse(ASSIST_MODE_SETNO_2.ToString());
                }
                break;
              // エコ
              case ASSIST_MODE_ECO_NAME:
                if (assistRatio == ASSIST_MODE_ECO_1 && maxTorque == ASSIST_MODE_MAX_TORQUE_ECO)
                {
                  return byte.Parse(ASSIST_MODE_SETNO_1.ToString());
                }
                break;
            }
          }

          // Pattern 4 accepts any of the three levels for Boost and Trail, each mapped to 0, 1 or
          // 2. Eco accepts only ratio 60 with torque 30.
          if (assistPattern == 4)
          {
            if (assistMode == ASSIST_MODE_BOOST_NAME
              && assistRatio == ASSIST_MODE_BOOST_LOW
              && maxTorque == ASSIST_MODE_MAX_TORQUE)
            {
              return byte.Parse(ASSIST_MODE_SETNO_1.ToString());
            }

            if (assistMode == ASSIST_MODE_BOOST_NAME
              && assistRatio == ASSIST_MODE_BOOST_MEDIUM
              && maxTorque == ASSIST_MODE_MAX_TORQUE)
            {
              return byte.Parse(ASSIST_MODE_SETNO_2.ToString());
            }

            if (assistMode == ASSIST_MODE_BOOST_NAME
              && assistRatio == ASSIST_MODE_BOOST_HIGH
              && maxTorque == ASSIST_MODE_MAX_TORQUE)
            {
              return byte.Parse(ASSIST_MODE_SETNO_3.ToString());
            }

            if (assistMode == ASSIST_MODE_TRAIL_NAME
              && assistRatio == ASSIST_MODE_TRAIL_LOW
              && maxTorque == ASSIST_MODE_MAX_TORQUE)
            {
              return byte.Parse(ASSIST_MODE_SETNO_1.ToString());
            }

            if (assistMode == ASSIST_MODE_TRAIL_NAME
              && assistRatio == ASSIST_MODE_TRAIL_MEDIUM
              && maxTorque == ASSIST_MODE_MAX_TORQUE)
            {
              return byte.Parse(ASSIST_MODE_SETNO_2.ToString());
            }

            if (assistMode == ASSIST_MODE_TRAIL_NAME
              && assistRatio == ASSIST_MODE_TRAIL_HIGH
              && maxTorque == ASSIST_MODE_MAX_TORQUE)
            {
              return byte.Parse(ASSIST_MODE_SETNO_3.ToString());
            }

            if (assistMode == ASSIST_MODE_ECO_NAME
              && assistRatio == ASSIST_MODE_ECO_1
              && maxTorque == ASSIST_MODE_MAX_TORQUE_ECO)
            {
              return byte.Parse(ASSIST_MODE_SETNO_1.ToString());
            }
          }
        }
      }

      // This fallback 0 equals the byte parsed from ASSIST_MODE_SETNO_1, so a No.1 match and no
      // match produce the same value.
      return 0;
    }

    /// <summary>
    /// アシストモード選択値取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="ride">アシストパターン</param>
    /// <param name="assistMode">アシストモード</param>
    /// <param name="assistModeValue">アシストモード値</param>
    /// <returns>アシストモード値が選択肢と一致の場合、true 一致しない場合、false</returns>
    public static bool GetSelectableValuesAssistMode(string modelNo, FirmwareVersion firmwareVersion,
      byte ride, string assistMode, string assistModeValue)
    {
      // Checks a setting-number string instead of ratio and torque. Patterns 2 and 3 accept only
      // the single number fixed for each mode; pattern 4 accepts any value in a numeric range.
      if (modelNo == "DU-E8000")
      {
        if (CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistPattern.ToInteger()
          <= firmwareVersion.ToInteger()
          && !firmwareVersion.IsInvalid)
        {
          if (ride == 2)
          {
            switch (assistMode)
            {
              // ブースト
              case ASSIST_MODE_BOOST_NAME:
                // Pattern 2 accepts Boost only at "2", the High setting.
                if (assistModeValue == ASSIST_MODE_SETNO_3)
                {
                  return true;
                }
                break;
              // トレイル
              case ASSIST_MODE_TRAIL_NAME:
                if (assistModeValue == ASSIST_MODE_SETNO_1)
                {
                  return true;
                }
                break;
              // エコ
              case ASSIST_MODE_ECO_NAME:
                if (assistModeValue == ASSIST_MODE_SETNO_1)
                {
                  return true;
                }
                break;
            }
          }

          if (ride == 3)
          {
            switch (assistMode)
            {
              // ブースト
              case ASSIST_MODE_BOOST_NAME:
                // Pattern 3 accepts "1" for Boost and Trail, and "0" for Eco.
                if (assistModeValue == ASSIST_MODE_SETNO_2)
                {
                  return true;
                }
                break;
              // トレイル
              case ASSIST_MODE_TRAIL_NAME:
                if (assistModeValue == ASSIST_MODE_SETNO_2)
                {
                  return true;
                }
                break;
              // エコ
              case ASSIST_MODE_ECO_NAME:
                if (assistModeValue == ASSIST_MODE_SETNO_1)
                {
                  return true;
                }
                break;
            }
          }

          if (ride == 4)
          {
            byte changeValue = 0;
            // Pattern 4 ignores the mode name and accepts any string that parses to 0, 1 or 2. For
            // example, "2" is true, "3" is false, and "x" fails TryParse and is false.
            if (byte.TryParse(assistModeValue, out changeValue))
            {
              if (changeValue >= byte.Parse(ASSIST_MODE_SETNO_1.ToString())
                && changeValue <= byte.Parse(ASSIST_MODE_SETNO_3.ToString()))
              {
                return true;
              }
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// 始動モード選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="rearMethodType">リア変速方式</param>
    /// <returns>選択肢リスト</returns>
    public static byte[] GetSelectableValuesSartMode(string modelNo, FirmwareVersion firmwareVersion,
      byte rearForm, byte rearMethodType)
    {
      // Builds start-mode options. The result is either the fixed list {0,2,3,4,5} or an empty
      // array.
      var list = new List<byte>();

      // Adds the five codes only when arg is true, so every branch below decides availability
      // through a single boolean expression.
      Action<bool> actionOn = (arg) =>
      {
        if (arg)
        {
          list.Add(0);
          list.Add(2);
          list.Add(3);
          list.Add(4);
          list.Add(5);
        }
      };

      // These flags are computed once so the model branches below can combine them.
      bool isElectric = rearMethodType == METHOD_TYPE_ELECTRIC;
      bool isInmenInternal = rearForm == FOMR_TYPE_INTERIOR;
      bool isInmenInternalBelt = rearForm == FOMR_TYPE_INTERIOR_BELT;

      // DU-E8000 and DU-E8080 never offer a start mode.
      if (modelNo.IsMatch(CreateModelNoRegex(DuE8000Unit.Spec, DuE8080Unit.Spec)))
      {
        return list.ToArray();
      }

      // DU-E6002 needs electric shifting with an interior or belt form. For example, exterior
      // electric gives an empty array.
      if (modelNo.IsMatch("DU-E6002"))
      {
        actionOn(isElectric && (isInmenInternal || isInmenInternalBelt));

        return list.ToArray();
      }

      // DU-E6012 needs electric shifting with the interior form only.
      if (modelNo.IsMatch("DU-E6012"))
      {
        actionOn(isElectric && isInmenInternal);

        return list.ToArray();
      }

      // Firmware at or above the start-mode version but below the assist-pattern version, or an
      // invalid version, gets the full list regardless of rear settings or model.
      if ((firmwareVersion.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DuE6000_StartMode) >= 0
        && firmwareVersion.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern) < 0)
        || firmwareVersion.IsInvalid)
      {
        actionOn(true);

        return list.ToArray();
      }

      // Valid firmware below the start-mode version arrives here with this flag false, so it ends
      // with an empty array.
      bool checkFirmwareVersion = firmwareVersion.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern) >= 0;

      if (modelNo.IsMatch(CreateModelNoRegex(DuE6001Unit.Spec, DuE6050Unit.Spec)))
      {
        // isElectric != false is the same test as isElectric. DuE6001 and DuE6050 accept interior
        // or belt forms.
        actionOn(checkFirmwareVersion && isElectric != false && (isInmenInternal || isInmenInternalBelt));
      }

      if (modelNo.IsMatch(CreateModelNoRegex(DuE6000Unit.Spec, DuE6010Unit.Spec)))
      {
        // DuE6000 and DuE6010 accept only the interior form with electric shifting.
        actionOn(checkFirmwareVersion && isElectric != false && isInmenInternal);
      }

      return list.ToArray();
    }

    /// <summary>
    /// 始動モード取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <returns>アシスト設定使用可否</returns>
    public static bool GetSelectableValuesSartMode(string modelNo)
    {
      // Reports whether the start-mode setting exists for the model at all. Only DU-E8000 and
      // DU-E8080 return false.
      if (modelNo == "DU-E8000" || modelNo == "DU-E8080")
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// 始動モード取消時選択肢取得メソッド
    /// </summary>
    /// <returns>始動モード選択肢リスト</returns>
    public static byte[] GetSelectableValuesSartModeOptionUnavailable()
    {
      // The same five codes that actionOn adds, returned whatever the model or firmware.
      var list = new List<byte>()
      {
        0,
        2,
        3,
        4,
        5,
      };

      return list.ToArray();
    }

    /// <summary>
    /// オートギアチェンジ選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="rearMethodType">リア変速方式</param>
    /// <param name="rearMaxGear">リアギア(ｎ速)</param>
    /// <returns>表示可否</returns>
    public static bool CanSetAutoGearChange(string modelNo,
      FirmwareVersion firmwareVersion, byte rearForm,
      byte rearMethodType, byte rearMaxGear)
    {
      // DUE8000にはAutoGearChangeの項目がない
      if (modelNo == "DU-E8000" || modelNo == "DU-E8080")
      {
        return false;
      }

      // The checks run in order: model, then firmware support, then gear count, then form and
      // method. The first failing check returns false.
      if (!IsSupportedVersionToAutoGearChange(firmwareVersion, modelNo))
      {
        return false;
      }

      // Auto gear change applies only to 8-speed setups; 7 or 11 speeds always return false.
      if (rearMaxGear != MAX_GEAR_8)
      {
        return false;
      }

      if (rearForm == FOMR_TYPE_INTERIOR)
      {
        // The interior form needs electric shifting.
        return rearMethodType == METHOD_TYPE_ELECTRIC;
      }

      if (rearForm == FOMR_TYPE_INTERIOR_BELT)
      {
        if (rearMethodType == METHOD_TYPE_ELECTRIC)
        {
          // The belt form needs electric shifting and a model in the DuE6001/DuE6050/DuE6002
          // pattern.
          return modelNo.IsMatch(CreateModelNoRegex(DuE6001Unit.Spec, DuE6050Unit.Spec, DuE6002Unit.Spec));
        }
        else
        {
          return false;
        }
      }

      // The exterior form, or any other form code, never allows auto gear change.
      return false;
    }

    /// <summary>
    /// オートギアチェンジ選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <returns>表示可否</returns>
    public static bool CanSetAutoGearChange(string modelNo)
    {
      // DUE8000にはAutoGearChangeの項目がない
      if (modelNo == "DU-E8000" || modelNo == "DU-E8080")
      {
        // Answers from the model number alone: true for every model except DU-E8000 and DU-E8080.
        return false;
      }

      return true;
    }

    /// <summary>
    /// 自動ギアチェンジ調整値選択値取得メソッド
    /// </summary>
    /// <param name="adjust">自動ギアチェンジ調整値</param>
    /// <returns>自動ギアチェンジ調整値</returns>
    public static bool GetSelectableValuesAutoGearChange(short adjust)
    {
      // True only when adjust equals exactly one of the two DuInputRange bounds. A value strictly
      // between them returns false.
      if (adjust != DuInputRange.MIN_AUTO_GEAR_CHANGE_ADJUST
        && adjust != DuInputRange.MAX_AUTO_GEAR_CHANGE_ADJUST)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// アシスト上限選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <returns>アシスト上限選択肢値リスト</returns>
    public static byte[] GetSelectableValuesAssistLimit(string modelNo)
    {
      // DU-E6002 offers EU 25/500 and US 32/500. DU-E6012 offers EU 25/500 only. Other models get
      // an empty array, and ASSIST_LIMIT_EU_25_400 is never offered.
      var list = new List<byte>();

      if (modelNo == "DU-E6002")
      {
        list.Add(ASSIST_LIMIT_EU_25_500);
        list.Add(ASSIST_LIMIT_US_32_500);
      }

      if (modelNo == "DU-E6012")
      {
        list.Add(ASSIST_LIMIT_EU_25_500);
      }

      return list.ToArray();
    }

    /// <summary>
    /// 仕向地選択肢取得メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <returns>仕向地選択肢値リスト</returns>
    public static byte[] GetSelectableValuesDestination(string modelNo)
    {
      var list = new List<byte>();

      // Only DU-E8000 gets destination codes 0 and 1, which GetStringDestination shows as EU and
      // US.
      if (modelNo == "DU-E8000")
      {
        list.Add(0);
        list.Add(1);
      }

      return list.ToArray();
    }

    #endregion

    #region 歯数表示値区分

    /// <summary>
    /// 歯数表示値区分
    /// </summary>
    /// <param name="isOption">Optionの有無</param>
    /// <returns>可否</returns>
    public static bool CanDisuplayTeeth(bool isOption)
    {
      // The result simply equals isOption.
      if (!isOption)
      {
        return false;
      }

      return true;
    }

    #endregion

    #region シフトリミット表示可否

    /// <summary>
    /// シフトリミット表示可否判定処理
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="rearPowerType">リア変速方式</param>
    /// <returns>true：表示 false：非表示</returns>
    public static bool CanStringShiftLimit(string modelNo,
      byte rearForm, byte rearPowerType)
    {
      // The shift limit is shown only on these four models, and only for an exterior form with
      // electric shifting. For example, DU-E6002 with an interior form returns false.
      if ((modelNo == "DU-E8000" || modelNo == "DU-E8080"
        || modelNo == "DU-E6002" || modelNo == "DU-E6012")
        && rearForm == FOMR_TYPE_EXTERIOR && rearPowerType == METHOD_TYPE_ELECTRIC)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// シフトリミット表示可否判定処理
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <returns>true：表示 false：非表示</returns>
    public static bool CanStringShiftLimit(string modelNo)
    {
      // A model-only check for the same four model numbers, with no rear-setting conditions.
      if (modelNo == "DU-E8000" || modelNo == "DU-E8080"
        || modelNo == "DU-E6002" || modelNo == "DU-E6012")
      {
        return true;
      }

      return false;
    }

    #endregion

    #region 初期値判断メソッド

    /// <summary>
    /// リアフォーム初期値判断メソッド
    /// </summary>
    /// <param name="modelNo">モデル番号</param>
    /// <returns>リアフォーム初期値</returns>
    public static byte GetDefaultRearForm(string modelNo)
    {
      // DU-E8000 and DU-E8080 default to the exterior form, which is also the only form
      // GetSelectableValuesRearForm offers them. Every other model defaults to interior.
      if (modelNo == "DU-E8000" || modelNo == "DU-E8080")
      {
        return DUSettingDefine.FOMR_TYPE_EXTERIOR;
      }
      else
      {
        return DUSettingDefine.FOMR_TYPE_INTERIOR;
      }
    }

    /// <summary>
    /// リア変速方式所判断メソッド
    /// </summary>
    /// <returns>リア変速方式初期値</returns>
    public static byte GetDefaultRearMethodType()
    {
      // Electric shifting is the default for every model.
      return DUSettingDefine.METHOD_TYPE_ELECTRIC;
    }

    /// <summary>
    /// 最大ギア初期値判断メソッド
    /// </summary>
    /// <param name="firmwareVersion">ファームウェアバージョン</param>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="rearMethodType">リア変速方式</param>
    /// <returns>最大ギア初期値</returns>
    public static byte GetDefaultMaxGear(FirmwareVersion firmwareVersion, byte rearForm, byte rearMethodType)
    {
      // With old or invalid firmware, the interior form defaults to 7 (mechanical) or 8
      // (electric). Other forms, or an unknown method, fall through to 255.
      if (firmwareVersion.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger()
        || firmwareVersion.IsInvalid)
      {
        if (rearForm == FOMR_TYPE_INTERIOR)
        {
          if (rearMethodType == METHOD_TYPE_MECHANICAL)
          {
            return MAX_GEAR_7;
          }
          else if (rearMethodType == METHOD_TYPE_ELECTRIC)
          {
            return MAX_GEAR_8;
          }
        }
      }
      else
      {
        // From the assist-pattern firmware onward, 8 is the default for every form and method.
        return MAX_GEAR_8;
      }
      return 255;
    }

    /// <summary>
    /// フロント歯数初期値判断メソッド
    /// </summary>
    /// <param name="rearForm">リアフォーム</param>
    /// <returns>フロント歯数初期値</returns>
    public static byte GetDefaultFrontTeeth(FirmwareVersion firmwareVersion, byte rearForm)
    {
      // Old or invalid firmware always gets 38. Newer firmware gets 55 for the belt form and 38
      // otherwise, matching the first entry of the relevant GetSelectableValuesFrontTeeth list.
      if (firmwareVersion.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger()
        || firmwareVersion.IsInvalid)
      {
        return FRONT_TEETH_38;
      }
      else
      {
        if (rearForm == FOMR_TYPE_INTERIOR_BELT)
        {
          return FRONT_TEETH_55;
        }
        else
        {
          return FRONT_TEETH_38;
        }
      }
    }

    /// <summary>
    /// リアギア歯数初期値判断メソッド
    /// </summary>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="rearMaxGear">リアギア(ｎ速)</param>
    /// <returns>リアギア歯数初期値</returns>
    public static byte GetDefaultRearTeeth(FirmwareVersion firmwareVersion, byte rearForm, byte rearMaxGear)
    {
      // The interior form is decided without looking at firmware: 18 for 11-speed, 16 otherwise.
      // These match the first entry of the interior tooth list with and without 16 removed.
      if (rearForm == FOMR_TYPE_INTERIOR)
      {
        if (rearMaxGear == MAX_GEAR_11)
        {
          return REAR_TEETH_18;
        }
        else
        {
          return REAR_TEETH_16;
        }
      }
      else
      {
        // The empty branch means old or invalid firmware on a non-interior form skips both returns
        // and ends at 255.
        if (firmwareVersion.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger()
          || firmwareVersion.IsInvalid)
        {
        }
        else
        {
          // Newer firmware defaults the belt form to 28 and the exterior form to 11. Any other
          // form code also reaches 255.
          if (rearForm == FOMR_TYPE_INTERIOR_BELT)
          {
            return REAR_TEETH_28;
          }
          else if (rearForm == FOMR_TYPE_EXTERIOR)
          {
            return REAR_TEETH_11;
          }
        }
      }

      return 255;
    }

    /// <summary>
    /// リアギアテールトルク初期値判断メソッド
    /// </summary>
    /// <returns>リアギアテールトルク</returns>
    public static byte GetDefaultRearTeethPattern()
    {
      // Defaults to pattern code 1, the 42 set, which is the middle of the three codes offered by
      // GetSelectableValueRearTeethPattern.
      return REAR_TEETH_PATTERN_42;
    }

    /// <summary>
    /// オートギアチェンジ初期値判断メソッド
    /// </summary>
    /// <returns>初期値</returns>
    public static byte GetDefaultAutoGearChangeMode()
    {
      // Code 2 is the value that GetStringAutoGearChangeMode shows as enabled.
      return 2;
    }

    /// <summary>
    /// アシストパターン初期値判断メソッド
    /// </summary>
    /// <returns>アシストパターン初期値</returns>
    public static byte GetDefaultAssistPattern(string modelNo)
    {
      // DU-E8000 defaults to pattern 2, the lowest code its options list offers. Every other model
      // defaults to 0.
      switch (modelNo)
      {
        case "DU-E8000":
          return 2;
      }

      return 0;
    }

    #endregion

    #region 引数の値で帰ってくる文字列

    /// <summary>
    /// リアフォーム
    /// </summary>
    /// <param name="rearForm">リアフォーム</param>
    /// <returns>　文字列</returns>
    public static string GetStringRearForm(byte rearForm)
    {
      // Passing string.Empty makes the implementation use GetCommonText, which takes no language,
      // instead of the language-specific lookup.
      return GetStringRearFormImpl(rearForm, string.Empty);
    }

    /// <summary>
    /// リアフォーム
    /// </summary>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    public static string GetStringRearForm(byte rearForm, string langName)
    {
      return GetStringRearFormImpl(rearForm, langName);
    }

    /// <summary>
    /// 　リアフォーム
    /// </summary>
    /// <param name="rearForm">リアフォーム</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    private static string GetStringRearFormImpl(byte rearForm, string langName)
    {
      // The literal cases 1, 0 and 2 mirror FOMR_TYPE_INTERIOR, FOMR_TYPE_EXTERIOR and
      // FOMR_TYPE_INTERIOR_BELT. Those fields are static readonly rather than const, so they
      // cannot be case labels. Unknown codes give an empty string.
      switch (rearForm)
      {
        case 1:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("Interior transmission")
            : TextTableManager.GetCommonTextUnitLog("Interior transmission", langName);
        case 0:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("Exterior transmission")
            : TextTableManager.GetCommonTextUnitLog("Exterior transmission", langName);
        case 2:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("Interior transmission Belt")
            : TextTableManager.GetCommonTextUnitLog("Interior transmission Belt", langName);
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// リア変速方式
    /// </summary>
    /// <param name="rearPowerType">リア変速方式</param>
    /// <returns>　文字列</returns>
    public static string GetStringRearPowerType(byte rearPowerType)
    {
      return GetStringRearPowerTypeImpl(rearPowerType, string.Empty);
    }

    /// <summary>
    /// リア変速方式
    /// </summary>
    /// <param name="rearPowerType">リア変速方式</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    public static string GetStringRearPowerType(byte rearPowerType, string langName)
    {
      return GetStringRearPowerTypeImpl(rearPowerType, langName);
    }

    /// <summary>
    /// リア変速方式
    /// </summary>
    /// <param name="rearPowerType">リア変速方式</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    private static string GetStringRearPowerTypeImpl(byte rearPowerType, string langName)
    {
      // 2 is electric and 0 is mechanical, matching the METHOD_TYPE fields. Code 1 and any other
      // value give an empty string.
      switch (rearPowerType)
      {
        case 2:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("Electric type")
            : TextTableManager.GetCommonTextUnitLog("Electric type", langName);
        case 0:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("Mechanical")
            : TextTableManager.GetCommonTextUnitLog("Mechanical", langName);
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// ライト配線
    /// </summary>
    /// <param name="lampConnection">ライト配線</param>
    /// <returns>　文字列</returns>
    public static string GetStringLampConnection(byte lampConnection)
    {
      return GetStringLampConnectionImpl(lampConnection, string.Empty);
    }

    /// <summary>
    /// ライト配線
    /// </summary>
    /// <param name="lampConnection">ライト配線</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    public static string GetStringLampConnection(byte lampConnection, string langName)
    {
      return GetStringLampConnectionImpl(lampConnection, langName);
    }


    /// <summary>
    /// ライト配線
    /// </summary>
    /// <param name="lampConnection">ライト配線</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    private static string GetStringLampConnectionImpl(byte lampConnection, string langName)
    {
      // 1 shows the enabled text and 0 the disabled text; any other value gives an empty string.
      switch (lampConnection)
      {
        case 1:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("Validate")
            : TextTableManager.GetCommonTextUnitLog("Validate", langName);
        case 0:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("Invalidate")
            : TextTableManager.GetCommonTextUnitLog("Invalidate", langName);
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// 押し歩きアシスト
    /// </summary>
    /// <param name="assistPower">押し歩きアシスト</param>
    /// <returns>　文字列</returns>
    public static string GetStringWalkAssist(byte assistPower)
    {
      return GetStringWalkAssistImpl(assistPower, string.Empty);
    }

    /// <summary>
    /// 押し歩きアシスト
    /// </summary>
    /// <param name="assistPower">押し歩きアシスト</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    public static string GetStringWalkAssist(byte assistPower, string langName)
    {
      return GetStringWalkAssistImpl(assistPower, langName);
    }

    /// <summary>
    /// 押し歩きアシスト
    /// </summary>
    /// <param name="assistPower">押し歩きアシスト</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    private static string GetStringWalkAssistImpl(byte assistPower, string langName)
    {
      // Both 1 and 2 show the ON text, so the display does not tell the two apart. 0 shows OFF,
      // and any other value gives an empty string.
      switch (assistPower)
      {
        case 1:
        case 2:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("ONStr")
            : TextTableManager.GetCommonTextUnitLog("ONStr", langName);
        case 0:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("OFFStr")
            : TextTableManager.GetCommonTextUnitLog("OFFStr", langName);
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// 始動モード
    /// </summary>
    /// <param name="startMode">始動モード</param>
    /// <returns>　文字列</returns>
    public static string GetStringStartMode(byte startMode)
    {
      return GetStringStartModeImpl(startMode, string.Empty);
    }

    /// <summary>
    /// 始動モード
    /// </summary>
    /// <param name="startMode">始動モード</param>
    /// <returns>　文字列</returns>
    public static string GetStringStartMode(byte startMode, string langName)
    {
      return GetStringStartModeImpl(startMode, langName);
    }

    /// <summary>
    /// 始動モード
    /// </summary>
    /// <param name="startMode">始動モード</param>
    /// <returns>　文字列</returns>
    private static string GetStringStartModeImpl(byte startMode, string langName)
    {
      // 0 shows OFF. Any other value shows its number followed by the MaxGearUnit text, for
      // example 3 becomes "3" plus that unit text.
      if (startMode == 0)
      {
        return string.IsNullOrEmpty(langName) 
          ? TextTableManager.GetCommonText("OFFStr")
          : TextTableManager.GetCommonTextUnitLog("OFFStr", langName);    
      }
      else
      {
        return string.IsNullOrEmpty(langName) 
          ? startMode.ToString() + TextTableManager.GetCommonTextUnitLog("MaxGearUnit", langName)
          : startMode.ToString() + TextTableManager.GetCommonTextUnitLog("MaxGearUnit", langName);
      }
    }

    /// <summary>
    /// アシストパターン
    /// </summary>
    /// <param name="assistPattern">アシストパターン</param>
    /// <returns>　文字列</returns>
    public static string GetStringAssistPattern(byte assistPattern)
    {
      // Supplies an empty language and an empty model number, so code 0 shows the comfort text.
      return GetStringAssistPatternImpl(assistPattern, string.Empty, string.Empty);
    }

    /// <summary>
    /// アシストパターン
    /// </summary>
    /// <param name="assistPattern">アシストパターン</param>
    /// <param name="modelNo">モデル番号</param>
    /// <returns>　文字列</returns>
    public static string GetStringAssistPattern(byte assistPattern, string modelNo)
    {
      return GetStringAssistPatternImpl(assistPattern, string.Empty, modelNo);
    }

    /// <summary>
    /// アシストパターン
    /// </summary>
    /// <param name="assistPattern">アシストパターン</param>
    /// <param name="langName">言語名</param>
    /// <param name="modelNo">モデル番号</param>
    /// <returns>　文字列</returns>
    public static string GetStringAssistPattern(byte assistPattern, string langName, string modelNo)
    {
      return GetStringAssistPatternImpl(assistPattern, langName, modelNo);
    }

    /// <summary>
    /// アシストパターン
    /// </summary>
    /// <param name="assistPattern">アシストパターン</param>
    /// <param name="langName">言語名</param>
    /// <param name="modelNo">モデル番号</param>
    /// <returns>　文字列</returns>
    private static string GetStringAssistPatternImpl(byte assistPattern, string langName, string modelNo)
    {
      // Code 0 depends on the model: DU-E8000 gets the same dynamic text as code 2, and every
      // other model gets comfort. Codes 1 to 4 ignore the model.
      switch (assistPattern)
      {
        case 0:
          if (modelNo == "DU-E8000")
            return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("AssistPatternDynamic")
            : TextTableManager.GetCommonTextUnitLog("AssistPatternDynamic", langName);
          return string.IsNullOrEmpty(langName)
          ? TextTableManager.GetCommonText("AssistPatternComfort")
          : TextTableManager.GetCommonTextUnitLog("AssistPatternComfort", langName);
        case 1:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("AssistPatternOffRoad")
            : TextTableManager.GetCommonTextUnitLog("AssistPatternOffRoad", langName);
        case 2:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("AssistPatternDynamic")
            : TextTableManager.GetCommonTextUnitLog("AssistPatternDynamic", langName);
        case 3:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("AssistPatternExplorer")
            : TextTableManager.GetCommonTextUnitLog("AssistPatternExplorer", langName);
        case 4:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("AssistPatternCustomize")
            : TextTableManager.GetCommonTextUnitLog("AssistPatternCustomize", langName);
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// オートギアチェンジ
    /// </summary>
    /// <param name="autoGearChangeMode">オートギアチェンジ</param>
    /// <returns>　文字列</returns>
    public static string GetStringAutoGearChangeMode(byte autoGearChangeMode)
    {
      return GetStringAutoGearChangeModeImpl(autoGearChangeMode, string.Empty);
    }

    /// <summary>
    /// オートギアチェンジ
    /// </summary>
    /// <param name="autoGearChangeMode">オートギアチェンジ</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    public static string GetStringAutoGearChangeMode(byte autoGearChangeMode, string langName)
    {
      return GetStringAutoGearChangeModeImpl(autoGearChangeMode, langName);
    }

    /// <summary>
    /// オートギアチェンジ
    /// </summary>
    /// <param name="autoGearChangeMode">オートギアチェンジ</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    private static string GetStringAutoGearChangeModeImpl(byte autoGearChangeMode, string langName)
    {
      // 2 shows the enabled text and 0 the disabled text. These are the same codes
      // GetDefaultAutoGearChangeMode uses.
      switch (autoGearChangeMode)
      {
        case 2:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("ValidateStr")
            : TextTableManager.GetCommonTextUnitLog("ValidateStr", langName);
        case 0:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("InvalidateStr")
            : TextTableManager.GetCommonTextUnitLog("InvalidateStr", langName);
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// リア歯数
    /// </summary>
    /// <param name="toothNo">リア歯数番号</param>
    /// <returns>　文字列</returns>
    public static string GetStringRearToothSetPattern(byte toothNo)
    {
      return GetStringRearToothSetPatternImpl(toothNo, string.Empty);
    }

    /// <summary>
    /// リア歯数
    /// </summary>
    /// <param name="toothNo">リア歯数番号</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    public static string GetStringRearToothSetPattern(byte toothNo, string langName)
    {
      return GetStringRearToothSetPatternImpl(toothNo, langName);
    }

    /// <summary>
    /// リア歯数
    /// </summary>
    /// <param name="toothNo">リア歯数番号</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    private static string GetStringRearToothSetPatternImpl(byte toothNo, string langName)
    {
      // The cases 0, 1 and 10 match the REAR_TEETH_PATTERN codes and index CsTeethPtn.Name
      // directly. Any other code, including 255, falls back to Name[0], so it shows the same text
      // as code 0.
      switch (toothNo)
      {

        case 0:
          return CsTeethPtn.Name[0];
        case 1:
          return CsTeethPtn.Name[1];
        case 10:
          return CsTeethPtn.Name[10];
        default :
          return CsTeethPtn.Name[0];
      }
    }

    /// <summary>
    /// シフトリミット
    /// </summary>
    /// <param name="lumpShiftLimit">シフトリミット</param>
    /// <returns>　文字列</returns>
    public static string GetStringLumpShiftLimit(byte lumpShiftLimit)
    {
      return GetStringLumpShiftLimitImpl(lumpShiftLimit, string.Empty);
    }

    /// <summary>
    /// シフトリミット
    /// </summary>
    /// <param name="lumpShiftLimit">シフトリミット</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    public static string GetStringLumpShiftLimit(byte lumpShiftLimit, string langName)
    {
      return GetStringLumpShiftLimitImpl(lumpShiftLimit, langName);
    }

    /// <summary>
    /// シフトリミット
    /// </summary>
    /// <param name="lumpShiftLimit">シフトリミット</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    private static string GetStringLumpShiftLimitImpl(byte lumpShiftLimit, string langName)
    {
      // 255 shows unlimited, and 2 and 3 show their limit texts. Every other value falls out of
      // the switch to an empty string.
      switch (lumpShiftLimit)
      {
        case 255:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("LumpShiftUnlimited")
            : TextTableManager.GetCommonTextUnitLog("LumpShiftUnlimited", langName);
        case 2:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("LumpShiftLimit2")
            : TextTableManager.GetCommonTextUnitLog("LumpShiftLimit2", langName);
        case 3:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("LumpShiftLimit3")
            : TextTableManager.GetCommonTextUnitLog("LumpShiftLimit3", langName);
      }

      return string.Empty;
    }

    /// <summary>
    /// アシスト上限
    /// </summary>
    /// <param name="assistLimit">アシスト上限</param>
    /// <returns>　文字列</returns>
    public static string GetStringAssistLimit(byte assistLimit)
    {
      return GetStringAssistLimitImpl(assistLimit, string.Empty);
    }

    /// <summary>
    /// アシスト上限
    /// </summary>
    /// <param name="assistLimit">アシスト上限</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    public static string GetStringAssistLimit(byte assistLimit, string langName)
    {
      return GetStringAssistLimitImpl(assistLimit, langName);
    }

    /// <summary>
    /// アシスト上限
    /// </summary>
    /// <param name="assistLimit">アシスト上限</param>
    /// <param name="langName">言語名</param>
    /// <returns>　文字列</returns>
    private static string GetStringAssistLimitImpl(byte assistLimit, string langName)
    {
      // The ASSIST_LIMIT fields are const, which is why they can serve as case labels. Code 2 (EU
      // 25/400) and unknown codes both give an empty string.
      switch (assistLimit)
      {
        case ASSIST_LIMIT_EU_25_500:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("AssistLimitEU500")
            : TextTableManager.GetCommonTextUnitLog("AssistLimitEU500", langName);
        case ASSIST_LIMIT_US_32_500:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("AssistLimitUS500")
            : TextTableManager.GetCommonTextUnitLog("AssistLimitUS500", langName);
        case ASSIST_LIMIT_EU_25_400:
          return string.Empty;
      }

      return string.Empty;
    }

    /// <summary>
    /// 仕向地文字列取得メソッド
    /// </summary>
    /// <param name="destination">仕向地</param>
    /// <returns>仕向地の文字列</returns>
    public static string GetStringDestination(byte destination)
    {
      return GetStringDestinationImpl(destination, string.Empty);
    }
    /// <summary>
    /// 仕向地文字列取得メソッド
    /// </summary>
    /// <param name="destination">仕向地</param>
    /// <param name="langName">言語名</param>
    /// <returns>仕向地の文字列</returns>
    public static string GetStringDestination(byte destination, string langName)
    {
      return GetStringDestinationImpl(destination, langName);
    }

    /// <summary>
    /// 仕向地文字列取得メソッド
    /// </summary>
    /// <param name="destination">仕向地</param>
    /// <param name="langName">言語名</param>
    /// <returns>仕向地の文字列</returns>
    private static string GetStringDestinationImpl(byte destination, string langName)
    {
      // Both 0 and 255 show the EU text, 1 shows US and 2 shows JP. Unlike the other text methods,
      // an unknown code returns "-" instead of an empty string.
      switch (destination)
      {
        case 0:
        case 255:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("DestinationEU")
            : TextTableManager.GetCommonTextUnitLog("DestinationEU", langName);
        case 1:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("DestinationUS")
            : TextTableManager.GetCommonTextUnitLog("DestinationUS", langName);
        case 2:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("DestinationJP")
            : TextTableManager.GetCommonTextUnitLog("DestinationJP", langName);         
        default:
          return "-";
      }
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistMode">アシストモード(DUI2への送信値)</param>
    /// <param name="assistRatio">アシスト比率</param>
    /// <returns>アシストモード文字列</returns>
    public static string GetStringAssistMode(byte assistMode, ushort assistRatio)
    {
      return GetStringAssistModeImpl(assistMode, assistRatio, string.Empty);
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistMode">アシストモード(DUI2への送信値)</param>
    /// <param name="assistRatio">アシスト比率</param>
    /// <param name="langName">言語名</param>
    /// <returns>アシストモード文字列</returns>
    public static string GetStringAssistMode(byte assistMode, ushort assistRatio, string langName)
    {
      return GetStringAssistModeImpl(assistMode, assistRatio, langName);
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistMode">アシストモード(DUI2への送信値)</param>
    /// <param name="assistRatio">アシスト比率</param>
    /// <returns>アシストモード文字列</returns>
    private static string GetStringAssistModeImpl(byte assistMode,
      ushort assistRatio, string langName)
    {
      // The mode code picks a ratio lookup: 3 is boost, 2 is trail, 1 is eco. For example, mode 2
      // with ratio 90 gives the Medium text. An unknown mode or an unmatched ratio leaves the
      // result empty.
      string assistModeValue = string.Empty;
      switch (assistMode)
      {
        case 3:
          assistModeValue = GetStringAssistModeBoostValue(assistRatio, langName);
          break;
        case 2:
          assistModeValue = GetStringAssistModeTrailValue(assistRatio, langName);
          break;
        case 1:
          assistModeValue = GetStringAssistModeEcoValue(assistRatio, langName);
          break;
      }

      return assistModeValue;
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistMode">アシストモード(DUI2への送信値)</param>
    /// <returns>アシストモード文字列</returns>
    private static string GetStringAssistModeKey(byte assistMode)
    {
      return GetStringAssistModeKeyImpl(assistMode, string.Empty);
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistMode">アシストモード(DUI2への送信値)</param>
    /// <param name="langName">言語名</param>
    /// <returns>アシストモード文字列</returns>
    private static string GetStringAssistModeKey(byte assistMode, string langName)
    {
      return GetStringAssistModeKeyImpl(assistMode, langName);
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistMode">アシストモード(DUI2への送信値)</param>
    /// <returns>アシストモード文字列</returns>
    private static string GetStringAssistModeKeyImpl(byte assistMode, string langName)
    {
      // Text for mode codes 3, 2 and 1; any other code gives an empty string.
      switch (assistMode)
      {
        case 3:
          return string.IsNullOrEmpty(langName) 
            ? TextTableManager.GetCommonText("AssistModeBOOST")
            : TextTableManager.GetCommonTextUnitLog("AssistModeBOOST", langName);
        case 2:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("AssistModeTRAIL")
            : TextTableManager.GetCommonTextUnitLog("AssistModeTRAIL", langName);
        case 1:
          return string.IsNullOrEmpty(langName)
            ? TextTableManager.GetCommonText("AssistModeECO")
            : TextTableManager.GetCommonTextUnitLog("AssistModeECO", langName);
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistMode">アシストモード名称</param>
    /// <returns>アシストモード文字列</returns>
    public static string GetStringAssistModeSetName(string assistMode, string num)
    {
      // Routes to the string overload of GetStringAssistModeKeyImpl, which chooses by mode name
      // and setting number.
      return GetStringAssistModeKeyImpl(assistMode, num);
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistMode">アシストモード名称</param>
    /// <returns>アシストモード文字列</returns>
    private static string GetStringAssistModeKeyImpl(string assistMode, string num)
    {
      // This overload always uses GetCommonText with no language. Boost and Trail map "0", "1" and
      // "2" to Low, Medium and High. Eco knows only "0". Anything else gives an empty string.
      switch (assistMode)
      {
        case ASSIST_MODE_BOOST_NAME:
          switch (num)
          {
            case ASSIST_MODE_SETNO_1:
              return TextTableManager.GetCommonText("AssistModeLow");
            case ASSIST_MODE_SETNO_2:
              return TextTableManager.GetCommonText("AssistModeMedium");
            case ASSIST_MODE_SETNO_3:
              return TextTableManager.GetCommonText("AssistModeHigh");
          }
          return string.Empty;
        case ASSIST_MODE_TRAIL_NAME:
          switch (num)
          {
            case ASSIST_MODE_SETNO_1:
              return TextTableManager.GetCommonText("AssistModeLow");
            case ASSIST_MODE_SETNO_2:
              return TextTableManager.GetCommonText("AssistModeMedium");
            case ASSIST_MODE_SETNO_3:
              return TextTableManager.GetCommonText("AssistModeHigh");
          }
          return string.Empty;
        case ASSIST_MODE_ECO_NAME:
          switch (num)
          {
            case ASSIST_MODE_SETNO_1:
              return TextTableManager.GetCommonText("AssistModeECO");
          }
          return string.Empty;
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// アシスト比率　最大トルクを判断するメソッド
    /// </summary>
    /// <param name="assistMode">アシストモード(DUI2への送信値)</param>
    /// <param name="num">設定NO</param>
    /// <param name="assistratio">アシスト比率</param>
    /// <param name="maxtorque">最大トルク値</param>
    /// <returns>判定結果</returns>
    public static bool GetAssistModeSetRatio_Torque(byte assistMode, string num, out ushort assistratio, out ushort maxtorque)
    {
      // The power limit is produced but discarded; callers get only the ratio and torque.
      ushort powerLimit=0;
      return GetAssistModeSetRatio_Torque(assistMode, num, out assistratio, out maxtorque, out powerLimit);
    }

    /// <summary>
    /// アシスト比率　最大トルクを判断するメソッド
    /// </summary>
    /// <param name="assistMode">アシストモード(DUI2への送信値)</param>
    /// <param name="num">設定NO</param>
    /// <param name="assistratio">アシスト比率</param>
    /// <param name="maxtorque">最大トルク値</param>
    /// <returns>判定結果</returns>
    public static bool GetAssistModeSetRatio_Torque(byte assistMode, string num, out ushort assistratio, out ushort maxtorque, out ushort powerLimit)
    {
      // The out values are assigned before the switch, so they hold 0, 0 and 500 even on a false
      // return. powerLimit stays 500 for every mode.
      assistratio = 0;
      maxtorque = 0;
      powerLimit = ASSIST_MODE_POWER_LIMIT;
      switch (assistMode)
      {
        // Mode 3 (boost): for example "1" gives ratio 200 and torque 70. This is the inverse of
        // the ratio lookups in GetAssistModeBoostValue.
        case 3:
          switch (num)
          {
            case ASSIST_MODE_SETNO_1:
              assistratio = ASSIST_MODE_BOOST_LOW;
              maxtorque = ASSIST_MODE_MAX_TORQUE;
              return true;
            case ASSIST_MODE_SETNO_2:
              assistratio = ASSIST_MODE_BOOST_MEDIUM;
              maxtorque = ASSIST_MODE_MAX_TORQUE;
              return true;
            case ASSIST_MODE_SETNO_3:
              assistratio = ASSIST_MODE_BOOST_HIGH;
              maxtorque = ASSIST_MODE_MAX_TORQUE;
              return true;
          }
          return false;
        case 2:
          switch (num)
          {
            case ASSIST_MODE_SETNO_1:
              assistratio = ASSIST_MODE_TRAIL_LOW;
              maxtorque = ASSIST_MODE_MAX_TORQUE;
              return true;
            case ASSIST_MODE_SETNO_2:
              assistratio = ASSIST_MODE_TRAIL_MEDIUM;
              maxtorque = ASSIST_MODE_MAX_TORQUE;
              return true;
            case ASSIST_MODE_SETNO_3:
              assistratio = ASSIST_MODE_TRAIL_HIGH;
              maxtorque = ASSIST_MODE_MAX_TORQUE;
              return true;
          }
          return false;
        // Mode 1 (eco) accepts only "0", which gives ratio 60 and torque 30.
        case 1:
          switch (num)
          {
            case ASSIST_MODE_SETNO_1:
              assistratio = ASSIST_MODE_ECO_1;
              maxtorque = ASSIST_MODE_MAX_TORQUE_ECO;
              return true;
          }
          return false;
        default:
          return false;
      }
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistRatio">アシスト比率</param>
    /// <param name="langName">言語名</param>
    /// <returns>文字列</returns>
    public static string GetStringAssistModeBoostValue(ushort assistRatio, string langName)
    {
      // Matches the ratio exactly against the three boost values, 300, 200 and 150. Any other
      // ratio gives an empty string.
      switch (assistRatio)
      {
        case ASSIST_MODE_BOOST_HIGH:
          return TextTableManager.GetCommonTextUnitLog("AssistModeHigh", langName);
        case ASSIST_MODE_BOOST_MEDIUM:
          return TextTableManager.GetCommonTextUnitLog("AssistModeMedium", langName);
        case ASSIST_MODE_BOOST_LOW:
          return TextTableManager.GetCommonTextUnitLog("AssistModeLow", langName);
      }

      return string.Empty;
    }

    /// <summary>
    /// アシストモード設定NOを取得するメソッド
    /// </summary>
    /// <param name="assistRatio">アシスト比率</param>
    /// <returns>文字列</returns>
    public static string GetAssistModeBoostValue(ushort assistRatio)
    {
      // Turns a boost ratio into a setting-number string: 300 gives "2", 200 gives "1" and 150
      // gives "0". Other ratios give an empty string.
      switch (assistRatio)
      {
        case ASSIST_MODE_BOOST_HIGH:
          return ASSIST_MODE_SETNO_3;
        case ASSIST_MODE_BOOST_MEDIUM:
          return ASSIST_MODE_SETNO_2;
        case ASSIST_MODE_BOOST_LOW:
          return ASSIST_MODE_SETNO_1;
      }

      return string.Empty;
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistRatio">アシスト比率</param>
    /// <param name="langName">言語名</param>
    /// <returns>文字列</returns>
    public static string GetStringAssistModeTrailValue(ushort assistRatio, string langName)
    {
      // Trail ratios 110, 90 and 70 map to High, Medium and Low text, looked up in the given
      // language.
      switch (assistRatio)
      {
        case ASSIST_MODE_TRAIL_HIGH:
          return TextTableManager.GetCommonTextUnitLog("AssistModeHigh", langName);
        case ASSIST_MODE_TRAIL_MEDIUM:
          return TextTableManager.GetCommonTextUnitLog("AssistModeMedium", langName);
        case ASSIST_MODE_TRAIL_LOW:
          return TextTableManager.GetCommonTextUnitLog("AssistModeLow", langName);
      }

      return string.Empty;
    }

    /// <summary>
    /// アシストモード設定NOを取得するメソッド
    /// </summary>
    /// <param name="assistRatio">アシスト比率</param>
    /// <returns>文字列</returns>
    public static string GetAssistModeTrailValue(ushort assistRatio)
    {
      // Trail ratios map to "2", "1" and "0" in the same way as boost.
      switch (assistRatio)
      {
        case ASSIST_MODE_TRAIL_HIGH:
          return ASSIST_MODE_SETNO_3;
        case ASSIST_MODE_TRAIL_MEDIUM:
          return ASSIST_MODE_SETNO_2;
        case ASSIST_MODE_TRAIL_LOW:
          return ASSIST_MODE_SETNO_1;
      }

      return string.Empty;
    }

    /// <summary>
    /// アシストモード文字列を取得するメソッド
    /// </summary>
    /// <param name="assistRatio">アシスト比率</param>
    /// <param name="langName">言語名</param>
    /// <returns>文字列</returns>
    public static string GetStringAssistModeEcoValue(ushort assistRatio, string langName)
    {
      // Only ratio 60 is recognised as eco. Ratio 30 gives an empty string here.
      switch (assistRatio)
      {
        case ASSIST_MODE_ECO_1:
          return TextTableManager.GetCommonTextUnitLog("AssistModeECO", langName);
      }

      return string.Empty;
    }

    /// <summary>
    /// アシストモード設定NOを取得するメソッド
    /// </summary>
    /// <param name="assistRatio">アシスト比率</param>
    /// <returns>文字列</returns>
    public static string GetAssistModeEcoValue(ushort assistRatio)
    {
      // Ratio 30 maps to "3" (No.4) and 60 to "0" (No.1). Any other ratio gives an empty string.
      switch (assistRatio)
      {
        case ASSIST_MODE_ECO_4:
          return ASSIST_MODE_SETNO_4;
        case ASSIST_MODE_ECO_1:
          return ASSIST_MODE_SETNO_1;
      }

      return string.Empty;
    }
    #endregion
    #region 設定値から送信値を計算するメソッド

    /// <summary>
    /// アシスト上限（値用）
    /// </summary>
    /// <param name="assistLimit">アシスト上限値</param>
    /// <returns>速度上限値・出力上限値</returns>
    public static EtubeTuple<ushort, ushort> GetAssistLimitValue(byte assistLimit)
    {
      // Expands a limit code into a (speed, power) pair. For example, code 1 gives (320, 500).
      // Code 2 and unknown codes both give (65535, 65535).
      switch (assistLimit)
      {
        case ASSIST_LIMIT_EU_25_500:
          return new EtubeTuple<ushort, ushort>(ASSIST_SPEED_LIMIT_25, ASSIST_POWER_LIMIT_500);
        case ASSIST_LIMIT_US_32_500:
          return new EtubeTuple<ushort, ushort>(ASSIST_SPEED_LIMIT_32, ASSIST_POWER_LIMIT_500);
        case ASSIST_LIMIT_EU_25_400:
          return new EtubeTuple<ushort, ushort>(ASSIST_SPEED_LIMIT_OUT, ASSIST_POWER_LIMIT_OUT);
      }
      return new EtubeTuple<ushort, ushort>(ASSIST_SPEED_LIMIT_OUT, ASSIST_POWER_LIMIT_OUT);
    }

    /// <summary>
    /// アシスト上限（値用）
    /// </summary>
    /// <param name="assistLimitValue">速度上限値</param>
    /// <param name="assistPowerLimitValue">出力上限値</param>
    /// <returns>アシスト上限値</returns>
    public static byte GetAssistLimit(int assistLimitValue, int assistPowerLimitValue)
    {
      // The reverse of GetAssistLimitValue, but only the two 500 W pairs are recognised: (250,500)
      // gives 0 and (320,500) gives 1. Anything else, such as (250,400), gives 255. Code 2
      // therefore does not survive a round trip: it expands to (65535,65535) and comes back as
      // 255.
      byte assitLimitValue = 0;

      if (assistLimitValue == ASSIST_SPEED_LIMIT_25
        && assistPowerLimitValue == ASSIST_POWER_LIMIT_500)
      {
        assitLimitValue = ASSIST_LIMIT_EU_25_500;
      }
      else if (assistLimitValue == ASSIST_SPEED_LIMIT_32
          && assistPowerLimitValue == ASSIST_POWER_LIMIT_500)
      {
        assitLimitValue = ASSIST_LIMIT_US_32_500;
      }
      else
      {
        assitLimitValue = ASSIST_LIMIT_OUT_VALUE;
      }
      return assitLimitValue;
    }

    /// <summary>
    /// Packs a rear form and shift method into one gear-position value. Exterior/interior with
    /// mechanical gives 0/1, with electric gives 2/3, and the belt form gives 5 (mechanical) or 7
    /// (electric). Values 4 and 6 are never produced.
    /// </summary>
    public static byte GetSettingValueSftInf(byte formType, byte powerType)
    {
      if(formType==FOMR_TYPE_EXTERIOR 
        && powerType == METHOD_TYPE_MECHANICAL)
      {
        return 0;
      }
      else if (formType == FOMR_TYPE_INTERIOR
        && powerType == METHOD_TYPE_MECHANICAL)
      {
        return 1;
      }
      else if (formType == FOMR_TYPE_EXTERIOR
        && powerType == METHOD_TYPE_ELECTRIC)
      {
        return 2;
      }
      else if (formType == FOMR_TYPE_INTERIOR
        && powerType == METHOD_TYPE_ELECTRIC)
      {
        return 3;
      }
      else if (formType == FOMR_TYPE_INTERIOR_BELT
        && powerType == METHOD_TYPE_MECHANICAL)
      {
        return 5;
      }
      else if (formType == FOMR_TYPE_INTERIOR_BELT
        && powerType == METHOD_TYPE_ELECTRIC)
      {
        return 7;
      }

      // Any combination not listed, such as an unknown form code, returns the unset marker 255.
      return DEFAULT_SFT_INF;
    }

    /// <summary>
    /// The inverse of GetSettingValueSftInf: each of 0, 1, 2, 3, 5 and 7 restores its form and
    /// method and returns true. For example, 7 gives belt and electric.
    /// </summary>
    public static bool GetFromValueSftInf(byte value, out byte formType, out byte powerType)
    {
      switch (value)
      {
        case 0:
          formType = FOMR_TYPE_EXTERIOR;
          powerType = METHOD_TYPE_MECHANICAL;
          return true;
        case 1:
          formType = FOMR_TYPE_INTERIOR;
          powerType = METHOD_TYPE_MECHANICAL;
          return true;
        case 2:
          formType = FOMR_TYPE_EXTERIOR;
          powerType = METHOD_TYPE_ELECTRIC;
          return true;
        case 3:
          formType = FOMR_TYPE_INTERIOR;
          powerType = METHOD_TYPE_ELECTRIC;
          return true;
        case 5:
          formType = FOMR_TYPE_INTERIOR_BELT;
          powerType = METHOD_TYPE_MECHANICAL;
          return true;
        case 7:
          formType = FOMR_TYPE_INTERIOR_BELT;
          powerType = METHOD_TYPE_ELECTRIC;
          return true;
      }
      // Unknown values, including 255, 4 and 6, still assign exterior and mechanical so the out
      // parameters are always set, but the method returns false.
      formType = FOMR_TYPE_EXTERIOR;
      powerType = METHOD_TYPE_MECHANICAL;
      return false;
    }

    #endregion

    #region ユニットグループ判定
    /// <summary>
    /// 文字列から正規表現を生成します
    /// </summary>
    /// <param name="specs">ユニットリスト</param>
    /// <returns>正規表現文字列</returns>
    public static string CreateModelNoRegex(params UnitSpec[] specs)
    {
      // Collects each spec's ModelNo in argument order, then hands the array to the string
      // overload.
      var summary = new List<string>();

      specs.ForEach(spec => summary.Add(spec.ModelNo));

      return CreateModelNoRegex(summary.ToArray());
    }

    /// <summary>
    /// 文字列から正規表現を生成します
    /// </summary>
    /// <param name="modelNos">モデルナンバーリスト</param>
    /// <returns>正規表現文字列</returns>
    private static string CreateModelNoRegex(params string[] modelNos)
    {
      // Joins the model numbers with "|" into an alternation pattern such as "A|B", which the
      // callers pass to IsMatch.
      return StringUtils.Join("|", modelNos);
    } 
    #endregion
  }
}
