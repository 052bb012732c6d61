/*
 * Answers display capability questions from a model-number string, an optional firmware version
 * and sometimes the selected bike type, and turns a stored backlight value into display text. Each
 * check is a static function with no state. Where a bike-type exclusion exists it is tested first,
 * then the model string picks a branch. Version-gated branches reject a null or invalid version
 * before comparing it against a minimum from CompatibilityConfig. A model matching no branch
 * always yields false.
 */
using System;
using Torvofen.EtubeCommons;
using System.Windows.Forms;

namespace Torvofen.EtubeDataLinks
{
  /// <summary>
  /// スピードメーター設定定義方法、または変換方法
  /// </summary>
  public static class SCSettingDefine
  {
    //ライトの明るさ 設定値の文字列を取得する
    public static string GetStringBackLightBrightness(short val)
    {
      // The common text is a format pattern whose placeholder receives the level number 1 to 5
      // chosen below; it is looked up before the switch even when the value matches no case.
      string _strBackLightBrightnessLevel = TextTableManager.GetCommonText("BackLightBrightnessLevel");

      // Only the five exact steps 20, 40, 60, 80 and 100 map to levels; for example 60 gives level
      // 3, which is formatted into the pattern.
      switch (val)
      {
        case 20: return string.Format(_strBackLightBrightnessLevel, 1);
        case 40: return string.Format(_strBackLightBrightnessLevel, 2);
        case 60: return string.Format(_strBackLightBrightnessLevel, 3);
        case 80: return string.Format(_strBackLightBrightnessLevel, 4);
        case 100: return string.Format(_strBackLightBrightnessLevel, 5);
      }

      // Any other value, such as 0, 50 or a negative number, falls through to an empty string
      // rather than being rounded to a nearby level.
      return string.Empty;
    }

     /// <summary>
    /// SC-E6010がケイデンスのパネルへ表示可能であるかを取得する
    /// </summary>
    /// <param name="version">SC-E6010のバージョン</param>
    /// <returns>可/不可</returns>
    public static bool IsSupportedVersionToCadePowCal(FirmwareVersion version)
    {
      // The null and IsInvalid checks run first so CompareTo is never called on a missing or
      // unusable version; both cases report unsupported.
      if (version == null || version.IsInvalid)
      {
        return false;
      }

      // CompareTo >= 0 accepts the required version itself as well as anything newer.
      return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SCE6010_CadPowCal) >= 0;
    }
    


    #region MAXギヤの公開について
    /// <summary>
    /// MAXギヤを設定できるモデルかを返す（SC-E6000、SC-E6010のみ）
    /// </summary>
    /// <param name="version"></param>
    /// <param name="modelNo">モデル番号</param>
    /// <returns>可／不可</returns>
    public static bool IsSupportedVersionToMaxGear(FirmwareVersion version, string modelNo)
    {
      // Plain string equality is exact and case-sensitive, so a differently cased or padded model
      // string falls through to false.
      if (modelNo == "SC-E6000")
      {
        return true;
      }

      if ((modelNo == "SC-E6010"))
      {
        return true;
      }

      return false;
    }




    /// <summary>
    /// リアギヤの歯数パターンを設定できるかを返す
    /// SC-E6010、SC-E8000で、それぞれ必要なバージョン以上の場合のみ可
    /// </summary>
    /// <param name="version"></param>
    /// <param name="modelNo"></param>
    /// <returns></returns>
    public static bool IsSupportedVersionToRearTeethPattern(FirmwareVersion version, string modelNo)
    {
      // The model must match before the version is inspected, and each model has its own minimum
      // constant, so a valid version alone never qualifies an unlisted model.
      if (modelNo == "SC-E6010")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SCE6010_3_3_0) >= 0;
      }

      if (modelNo == "SC-E8000")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SCE8000_3_3_0) >= 0;
      }
      return false;
    }


    /// <summary>
    /// アシストパターンを設定できるモデルかを調べて、可否を返す
    /// </summary>
    /// <param name="version">SC-E6000/SC-E6010のバージョン</param>
    /// <param name="modelNo">モデル番号</param>
    /// <param name="bikeType">選択車種</param>
    /// <returns>可/不可</returns>
    public static bool IsSupportedVersionTAssistPattern(FirmwareVersion version, string modelNo, BikeType bikeType)
    {
      // The bike-type exclusion comes before the model check, so an EMTB selection returns false
      // even for a model that would otherwise qualify.
      if (bikeType == BikeType.EMTB)
      {
        return false;
      }
      if (modelNo == "SC-E6000")
      {
        return true;
      }

      if ((modelNo == "SC-E6010"))
      {
        return true;
      }

            return false;
        }

    /// <summary>
    /// アシストモードを設定できるかを返す
    /// SC-E6010、SC-E8000で、それぞれ必要なバージョン以上の場合のみ可
    /// </summary>
    /// <param name="version"></param>
    /// <param name="modelNo"></param>
    /// <returns></returns>
    public static bool IsSupportedVersionToAssistMode(FirmwareVersion version, string modelNo)
    {

      // The models and constants match the rear-teeth-pattern gate exactly, so these two checks
      // always give the same answer for the same inputs.
      if (modelNo == "SC-E6010")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }
        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SCE6010_3_3_0) >= 0;
      }

      if (modelNo == "SC-E8000")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }
        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SCE8000_3_3_0) >= 0;
      }
      return false;
    }


    /// <summary>
    /// アシストの上限を設定できるかを返す
    /// SC-E6000、SC-E6010で、それぞれ必要なバージョン以上の場合のみ可
    /// </summary>
    /// <param name="version"></param>
    /// <param name="modelNo"></param>
    /// <returns></returns>
    public static bool IsSupportedVersionToAssistLimit(FirmwareVersion version, string modelNo)
    {
      
      // The first branch compares against a constant for its own model, while the second reuses
      // the constant shared with the rear-teeth, assist-mode and destination checks.
      if (modelNo == "SC-E6000")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }
        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SCE6000_3_3_0) >= 0;
      }

      if (modelNo == "SC-E6010")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }
        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SCE6010_3_3_0) >= 0;
      }
      return false;
    }
    #endregion

    #region ユーザーセッティング 仕向先
      /// <summary>
      /// 仕向先を設定できるかを返す
      /// SC-E6010、SC-E8000で、それぞれ必要なバージョン以上の場合のみ可
      /// </summary>
      public static bool IsSupportedVersionToDestination(FirmwareVersion version, string modelNo)
    {
      // The models and constants are the same as in the assist-mode check.
      if (modelNo == "SC-E6010")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }
        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SCE6010_3_3_0) >= 0;
      }

      if (modelNo == "SC-E8000")
      {
        if (version == null || version.IsInvalid)
        {
          return false;
        }

        return version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SCE8000_3_3_0) >= 0;
      }
      return false;
    }
    #endregion

    #region 変速制限の公開/非公開について
 

    /// <summary>
    ///　変速制限を設定できるかを返す
    /// </summary>
    /// <returns>可/不可</returns>
    public static bool IsSupportedVersionToShiftLimit(FirmwareVersion version, string modelNo, BikeType bikeType)
    {
      // CityTrekking is rejected first; for any other bike type the answer depends on the model
      // string alone.
      if (bikeType == BikeType.CityTrekking)
      {
        return false;
      }

      if (modelNo == "SC-E6010")
      {
        return true;
      }

      if (modelNo == "SC-E8000")
      {
        return true;
      }
      return false;
    }

    #endregion
  }
}
