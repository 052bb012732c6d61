/*
 * Represents one switch unit on a slot and talks to it through unit commands sent via
 * EtubeDataLinksUnitCommand. A static constructor builds one UnitSpec that every instance and the
 * Spec property share, including firmware generations and nine unit-log readers. Instances read
 * their switch counts with LoadOperationCount and their per-position settings with LoadSetting.
 * Both LoadSetting and SetSetting pick one of two command sets depending on whether the firmware
 * reaches the CTD version threshold in CompatibilityConfig. The log readers depend on call order:
 * only the first one loads settings from the unit, and the other eight read the flag it leaves
 * behind.
 */
using Torvofen.EtubeCommons;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// SW_Rl70ユニットを表現するクラスです。
    /// </summary>
    public class SwRl70Unit : Unit
    {
        /// <summary>
        /// SW_Rl70ユニットのスペックです。
        /// </summary>
        static UnitSpec swRl70Spec;
        /// <summary>
        /// Runs once, before the type is first used, so Spec and every instance's spec refer to the
        /// same object built here.
        /// </summary>
        static SwRl70Unit()
        {
            // Identity of the unit type (category, series and unit numbers, model text) with at
            // most one connection allowed; ToDefaultCtdCondition compares against this same
            // ModelNo text.
            swRl70Spec = new UnitSpec
            {
                Category = UnitCategory.SUSSW,
                SeriesNo = 0x03,
                UnitNo = 0x05,
                ModelNo = "820-00-878 (2/3-position Switch)",
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };

            // Assigned as a separate statement because the initializer reads swRl70Spec.SeriesNo
            // and UnitNo, and swRl70Spec is only non-null once the object initializer above has
            // finished and been assigned.
            swRl70Spec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "SWRL70",
                    DownloadFileName = new string[] { "SWRL70" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo
                        {
                            // Two generations are listed: generation 0 uses a default
                            // BootloaderVersion, and generation 2 uses explicit bootloader values;
                            // both reuse the spec's series and unit numbers for firmware lookup.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = swRl70Spec.SeriesNo,
                            FirmwareUnitNo = swRl70Spec.UnitNo
                        },
                        new UnitGenerationInfo
                        {
                            GenerationNo = 2,
                            SubstrateNo = 2,
                            BootloaderVersion = new BootloaderVersion(0x03, 0x02, 0x00, 0),
                            FirmwareSeriesNo = swRl70Spec.SeriesNo,
                            FirmwareUnitNo = swRl70Spec.UnitNo
                        }
                    }
                }
            };

            // Nine readers, three per position index 0 to 2, returning the front, rear and CTD
            // condition bytes. Each one finds the unit for the slot in UnitManager first and then
            // in PresetConnectingUnitList.
            swRl70Spec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem() { Key = "sus_pos1_front", UnitKey = null,  GetUnitLogData = (slotNo) => {
                    // The as-cast yields null when the slot holds a unit of another type, which
                    // triggers the preset-list fallback below.
                    SwRl70Unit unit = UnitManager.Get(slotNo) as SwRl70Unit;
                    if (unit == null) {
                        unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwRl70Unit;
                    }
                    // Only this first reader queries the unit; it stores whether loading succeeded
                    // so the eight readers after it can reuse the loaded Setting without sending
                    // more commands.
                    unit.IsCompleteLoadSettingForUnitLog = unit.LoadSetting();
                    // A failed load makes this reader return null instead of a condition byte.
                    if (!unit.IsCompleteLoadSettingForUnitLog) {
                        return null;
                    }
                    // Position index 0 is the first switch position; the readers for indices 1 and
                    // 2 below follow the same pattern.
                    return unit.Setting.Positions[0].FrontCondition;
                } },
                new UnitLogDefinitionItem() { Key = "sus_pos1_rear", UnitKey = null,  GetUnitLogData = (slotNo) => {
                    SwRl70Unit unit = UnitManager.Get(slotNo) as SwRl70Unit;
                    if (unit == null) {
                        unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwRl70Unit;
                    }
                    // Relies on the flag set by the sus_pos1_front reader. If that reader has not
                    // run for this unit, the flag keeps its initial false and the reader returns
                    // null.
                    if (!unit.IsCompleteLoadSettingForUnitLog) {
                        return null;
                    }
                    return unit.Setting.Positions[0].RearCondition;
                } },
                new UnitLogDefinitionItem() { Key = "sus_pos1_ctd", UnitKey = null,  GetUnitLogData = (slotNo) => {
                    SwRl70Unit unit = UnitManager.Get(slotNo) as SwRl70Unit;
                    if (unit == null) {
                        unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwRl70Unit;
                    }
                    if (!unit.IsCompleteLoadSettingForUnitLog) {
                        return null;
                    }
                    // The CTD byte comes from reply byte 0 of the six-byte mode read; on firmware
                    // without CTD, LoadSetting does not fill it.
                    return unit.Setting.Positions[0].CtdCondition;
                } },
                new UnitLogDefinitionItem() { Key = "sus_pos2_front", UnitKey = null,  GetUnitLogData = (slotNo) => {
                    SwRl70Unit unit = UnitManager.Get(slotNo) as SwRl70Unit;
                    if (unit == null) {
                        unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwRl70Unit;
                    }
                    if (!unit.IsCompleteLoadSettingForUnitLog) {
                        return null;
                    }
                    // Same flag check as above, now for position index 1.
                    return unit.Setting.Positions[1].FrontCondition;
                } },
                new UnitLogDefinitionItem() { Key = "sus_pos2_rear", UnitKey = null,  GetUnitLogData = (slotNo) => {
                    SwRl70Unit unit = UnitManager.Get(slotNo) as SwRl70Unit;
                    if (unit == null) {
                        unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwRl70Unit;
                    }
                    if (!unit.IsCompleteLoadSettingForUnitLog) {
                        return null;
                    }
                    return unit.Setting.Positions[1].RearCondition;
                } },
                new UnitLogDefinitionItem() { Key = "sus_pos2_ctd", UnitKey = null,  GetUnitLogData = (slotNo) => {
                    SwRl70Unit unit = UnitManager.Get(slotNo) as SwRl70Unit;
                    if (unit == null) {
                        unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwRl70Unit;
                    }
                    if (!unit.IsCompleteLoadSettingForUnitLog) {
                        return null;
                    }
                    return unit.Setting.Positions[1].CtdCondition;
                } },
                new UnitLogDefinitionItem() { Key = "sus_pos3_front", UnitKey = null,  GetUnitLogData = (slotNo) => {
                    SwRl70Unit unit = UnitManager.Get(slotNo) as SwRl70Unit;
                    if (unit == null) {
                        unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwRl70Unit;
                    }
                    if (!unit.IsCompleteLoadSettingForUnitLog) {
                        return null;
                    }
                    // Position index 2 is the last one; LoadSetting and SetSetting also touch only
                    // indices 0 to 2.
                    return unit.Setting.Positions[2].FrontCondition;
                } },
                new UnitLogDefinitionItem() { Key = "sus_pos3_rear", UnitKey = null,  GetUnitLogData = (slotNo) => {
                    SwRl70Unit unit = UnitManager.Get(slotNo) as SwRl70Unit;
                    if (unit == null) {
                        unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwRl70Unit;
                    }
                    if (!unit.IsCompleteLoadSettingForUnitLog) {
                        return null;
                    }
                    return unit.Setting.Positions[2].RearCondition;
                } },
                new UnitLogDefinitionItem() { Key = "sus_pos3_ctd", UnitKey = null,  GetUnitLogData = (slotNo) => {
                    SwRl70Unit unit = UnitManager.Get(slotNo) as SwRl70Unit;
                    if (unit == null) {
                        unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwRl70Unit;
                    }
                    if (!unit.IsCompleteLoadSettingForUnitLog) {
                        return null;
                    }
                    return unit.Setting.Positions[2].CtdCondition;
                } }
            };
        }

        /// <summary>
        /// 操作ログ情報を取得するために読込処理が完了しているかの値を取得します。
        /// </summary>
        public bool IsCompleteLoadSettingForUnitLog = false;

        /// <summary>
        /// SwRl70Unitの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="slotNo">ユニットを接続しているコネクターのスロット番号。</param>
        public SwRl70Unit(byte slotNo) : base(slotNo)
        {
            // Points the base-class spec at the shared static spec instead of a per-instance copy.
            spec = swRl70Spec;

            // Starts with empty settings. LoadSetting writes into this object's Positions in
            // place, and the code throughout indexes Positions 0 to 2.
            this.Setting = new SwitchSettingData();
        }

        /// <summary>
        /// SW_Rl70ユニットのスペックを取得します。
        /// </summary>
        public static UnitSpec Spec
        {
            get { return swRl70Spec; }
        }

        /// <summary>
        /// ユニットに対する設定情報を取得します。
        /// </summary>
        public SwitchSettingData Setting
        {
            get;
            // Callers outside the class cannot replace Setting; SetSetting swaps individual
            // Positions entries for clones instead.
            protected set;
        }

        /// <summary>
        /// ポジション１切り換え回数を取得します。
        /// </summary>
        public int Position1OperationCount
        {
            // Set only by LoadOperationCount; -1 marks a count that was not read because an
            // earlier read failed.
            get;
            private set;
        }

        /// <summary>
        /// ポジション２切り換え回数を取得します。
        /// </summary>
        public int Position2OperationCount
        {
            get;
            private set;
        }

        /// <summary>
        /// ポジション３切り換え回数を取得します。
        /// </summary>
        public int Position3OperationCount
        {
            get;
            private set;
        }

        /// <summary>
        /// ポジション１切り換え回数を取得するためのMemoryData番号を取得します。
        /// </summary>
        public virtual byte Position1LogNumber
        {
            get
            {
                // The memory-data numbers are virtual so a derived unit can read counts from other
                // slots in memory; GetOperationCount maps positions 1 to 3 onto these three
                // properties.
                return 1;
            }
        }

        /// <summary>
        /// ポジション２切り換え回数を取得するためのMemoryData番号を取得します。
        /// </summary>
        public virtual byte Position2LogNumber
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// ポジション３切り換え回数を取得するためのMemoryData番号を取得します。
        /// </summary>
        public virtual byte Position3LogNumber
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// リセットログカウントを取得するためのMemoryData番号を取得します。
        /// </summary>
        public virtual byte ResetCountLogNumber
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// SUS SW故障回数を取得するためのMemoryData番号を取得します。
        /// </summary>
        public virtual byte SusSwFailureCountLogNumber
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// CTDをサポートしているファームウェアか否かを取得します。
        /// </summary>
        public bool IsSupportedVersionToCTD
        {
            get
            {
                // True only when a version is known and its integer form is not below the required
                // CTD version. If both convert to the same integer, the unit counts as supported.
                return this.Version != null && !(this.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_SwRl70_CTD.ToInteger());
            }
        }

        /// <summary>
        /// 引数で指定したファームウェア・バージョンがCTD対応の有無を判定します。
        /// </summary>
        /// <param name="fwVersion">ファームウェア・バージョン。</param>
        public override bool IsCompatibleToPreset(FirmwareVersion fwVersion)
        {
            // Applies the same threshold test to the given version instead of this unit's own
            // version.
            var supportedCTDFw = (fwVersion != null) && !(fwVersion.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_SwRl70_CTD.ToInteger());

            // Returns true when the unit and the given firmware fall on the same side of the CTD
            // threshold. For example, a CTD-capable unit and a pre-CTD firmware version give
            // false.
            if ((IsSupportedVersionToCTD && supportedCTDFw) || (!IsSupportedVersionToCTD && !supportedCTDFw))
            {
                // CTD対応/非対応同一ならばプリセットラベルを変更しない
                return true;
            }

            return false;
        }

        /// <summary>
        /// 総切り換え回数を取得します。切り換え回数が取得できない場合は、-1を返却します。
        /// </summary>
        public int TotalOperationCount
        {
            get
            {
                // Checking only position 3 is enough: LoadOperationCount presets 2 and 3 to -1 and
                // reads 3 last, so a non-negative value means all three reads succeeded. For
                // counts 10, 4 and 7 the result is 21. Before any load, all three are 0 and the
                // result is 0.
                if (Position3OperationCount < 0)
                {
                    return -1;
                }

                return Position1OperationCount + Position2OperationCount + Position3OperationCount;
            }
        }

        /// <summary>
        /// ユニットに対する切り換え回数を読み込みます。
        /// </summary>
        /// <returns>読み込みに成功した場合はture、失敗した場合はfalse。</returns>
        public bool LoadOperationCount()
        {
            // Reset first so that when an earlier read fails and the method returns, the later
            // counts stay at -1 and TotalOperationCount reports -1.
            this.Position2OperationCount = -1;
            this.Position3OperationCount = -1;

            // A negative value from GetOperationCount is treated as a failed read, and the reads
            // that would follow are skipped.
            this.Position1OperationCount = GetOperationCount(1);
            if (this.Position1OperationCount < 0)
            {
                return false;
            }

            this.Position2OperationCount = GetOperationCount(2);
            if (this.Position2OperationCount < 0)
            {
                return false;
            }

            this.Position3OperationCount = GetOperationCount(3);
            if (0 > this.Position3OperationCount)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 指定したポジションの切り換え回数を取得します。
        /// </summary>
        /// <param name="position">ポジション番号。</param>
        /// <returns>切り換え回数。</returns>
        private int GetOperationCount(int position)
        {
            // A position outside 1 to 3 matches no case and leaves logNumber at 0.
            byte logNumber = 0;

            switch (position)
            {
                case 1:
                    logNumber = Position1LogNumber;
                    break;
                case 2:
                    logNumber = Position2LogNumber;
                    break;
                case 3:
                    logNumber = Position3LogNumber;
                    break;
            }

            // Reads the stored count at the memory-data number for this slot; the result is passed
            // through unchanged.
            return EtubeDataLinksMemoryData.GetMemoryData(this.SlotNo, logNumber);
        }

        /// <summary>
        /// Takes the target by ref so a single lambda can write into any condition field of any
        /// position.
        /// </summary>
        private delegate void boolSetter(ref byte target, byte? value);

        /// <summary>
        /// ユニットに対する設定を読み込みます。
        /// </summary>
        /// <returns>読み込みに成功した場合はtrue、失敗した場合はfalse。</returns>
        public bool LoadSetting()
        {
            // Turns a null reply into an ApplicationException, so every failed read in the non-CTD
            // branch ends in the catch below.
            boolSetter setter = (ref byte target, byte? value) => { if (value == null) { throw new ApplicationException(); } target = value.Value; };

            try
            {
                // CTD firmware returns a whole position per request; older firmware needs one
                // request per point and has no CTD or ASP value to read.
                if (this.IsSupportedVersionToCTD)
                {
                    byte[] switchSetting;

                    // The argument is the position index. Reply bytes are taken in the order CTD,
                    // front, rear, ASP.
                    switchSetting = this.GetSwitchSetting(0);
                    // On failure, positions already read keep their new values, so Setting can be
                    // left partly updated when false is returned.
                    if (switchSetting == null) throw new ApplicationException();
                    this.Setting.Positions[0].CtdCondition = switchSetting[0];
                    this.Setting.Positions[0].FrontCondition = switchSetting[1];
                    this.Setting.Positions[0].RearCondition = switchSetting[2];
                    this.Setting.Positions[0].AspCondition = switchSetting[3];

                    switchSetting = this.GetSwitchSetting(1);
                    if (switchSetting == null) throw new ApplicationException();
                    this.Setting.Positions[1].CtdCondition = switchSetting[0];
                    this.Setting.Positions[1].FrontCondition = switchSetting[1];
                    this.Setting.Positions[1].RearCondition = switchSetting[2];
                    this.Setting.Positions[1].AspCondition = switchSetting[3];

                    switchSetting = this.GetSwitchSetting(2);
                    if (switchSetting == null) throw new ApplicationException();
                    this.Setting.Positions[2].CtdCondition = switchSetting[0];
                    this.Setting.Positions[2].FrontCondition = switchSetting[1];
                    this.Setting.Positions[2].RearCondition = switchSetting[2];
                    this.Setting.Positions[2].AspCondition = switchSetting[3];

                    return true;
                }
                else
                {
                    // Point 0 is the front condition and point 1 the rear one; CtdCondition and
                    // AspCondition are not touched in this branch.
                    var value = this.GetSwitchSetting(0, 0);
                    // Writes straight into the position's field through ref. A null reply throws
                    // before any assignment, so that field keeps its old value.
                    setter(ref this.Setting.Positions[0].FrontCondition, value);
                    value = this.GetSwitchSetting(0, 1);
                    setter(ref this.Setting.Positions[0].RearCondition, value);

                    value = this.GetSwitchSetting(1, 0);
                    setter(ref this.Setting.Positions[1].FrontCondition, value);
                    value = this.GetSwitchSetting(1, 1);
                    setter(ref this.Setting.Positions[1].RearCondition, value);

                    value = this.GetSwitchSetting(2, 0);
                    setter(ref this.Setting.Positions[2].FrontCondition, value);
                    value = this.GetSwitchSetting(2, 1);
                    setter(ref this.Setting.Positions[2].RearCondition, value);

                    return true;
                }
            }
            catch (ApplicationException)
            {
                // Only ApplicationException is mapped to false; other exceptions from the command
                // layer propagate to the caller.
                return false;
            }
        }

        /// <summary>
        /// Sends a six-byte request whose only non-zero byte is the mode at index 4. It returns the
        /// raw reply parameters, or null when communication did not succeed.
        /// </summary>
        private byte[] GetSwitchSetting(byte mode)
        {
            byte[] unitCommandData = new byte[6];

            unitCommandData[0] = 0x00;
            unitCommandData[1] = 0x00;
            unitCommandData[2] = 0x00;
            unitCommandData[3] = 0x00;
            unitCommandData[4] = mode;
            unitCommandData[5] = 0x00;

            UnitCommandSetting unitCommand;
            UnitCommandReply result;
            // A reply of six parameter bytes is requested; LoadSetting reads the first four of
            // them.
            unitCommand = UnitCommandSetting.Make(this.SlotNo, (byte)0x20, (byte)0x14, unitCommandData).SetCommandName("CMN_SUS_MODE_DEF_GET").SetReplyParamLength(6);
            result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommand);
            if (result.Result == SMPCE1COM.CommunicationResult.Success)
            {
                return result.Parameters;
            }

            return null;
        }

        /// <summary>
        /// Reads one condition byte for a position (mode) and point. Only the low byte of mode is
        /// sent, so 0x0102 would be sent as 0x02.
        /// </summary>
        private byte? GetSwitchSetting(ushort mode, byte point)
        {
            byte[] unitCommandData = new byte[4];

            unitCommandData[0] = 0x00;
            unitCommandData[1] = point;
            unitCommandData[2] = (byte)(mode & 0xFF);
            unitCommandData[3] = 0x00;

            UnitCommandSetting unitCommand;
            UnitCommandReply result;
            unitCommand = UnitCommandSetting.Make(this.SlotNo, (byte)0x32, (byte)0x6C, unitCommandData).SetCommandName("PCA_POSSET_LV_GET").SetReplyParamLength(1);
            result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommand);
            if (result.Result == SMPCE1COM.CommunicationResult.Success)
            {
                // The single reply byte is the condition value, returned as a nullable so
                // LoadSetting can tell a failure apart from a zero value.
                return result.Parameters[0];
            }

            return null;
        }

        /// <summary>
        /// ユニットに対し設定を行います。
        /// </summary>
        /// <param name="data">設定情報。</param>
        /// <returns>設定に成功した場合はtrue、失敗した場合はfalse。</returns>
        public bool SetSetting(SwitchSettingData data)
        {
            // The old value passed in is the cached setting, which the non-CTD path uses to skip
            // unchanged points. On success, the cache takes a clone, so later edits to data do not
            // leak into Setting.
            bool isSuccess = SetSetting(data.Positions[0], Setting.Positions[0]);
            if (isSuccess)
            {
                Setting.Positions[0] = data.Positions[0].Clone();
            }

            // Short-circuits after a failure. For example, if position 1 fails, position 0 is
            // already updated while positions 1 and 2 keep their cached values and are not sent.
            isSuccess = isSuccess && SetSetting(data.Positions[1], Setting.Positions[1]);
            if (isSuccess)
            {
                Setting.Positions[1] = data.Positions[1].Clone();
            }

            isSuccess = isSuccess && SetSetting(data.Positions[2], Setting.Positions[2]);
            if (isSuccess)
            {
                Setting.Positions[2] = data.Positions[2].Clone();
            }

            return isSuccess;
        }

        /// <summary>
        /// ユニットに対しポジション設定を行います。
        /// </summary>
        /// <param name="currentSetting">現在の設定。</param>
        /// <param name="oldSetting">変更前の設定。</param>
        /// <returns>設定に成功した場合はtrue、失敗した場合はfalse。</returns>
        private bool SetSetting(SwitchPositionSetting currentSetting, SwitchPositionSetting oldSetting)
        {
            // Starts as true so a position with no changed points counts as successful without
            // sending anything.
            bool isSuccess = true;

            if (this.IsSupportedVersionToCTD)
            {
                // With CTD firmware, the whole position is sent in one command even if nothing
                // changed.
                isSuccess = this.SetSetting(currentSetting);
            }
            else
            {
                // Only points whose value differs are sent, and the rear point is sent only if the
                // front write (or skipping it) succeeded.
                if (currentSetting.FrontCondition != oldSetting.FrontCondition)
                {
                    isSuccess = this.SetSetting(currentSetting.Position, 0, currentSetting.FrontCondition);
                }

                if (isSuccess && (currentSetting.RearCondition != oldSetting.RearCondition))
                {
                    isSuccess = this.SetSetting(currentSetting.Position, 1, currentSetting.RearCondition);
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// 指定したポイントの状態を変更します。
        /// </summary>
        /// <param name="position">ポジション</param>
        /// <param name="point">ポイント</param>
        /// <param name="cond">状態</param>
        /// <returns>変更に成功した場合はtrue、失敗した場合はfalse。</returns>
        public bool SetSetting(ushort position, byte point, byte cond)
        {
            byte[] unitCommandData;
            UnitCommandSetting unitCommand;
            UnitCommandReply result;
            unitCommandData = new byte[4];
            // Request layout is condition, point, low byte of the position, then zero, matching
            // the read command PCA_POSSET_LV_GET.
            unitCommandData[0] = cond;
            unitCommandData[1] = point;
            unitCommandData[2] = (byte)(position & 0xFF);
            unitCommandData[3] = 0x00;
            // The parameter reader only builds name/value text from the captured arguments. Any
            // condition other than 0xFE is labelled DESCEND(OPEN), and positions other than 0 and
            // 1 are labelled MODE3.
            unitCommand = UnitCommandSetting.Make(this.SlotNo, (byte)0x32, (byte)0x68, unitCommandData).SetCommandName("PCA_POSSET_LV_SET")
                .SetSendDataParamReader((byte[] a) => new[] { "point", (point == 0) ? "Front" : "Rear", "mode", (position == 0) ? "MODE1" : (position == 1) ? "MODE2" : "MODE3", "value", (cond == 0xFE) ? "CLIMB(FIRM)" : "DESCEND(OPEN)" }).SetReplyParamLength(1);
            result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommand);
            if (result.Result == SMPCE1COM.CommunicationResult.Success)
            {
                // Success requires the first reply byte to echo the condition that was sent, not
                // just a successful exchange.
                return (result.Parameters[0] == unitCommandData[0]);
            }
            return false;

        }

        /// <summary>
        /// ユニットに対しポジション設定を行います。
        /// </summary>
        /// <param name="setting">設定。</param>
        /// <returns>設定に成功した場合はtrue、失敗した場合はfalse。</returns>
        public bool SetSetting(SwitchPositionSetting setting)
        {
            byte[] unitCommandData;
            UnitCommandSetting unitCommand;
            UnitCommandReply result;
            unitCommandData = new byte[6];
            // Layout is CTD, front and rear conditions, a fixed 0xFF, then the low byte of the
            // position at index 4 (the same index the mode read uses).
            unitCommandData[0] = setting.CtdCondition;
            unitCommandData[1] = setting.FrontCondition;
            unitCommandData[2] = setting.RearCondition;
            unitCommandData[3] = 0xFF;
            unitCommandData[4] = (byte)(setting.Position & 0xFF);
            unitCommandData[5] = 0x00;
            // For labels, CTD 0x02 is C, 0x01 is T and anything else is D; a front or rear value
            // of 0x80 is labelled TRAIL(MEDIUM).
            unitCommand = UnitCommandSetting.Make(this.SlotNo, (byte)0x20, (byte)0x10, unitCommandData).SetCommandName("CMN_SUS_MODE_DEF2_SET")
                .SetSendDataParamReader((byte[] a) => new[] { "mode", setting.Position == 0 ? "MODE1" : (setting.Position == 1) ? "MODE2" : "MODE3", "ctd", setting.CtdCondition == 0x02 ? "C" : setting.CtdCondition == 0x01 ? "T": "D", "front", (setting.FrontCondition == 0xFE) ? "CLIMB(FIRM)" : (setting.FrontCondition == 0x80) ? "TRAIL(MEDIUM)" : "DESCEND(OPEN)", "rear", (setting.RearCondition == 0xFE) ? "CLIMB(FIRM)" : (setting.RearCondition == 0x80) ? "TRAIL(MEDIUM)" : "DESCEND(OPEN)" }).SetReplyParamLength(6);
            result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommand);
            if (result.Result == SMPCE1COM.CommunicationResult.Success)
            {
                // Only reply byte 4, the position, is compared with what was sent; the echoed
                // condition bytes are not checked.
                return (result.Parameters[4] == unitCommandData[4]);
            }
            return false;

        }

        /// <summary>
        /// ユニットのLED制御を実施します。
        /// </summary>
        /// <param name="slotNo">スロット番号。</param>
        /// <param name="sendLedData">LED制御データ。</param>
        public static bool SendLED(byte slotNo, byte sendLedData)
        {
            // Sends one LED control byte to the given slot; the return value reflects only whether
            // the exchange succeeded.
            UnitCommandSetting sender = UnitCommandSetting.Make(slotNo, 0x05, 0x28, new[] { sendLedData }).SetCommandName("DSP_TEST_SET");
            UnitCommandReply result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(sender);

            return (result.Result == SMPCE1COM.CommunicationResult.Success);
        }

        /// <summary>
        /// Maps reply byte 0, 1 or 2 to a part value of 1, 2 or 3. Any other byte leaves switchPart
        /// at 0 while still returning true, and a failed exchange also leaves it at 0.
        /// </summary>
        public static bool GetSwitchPart(byte slotNo, out int switchPart)
        {
            switchPart = 0;
            byte slotNmber = slotNo;
            int groupCode = 50;
            int detailsCode = 156;
            UnitCommandSetting command;
            UnitCommandReply response;
            byte[] data = new byte[] { 0x00 };
            command = UnitCommandSetting.Make(slotNmber, (byte)groupCode, (byte)detailsCode, data).SetCommandName("PCA_PART_GET").SetReplyParamLength(1);
            response = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(command);
            if (response.Result == SMPCE1COM.CommunicationResult.Success)
            {
                switch (response.Parameters[0])
                {
                    case 0:
                        switchPart = 1;
                        break;
                    case 1:
                        switchPart = 2;
                        break;
                    case 2:
                        switchPart = 3;
                        break;
                }
            }

            return (response.Result == SMPCE1COM.CommunicationResult.Success);
        }

        /// <summary>
        /// Gives the default CTD condition for a position index. For this model text, indices 0 and
        /// 1 give D and C; otherwise they give C and T. Index 2 always gives D, and any other index
        /// gives 0.
        /// </summary>
        public byte ToDefaultCtdCondition(ushort position)
        {
            byte ctdCondition = 0;
            switch (position)
            {
                // Modeに対応したCTD初期値
                case 0:
                    ctdCondition = (this.UnitSpec.ModelNo == "820-00-878 (2/3-position Switch)") ? (byte)SwitchPositionSetting.CtdConditions.D : (byte)SwitchPositionSetting.CtdConditions.C;
                    break;
                case 1:
                    ctdCondition = (this.UnitSpec.ModelNo == "820-00-878 (2/3-position Switch)") ? (byte)SwitchPositionSetting.CtdConditions.C : (byte)SwitchPositionSetting.CtdConditions.T;
                    break;
                case 2:
                    ctdCondition = (byte)SwitchPositionSetting.CtdConditions.D;
                    break;
            }
            return ctdCondition;
        }
    }
}
