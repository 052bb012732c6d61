/*
 * Builds UnitLogDefinitionItem records for drive-unit settings and counters. Each record says how
 * to read a current value from the unit in a given slot and how to turn a recorded value into
 * report text. Every factory returns a new item whose GetUnitLogData delegate calls
 * DUUnitDataLink, MUUnitDataLink, SmBmr1Unit or EtubeDataLinksMemoryData and returns null whenever
 * that call reports failure, so a failed read is never recorded as a number. The
 * GetToShowValueInReport delegate later receives the recorded number with a language name and
 * model number, and either formats it or passes it to a DUSettingDefine lookup. Many factories
 * come in pairs: the parameterless one forwards null to an overload that stores a FirmwareVersion
 * as LogEnableVersion. The class holds no state, so factories can be called in any order and any
 * number of times.
 */
using System;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// DUのユニット記録用のヘルパークラス
    /// </summary>
    public static class DUUnitLogHelper
    {
        /// <summary>
        /// 総ギア移動距離(m)記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemTotalDistance()
        {
            // Reads the distance counter straight from unit memory. The display delegate's
            // "{0:#,0}" format drops decimals and groups digits with the current culture's
            // separator, so 1234567 prints as 1,234,567 under an English culture and 0 prints as
            // "0".
            return new UnitLogDefinitionItem
            {
                Key = "TotalDistance",
                UnitKey = "TotalDistanceUnit",
                GetToShowValueInReport = (value, langName, modelNo) => string.Format("{0:#,0}", value),
                GetUnitLogData = slotNo =>
                {
                    // The slot number picks the unit, and the other arguments are fixed for this
                    // item. A null result means the memory read produced nothing.
                    var memoryData = EtubeDataLinksMemoryData.GetMemoryData(slotNo, 0x00, 0x00, 4);

                    // The conditional has type long?, so a present value is cast to long and a
                    // missing one stays null. Casting a null straight to long would throw, and
                    // this check avoids that.
                    return (memoryData != null) ? (long)memoryData : (long?)null;
                }
            };
        }

        /// <summary>
        /// 総ギア移動距離(m)記録用アイテムを生成する（UseHistoryの最新データから）
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemTotalDistanceFromUseHistory()
        {
            // Uses the same Key and UnitKey as CreateItemTotalDistance. If both items are placed
            // in one definition list, two entries share the key "TotalDistance" and can only be
            // told apart by how they read the value.
            return new UnitLogDefinitionItem
            {
                Key = "TotalDistance",
                UnitKey = "TotalDistanceUnit",
                GetToShowValueInReport = (value, langName, modelNo) => string.Format("{0:#,0}", value),
                GetUnitLogData = slotNo =>
                {
                    // Takes the distance from the use-history data rather than raw memory. The
                    // remaining arguments are fixed for this item and passed as they stand.
                    var useHistoryData = EtubeDataLinksMemoryData.GetUseHistoryData(slotNo, 0x0C, 4, true);

                    // Same null handling as the raw-memory item: only a non-null result is cast to
                    // long, and a missing one is recorded as null.
                    return (useHistoryData != null) ? (long)useHistoryData : (long?)null;
                }
            };
        }

        /// <summary>
        /// 適合タイヤ外周記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemTireCircumference()
        {
            // The circumference uses the same grouped-digit format as the distance items, so 2100
            // appears as 2,100 in an English culture.
            return new UnitLogDefinitionItem
            {
                Key = "TireCircumference",
                UnitKey = "TireCircumferenceUnit",
                GetToShowValueInReport = (value, langName, modelNo) => string.Format("{0:#,0}", value),
                GetUnitLogData = slotNo =>
                {
                    ushort circumference;

                    // GetTireCircumference reports success through its bool result. When it
                    // returns false, the out value is ignored and the item records null instead of
                    // a circumference of zero.
                    if (!DUUnitDataLink.GetTireCircumference(slotNo, out circumference))
                    {
                        return null;
                    }

                    // The ushort widens implicitly to the delegate's result, so every value from 0
                    // to 65535 passes through unchanged.
                    return circumference;
                }
            };
        }

        /// <summary>
        /// 適合リヤギア記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemRearForm()
        {
            // The report text comes from DUSettingDefine.GetStringRearForm in the requested
            // language. The display delegate's byte cast matches this item's reader, which only
            // ever returns a byte.
            return new UnitLogDefinitionItem
            {
                Key = "RearForm",
                UnitKey = null,
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringRearForm((byte)value, langName),
                GetUnitLogData = slotNo =>
                {
                    byte rearForm;
                    byte rearPowerType;
                    byte maxGear;

                    // GetGearShiftingType yields three values in one call. This item keeps only
                    // rearForm; the RearPowerType and MaxGear items each make their own call to
                    // get theirs.
                    if (!DUUnitDataLink.GetGearShiftingType(slotNo, out rearForm, out rearPowerType, out maxGear))
                    {
                        return null;
                    }

                    // The byte widens implicitly, so the recorded number equals the form code
                    // reported by the unit.
                    return rearForm;
                }
            };
        }

        /// <summary>
        /// 変速機能記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemRearPowerType()
        {
            // Records the rear power type byte, but its report text comes from decoding that
            // stored byte again before a label is picked.
            return new UnitLogDefinitionItem
            {
                Key = "RearPowerType",
                UnitKey = null,
                GetToShowValueInReport = (value, langName, modelNo) =>
                {
                    byte rearPowerType;
                    byte maxGear;
                    // GetFromValueSftInf splits the stored byte into a power type and a gear
                    // count. The label is then chosen by GetStringRearPowerType from maxGear; the
                    // decoded rearPowerType local is not used after this call.
                    DUSettingDefine.GetFromValueSftInf((byte)value, out rearPowerType, out maxGear);
                    return DUSettingDefine.GetStringRearPowerType(maxGear, langName);
                },
                GetUnitLogData = slotNo =>
                {
                    byte rearForm;
                    byte rearPowerType;
                    byte maxGear;

                    // Same call as the rear form item. On success only the rearPowerType output is
                    // returned, and the other two outputs are discarded.
                    if (!DUUnitDataLink.GetGearShiftingType(slotNo, out rearForm, out rearPowerType, out maxGear))
                    {
                        return null;
                    }

                    return rearPowerType;
                }
            };
        }

        /// <summary>
        /// 最大シフト段数記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemMaxGear()
        {
            // Lists the CityTrekking and Single bike types in LogEnableBikeType as strings from
            // ToString, so the list holds the enum member names. The report text is the plain
            // number, so 11 prints as "11".
            return new UnitLogDefinitionItem
            {
                Key = "MaxGear",
                UnitKey = "MaxGearUnit",
                LogEnableBikeType = new string[]
                {
                    BikeType.CityTrekking.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo) => value.ToString(),
                GetUnitLogData = slotNo =>
                {
                    byte rearForm;
                    byte rearPowerType;
                    byte maxGear;

                    // A third, separate GetGearShiftingType call in this class; only maxGear is
                    // kept. A false result records null rather than a gear count of zero.
                    if (!DUUnitDataLink.GetGearShiftingType(slotNo, out rearForm, out rearPowerType, out maxGear))
                    {
                        return null;
                    }

                    return maxGear;
                }
            };
        }

        /// <summary>
        /// 前歯枚数記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemFrontTeeth()
        {
            // The front tooth count is recorded as a byte and shown as the bare number without
            // grouping.
            return new UnitLogDefinitionItem
            {
                Key = "FrontTeeth",
                UnitKey = "FrontTeethUnit",
                GetToShowValueInReport = (value, langName, modelNo) => value.ToString(),
                GetUnitLogData = slotNo =>
                {
                    byte frontTeetch;

                    // A false result leaves frontTeetch unused, and the item records null rather
                    // than a count.
                    if (!DUUnitDataLink.GetFrontTeeth(slotNo, out frontTeetch))
                    {
                        return null;
                    }

                    return frontTeetch;
                }
            };
        }

        /// <summary>
        /// 後歯枚数記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemRearTeeth()
        {
            // Same shape as the front teeth item, reading the rear count through
            // DUUnitDataLink.GetRearTeeth.
            return new UnitLogDefinitionItem
            {
                Key = "RearTeeth",
                UnitKey = "RearTeethUnit",
                GetToShowValueInReport = (value, langName, modelNo) => value.ToString(),
                GetUnitLogData = slotNo =>
                {
                    byte rearTeetch;

                    // On failure the rear count is not recorded; null is returned in its place.
                    if (!DUUnitDataLink.GetRearTeeth(slotNo, out rearTeetch))
                    {
                        return null;
                    }

                    return rearTeetch;
                }
            };
        }

        /// <summary>
        /// リヤ歯数パターン記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemRearTeethPattern()
        {
            // Forwards null, so the item is built with no LogEnableVersion value.
            return CreateItemRearTeethPattern(null);
        }

        /// <summary>
        /// リヤ歯数パターン記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemRearTeethPattern
            (FirmwareVersion requiredFirmwareVersion)
        {
            // Unlike the surrounding items, this value is read through MUUnitDataLink, and no
            // UnitKey is set. The display delegate uses Convert.ToByte instead of a cast; for
            // numbers it throws OverflowException when a value is outside 0 to 255 rather than
            // truncating it.
            return new UnitLogDefinitionItem
            {
                Key = "ToothGroupSelection",
                LogEnableVersion = requiredFirmwareVersion,
                LogEnableBikeType = new string[]
                {
                    BikeType.EMTB.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo)
                    => DUSettingDefine.GetStringRearToothSetPattern(Convert.ToByte(value)),
                GetUnitLogData = slotNo =>
                {
                    int csTeetchPattern;

                    // GetCsTeethPtn returns the pattern as an int. A false result records null.
                    if (!MUUnitDataLink.GetCsTeethPtn(slotNo, out csTeetchPattern))
                    {
                        return null;
                    }

                    // In the default unchecked context, narrowing to byte keeps only the low eight
                    // bits: 2 stays 2, and 258 would also become 2. The recorded value therefore
                    // always fits the Convert.ToByte call in the display delegate.
                    return (byte)csTeetchPattern;
                }
            };
        }

        /// <summary>
        /// ライトパターン記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemLamp()
        {
            // The lamp setting is recorded as a byte, and GetStringLampConnection turns it into
            // text for the report language.
            return new UnitLogDefinitionItem
            {
                Key = "Lamp",
                UnitKey = null,
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringLampConnection((byte)value, langName),
                GetUnitLogData = slotNo =>
                {
                    byte lamp;

                    // On a false result the item records null and no lamp value.
                    if (!DUUnitDataLink.GetLamp(slotNo, out lamp))
                    {
                        return null;
                    }

                    return lamp;
                }
            };
        }

        /// <summary>
        /// ウォークアシスト機能記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemWalkAssistPower()
        {
            // Forwards null, so this walk assist item has no version requirement stored.
            return CreateItemWalkAssistPower(null);
        }

        /// <summary>
        /// ウォークアシスト機能記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemWalkAssistPower
            (FirmwareVersion requiredFirmwareVersion)
        {
            // The caller's version is stored as LogEnableVersion. The recorded byte is shown
            // through GetStringWalkAssist.
            return new UnitLogDefinitionItem
            {
                Key = "WalkAssist",
                UnitKey = null,
                LogEnableVersion = requiredFirmwareVersion,
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringWalkAssist((byte)value, langName),
                GetUnitLogData = slotNo =>
                {
                    byte walkAssistPower;

                    // When GetWalkAssistPower fails, null is recorded rather than a power level of
                    // zero.
                    if (!DUUnitDataLink.GetWalkAssistPower(slotNo, out walkAssistPower))
                    {
                        return null;
                    }

                    return walkAssistPower;
                }
            };
        }

        /// <summary>
        /// スタートモード記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemStartMode()
        {
            // Unlike the paired factories, the version requirement is fixed here from
            // CompatibilityConfig.RequiredFirmwareVersion_DuE6000_StartMode, and callers cannot
            // override it.
            return new UnitLogDefinitionItem
            {
                Key = "StartMode",
                UnitKey = "",
                LogEnableVersion = CompatibilityConfig.RequiredFirmwareVersion_DuE6000_StartMode,
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringStartMode((byte)value, langName),
                GetUnitLogData = slotNo =>
                {
                    byte startMode;

                    // A false result from GetStartMode gives null, so no mode value is logged.
                    if (!DUUnitDataLink.GetStartMode(slotNo, out startMode))
                    {
                        return null;
                    }

                    return startMode;
                }
            };
        }

        /// <summary>
        /// 取付角記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemMountingAngle()
        {
            // The mounting angle has a unit key, and its report text is the plain signed number.
            return new UnitLogDefinitionItem
            {
                Key = "MountingAngle",
                UnitKey = "MountingAngleUnit",
                GetToShowValueInReport = (value, langName, modelNo) => value.ToString(),
                GetUnitLogData = slotNo =>
                {
                    short AngleSpeed;

                    // GetMountingAngle fills a signed short. A false result records null, which
                    // keeps a failed read apart from a real angle of zero.
                    if (!DUUnitDataLink.GetMountingAngle(slotNo, out AngleSpeed))
                    {
                        return null;
                    }

                    // The signed angle is returned as is; for example, -5 stays -5, and that is
                    // the value ToString prints in the report.
                    return AngleSpeed;
                }
            };
        }

        /// <summary>
        /// 仕向け(工場)記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemDestinationFactory()
        {
            // Forwards null, leaving LogEnableVersion unset for the factory destination item.
            return CreateItemDestinationFactory(null);
        }

        /// <summary>
        /// 仕向け(工場)記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemDestinationFactory
            (FirmwareVersion requiredFirmwareVersion)
        {
            // The display delegate returns null, so this value is recorded but gets no report text
            // from this item.
            return new UnitLogDefinitionItem
            {
                Key = "DestinationFactory",
                LogEnableVersion = requiredFirmwareVersion,
                GetToShowValueInReport = (value, langName, modelNo) => null,
                GetUnitLogData = slotNo =>
                {
                    byte destination;

                    // The second argument is 0 here and 1 in the OEM item; otherwise the two
                    // readers are the same.
                    if (!DUUnitDataLink.GetDestination(slotNo, 0, out destination))
                    {
                        return null;
                    }

                    return destination;
                }
            };
        }

        /// <summary>
        /// 仕向け(OEM)記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemDestinationOem()
        {
            return CreateItemDestinationOem(null);
        }

        /// <summary>
        /// 仕向け(OEM)記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemDestinationOem
            (FirmwareVersion requiredFirmwareVersion)
        {
            // Unlike the factory destination item, this value is turned into text by
            // GetStringDestination in the report language.
            return new UnitLogDefinitionItem
            {
                Key = "Destination",
                LogEnableVersion = requiredFirmwareVersion,
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringDestination((byte)value, langName),
                GetUnitLogData = slotNo =>
                {
                    byte destination;

                    // Passes 1 to GetDestination; on failure the item records null.
                    if (!DUUnitDataLink.GetDestination(slotNo, 1, out destination))
                    {
                        return null;
                    }

                    return destination;
                }
            };
        }

        /// <summary>
        /// 点灯時間記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemLightingTime()
        {
            // Forwards null, so the lighting time item is built with no version requirement.
            return CreateItemLightingTime(null);
        }

        /// <summary>
        /// 点灯時間記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemLightingTime
            (FirmwareVersion requiredFirmwareVersion)
        {
            // The lighting time is a ushort shown as the plain number, without the digit grouping
            // used for distance and circumference.
            return new UnitLogDefinitionItem
            {
                Key = "LightingTime",
                UnitKey = "LightingTimeUnit",
                LogEnableVersion = requiredFirmwareVersion,
                GetToShowValueInReport = (value, langName, modelNo) => value.ToString(),
                GetUnitLogData = slotNo =>
                {
                    ushort lightingTime;

                    // A false result records null rather than a time of zero.
                    if (!DUUnitDataLink.GetLightingTime(slotNo, out lightingTime))
                    {
                        return null;
                    }

                    return lightingTime;
                }
            };
        }

        /// <summary>
        /// モード設定記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistPattern()
        {
            // Forwards null to the overload that takes a version.
            return CreateItemAssistPattern(null);
        }

        /// <summary>
        /// モード設定記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistPattern(FirmwareVersion requiredFirmwareVersion)
        {
            // The display delegate also passes modelNo to GetStringAssistPattern, so the text
            // lookup receives the model along with the value and language. Only this item and the
            // riding characteristic item pass the model on.
            return new UnitLogDefinitionItem
            {
                Key = "AssistPattern",
                UnitKey = "AssistPatternUnit",
                LogEnableVersion = requiredFirmwareVersion,
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringAssistPattern((byte)value, langName, modelNo),
                GetUnitLogData = slotNo =>
                {
                    byte assistPattern;

                    // On failure the assist pattern is not recorded; null is returned.
                    if (!DUUnitDataLink.GetAssistPattern(slotNo, out assistPattern))
                    {
                        return null;
                    }

                    return assistPattern;
                }
            };
        }

        /// <summary>
        /// ライド特性記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemRidingCharacteristic()
        {
            // Reads the same GetAssistPattern value and uses the same text lookup as the
            // AssistPattern item. It records it under the RidingCharacteristic key, with no
            // UnitKey and a version fixed from
            // CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistPattern.
            return new UnitLogDefinitionItem
            {
                Key = "RidingCharacteristic",
                LogEnableVersion = CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistPattern,
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringAssistPattern((byte)value, langName, modelNo),
                GetUnitLogData = slotNo =>
                {
                    byte assistPattern;

                    // Same failure rule as the assist pattern item: null on a false result.
                    if (!DUUnitDataLink.GetAssistPattern(slotNo, out assistPattern))
                    {
                        return null;
                    }

                    return assistPattern;
                }
            };
        }

        /// <summary>
        /// アシストモードのブーストのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeBoostRatio()
        {
            // Forwards null to the versioned overload.
            return CreateItemAssistModeBoostRatio(null);
        }

        /// <summary>
        /// アシストモードのブーストのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeBoostRatio(FirmwareVersion requiredFirmwareVersion)
        {
            // The mode ID 3 appears both in the display call and in the reader. The two must stay
            // equal, or the ratio would be described as a different mode from the one it was read
            // for.
            return new UnitLogDefinitionItem
            {
                Key = "AssistModeBoostRatio",
                LogEnableVersion = requiredFirmwareVersion,
                LogEnableBikeType = new string[]
                {
                    BikeType.EMTB.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringAssistMode((byte)3, (ushort)value, langName),
                GetUnitLogData = slotNo =>
                {
                    // The boost items use mode ID 3, the trail items 2 and the eco items 1; each
                    // ID is repeated in both delegates of its item.
                    byte assistModeID = 3;
                    ushort ratio;
                    ushort torque;

                    // This overload fills ratio and torque together. The item keeps only the
                    // ratio, and the torque item makes its own call for the other value.
                    if (!DUUnitDataLink.GetAssistModeOutput(slotNo, assistModeID, out ratio, out torque))
                    {
                        return null;
                    }

                    return ratio;
                }
            };
        }

        /// <summary>
        /// アシストモードのブーストのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeBoostTorque()
        {
            // Forwards null to the versioned overload.
            return CreateItemAssistModeBoostTorque(null);
        }

        /// <summary>
        /// アシストモードのブーストのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeBoostTorque(FirmwareVersion requiredFirmwareVersion)
        {
            // Uses the same mode ID and bike type list as the boost ratio item, so the boost
            // entries describe one mode. Only the number is recorded.
            return new UnitLogDefinitionItem
            {
                Key = "AssistModeBoostTorque",
                LogEnableVersion = requiredFirmwareVersion,
                LogEnableBikeType = new string[]
                {
                    BikeType.EMTB.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo) => null,    // ライド感の戻り値で使用する。アプリケーションには表示しない
                GetUnitLogData = slotNo =>
                {
                    byte assistModeID = 3;
                    ushort ratio;
                    ushort torque;

                    // Same call as the ratio item; here torque is kept and ratio is discarded.
                    if (!DUUnitDataLink.GetAssistModeOutput(slotNo, assistModeID, out ratio, out torque))
                    {
                        return null;
                    }

                    return torque;
                }
            };
        }

        /// <summary>
        /// アシストモードのブーストのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeBoostPowerLimit()
        {
            // Forwards null to the versioned overload.
            return CreateItemAssistModeBoostPowerLimit(null);
        }

        /// <summary>
        /// アシストモードのブーストのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeBoostPowerLimit(FirmwareVersion requiredFirmwareVersion)
        {
            // The boost power limit is recorded without report text, like the boost torque item.
            return new UnitLogDefinitionItem
            {
                Key = "AssistModeBoostPowerLimit",
                LogEnableVersion = requiredFirmwareVersion,
                LogEnableBikeType = new string[]
                {
                    BikeType.EMTB.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo) => null,    // ライド感の戻り値で使用する。アプリケーションには表示しない
                GetUnitLogData = slotNo =>
                {
                    byte assistModeID = 3;
                    ushort ratio;
                    ushort torque;
                    ushort powerLimit;

                    // The five-out overload of GetAssistModeOutput also yields the power limit.
                    // Ratio and torque are read again here but discarded.
                    if (!DUUnitDataLink.GetAssistModeOutput(slotNo, assistModeID, out ratio, out torque, out powerLimit))
                    {
                        return null;
                    }

                    return powerLimit;
                }
            };
        }

        /// <summary>
        /// アシストモードのトレイルのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeTrailRatio()
        {
            // Forwards null to the versioned overload.
            return CreateItemAssistModeTrailRatio(null);
        }

        /// <summary>
        /// アシストモードのトレイルのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeTrailRatio(FirmwareVersion requiredFirmwareVersion)
        {
            // The display call passes mode ID 2, matching the ID the reader below asks for.
            return new UnitLogDefinitionItem
            {
                Key = "AssistModeTrailRatio",
                LogEnableVersion = requiredFirmwareVersion,
                LogEnableBikeType = new string[]
                {
                    BikeType.EMTB.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringAssistMode((byte)2, (ushort)value, langName),
                GetUnitLogData = slotNo =>
                {
                    byte assistModeID = 2;
                    ushort ratio;
                    ushort torque;

                    // The ratio is kept and torque is discarded. A failed call records null.
                    if (!DUUnitDataLink.GetAssistModeOutput(slotNo, assistModeID, out ratio, out torque))
                    {
                        return null;
                    }

                    return ratio;
                }
            };
        }

        /// <summary>
        /// アシストモードのトレイルのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeTrailTorque()
        {
            // Forwards null to the versioned overload.
            return CreateItemAssistModeTrailTorque(null);
        }

        /// <summary>
        /// アシストモードのトレイルのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeTrailTorque(FirmwareVersion requiredFirmwareVersion)
        {
            // The trail torque is recorded with mode ID 2 and produces no report text.
            return new UnitLogDefinitionItem
            {
                Key = "AssistModeTrailTorque",
                LogEnableVersion = requiredFirmwareVersion,
                LogEnableBikeType = new string[]
                {
                    BikeType.EMTB.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo) => null,    // ライド感の戻り値で使用する。アプリケーションには表示しない
                GetUnitLogData = slotNo =>
                {
                    byte assistModeID = 2;
                    ushort ratio;
                    ushort torque;

                    // Only torque is kept from this call.
                    if (!DUUnitDataLink.GetAssistModeOutput(slotNo, assistModeID, out ratio, out torque))
                    {
                        return null;
                    }

                    return torque;
                }
            };
        }

        /// <summary>
        /// アシストモードのトレイルのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeTrailPowerLimit()
        {
            // Forwards null to the versioned overload.
            return CreateItemAssistModeTrailPowerLimit(null);
        }

        /// <summary>
        /// アシストモードのトレイルのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeTrailPowerLimit(FirmwareVersion requiredFirmwareVersion)
        {
            // The trail power limit is recorded without report text, for mode ID 2.
            return new UnitLogDefinitionItem
            {
                Key = "AssistModeTrailPowerLimit",
                LogEnableVersion = requiredFirmwareVersion,
                LogEnableBikeType = new string[]
                {
                    BikeType.EMTB.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo) => null,    // ライド感の戻り値で使用する。アプリケーションには表示しない
                GetUnitLogData = slotNo =>
                {
                    byte assistModeID = 2;
                    ushort ratio;
                    ushort torque;
                    ushort powerLimit;

                    // Uses the five-out overload to obtain the power limit; the other two outputs
                    // are ignored.
                    if (!DUUnitDataLink.GetAssistModeOutput(slotNo, assistModeID, out ratio, out torque, out powerLimit))
                    {
                        return null;
                    }

                    return powerLimit;
                }
            };
        }

        /// <summary>
        /// アシストモードのエコのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeEcoRatio()
        {
            // Forwards null to the versioned overload.
            return CreateItemAssistModeEcoRatio(null);
        }

        /// <summary>
        /// アシストモードのエコのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeEcoRatio(FirmwareVersion requiredFirmwareVersion)
        {
            // The display call passes mode ID 1, which must match the ID the reader requests.
            return new UnitLogDefinitionItem
            {
                Key = "AssistModeEcoRatio",
                LogEnableVersion = requiredFirmwareVersion,
                LogEnableBikeType = new string[]
                {
                    BikeType.EMTB.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringAssistMode((byte)1, (ushort)value, langName),
                GetUnitLogData = slotNo =>
                {
                    byte assistModeID = 1;
                    ushort ratio;
                    ushort torque;

                    // The eco ratio is kept; a false result records null.
                    if (!DUUnitDataLink.GetAssistModeOutput(slotNo, assistModeID, out ratio, out torque))
                    {
                        return null;
                    }

                    return ratio;
                }
            };
        }

        /// <summary>
        /// アシストモードのエコのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeEcoTorque()
        {
            // Forwards null to the versioned overload.
            return CreateItemAssistModeEcoTorque(null);
        }

        /// <summary>
        /// アシストモードのエコのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeEcoTorque(FirmwareVersion requiredFirmwareVersion)
        {
            // The eco torque is recorded with mode ID 1 and no report text.
            return new UnitLogDefinitionItem
            {
                Key = "AssistModeEcoTorque",
                LogEnableVersion = requiredFirmwareVersion,
                LogEnableBikeType = new string[]
                {
                    BikeType.EMTB.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo) => null,    // ライド感の戻り値で使用する。アプリケーションには表示しない
                GetUnitLogData = slotNo =>
                {
                    byte assistModeID = 1;
                    ushort ratio;
                    ushort torque;

                    // Only torque is kept from this call.
                    if (!DUUnitDataLink.GetAssistModeOutput(slotNo, assistModeID, out ratio, out torque))
                    {
                        return null;
                    }

                    return torque;
                }
            };
        }

        /// <summary>
        /// アシストモードのエコのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeEcoPowerLimit()
        {
            // Forwards null to the versioned overload.
            return CreateItemAssistModeEcoPowerLimit(null);
        }

        /// <summary>
        /// アシストモードのエコのライド感記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAssistModeEcoPowerLimit(FirmwareVersion requiredFirmwareVersion)
        {
            // The eco power limit is recorded for mode ID 1 without report text.
            return new UnitLogDefinitionItem
            {
                Key = "AssistModeEcoPowerLimit",
                LogEnableVersion = requiredFirmwareVersion,
                LogEnableBikeType = new string[]
                {
                    BikeType.EMTB.ToString(),
                    BikeType.Single.ToString(),
                },
                GetToShowValueInReport = (value, langName, modelNo) => null,    // ライド感の戻り値で使用する。アプリケーションには表示しない
                GetUnitLogData = slotNo =>
                {
                    byte assistModeID = 1;
                    ushort ratio;
                    ushort torque;
                    ushort powerLimit;

                    // Uses the five-out overload; only powerLimit is returned.
                    if (!DUUnitDataLink.GetAssistModeOutput(slotNo, assistModeID, out ratio, out torque, out powerLimit))
                    {
                        return null;
                    }

                    return powerLimit;
                }
            };
        }

        /// <summary>
        /// ライド感記録用アイテムを生成する（E6000専用）
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAutoGearChangeMode()
        {
            // The reader folds two outputs into one number, using int.MaxValue as a marker for
            // automatic mode. The display delegate checks for that marker before any byte cast, so
            // the marker never reaches GetStringAutoGearChangeMode.
            return new UnitLogDefinitionItem
            {
                Key = "AutoGearChangeModeLog",
                UnitKey = "AutoGearChangeUnit",
                LogEnableVersion = CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern,
                GetToShowValueInReport = (value, langName, modelNo) => (value == int.MaxValue) ? "-" : DUSettingDefine.GetStringAutoGearChangeMode((byte)value, langName),
                GetUnitLogData = slotNo =>
                {
                    byte autoGearChangeMode;
                    // The false start value is overwritten by the out argument before it is read.
                    var autoGearChangeModeAuto = false;

                    if (!DUUnitDataLink.GetAutoGearChangeMode(slotNo, out autoGearChangeMode, out autoGearChangeModeAuto))
                    {
                        return null;
                    }

                    // When the auto flag is set, the mode byte is ignored and int.MaxValue is
                    // recorded, which displays as "-". Otherwise the byte is recorded; for
                    // example, mode 2 goes to GetStringAutoGearChangeMode(2, langName).
                    // int.MaxValue lies outside the byte range, so it cannot match a real mode.
                    return autoGearChangeModeAuto ? int.MaxValue : autoGearChangeMode;
                }
            };
        }

        /// <summary>
        /// ライド感記録用アイテムを生成する（E6000専用）
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemAutoGearChangeAdjust()
        {
            // The display shows "-" for the marker and adds an explicit plus sign to positive
            // values: 3 becomes "+3", -2 stays "-2" and 0 stays "0".
            return new UnitLogDefinitionItem
            {
                Key = "AutoGearChangeAdjustLog",
                LogEnableVersion = CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern,
                GetToShowValueInReport = (value, langName, modelNo) => (value == int.MaxValue) ? "-" : (value > 0) ? "+" + value : value.ToString(),
                GetUnitLogData = slotNo =>
                {
                    short autoGearChangeEcoAdjust;
                    short autoGearChangeAutoAdjust;
                    short autoGearChangeSportAdjust;
                    var autoGearChangeModeAuto = false;

                    // GetAutoGearChangeAdjust fills adjustments for three modes plus the auto
                    // flag. This item records only the eco adjustment.
                    if (!DUUnitDataLink.GetAutoGearChangeAdjust(slotNo, out autoGearChangeEcoAdjust, out autoGearChangeAutoAdjust, out autoGearChangeSportAdjust, out autoGearChangeModeAuto))
                    {
                        return null;
                    }

                    // Uses the same int.MaxValue marker as the mode item. A short ranges from
                    // -32768 to 32767, so no real adjustment can equal the marker.
                    return autoGearChangeModeAuto ? int.MaxValue : autoGearChangeEcoAdjust;
                }
            };
        }

        /// <summary>
        /// シフト回数制限記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemShiftNumberLimit()
        {
            // Forwards null to the versioned overload.
            return CreateItemShiftNumberLimit(null);
        }

        /// <summary>
        /// シフト回数制限記録用アイテムを生成する
        /// </summary>
        /// <returns>アイテム</returns>
        public static UnitLogDefinitionItem CreateItemShiftNumberLimit(FirmwareVersion requiredFirmwareVersion)
        {
            // The value comes from SmBmr1Unit rather than DUUnitDataLink, and
            // GetStringLumpShiftLimit turns it into text.
            return new UnitLogDefinitionItem
            {
                Key = "ShiftNumberLimit",
                LogEnableVersion = requiredFirmwareVersion,
                GetToShowValueInReport = (value, langName, modelNo) => DUSettingDefine.GetStringLumpShiftLimit((byte)value, langName),
                GetUnitLogData = slotNo =>
                {
                    byte[] shiftingData;

                    // On success the call returns a byte array, and the item relies on that array
                    // holding at least one byte.
                    if (!SmBmr1Unit.GetLumpShiftLimit(slotNo, out shiftingData))
                    {
                        return null;
                    }

                    // Only the first byte is recorded; any later bytes in the array are ignored.
                    return shiftingData[0];
                }
            };
        }
    }
}
