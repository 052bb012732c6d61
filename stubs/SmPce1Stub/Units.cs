// Stand-in for the bike units behind the SM-PCE1; they are not the units. Each simulated unit is a
// slot with the identity of a 005 unit class (series, unit, part, switch type and model bytes read
// from that class's own UnitSpec), a serial number, a firmware version, a settings memory, use and
// failure history, memory data (counters by log number) and a bootloader (an SmPce1Stub used only for its bootloader state). Command
// numbers come from 005's UnitCommandDefine and the unit classes' own constants, never from here.
// The bootloader enters update mode on the prepare command of a firmware write and leaves it on reset.
// A unit whose bootloader is in update mode (a unit left in its bootloader) answers no unit command
// and is not in the slot map; its bootloader answers bootloader commands for any unused slot.
// Settings follow the rule the unit classes use: a SET command has bit 0x04 clear, the GET that
// reads it back is the same number with 0x04 set. A SET is answered with the parameters it sent
// ([parameter, result] for a SET of one parameter). A GET whose parameters hold a selecting value
// (the assist mode, the shift mode and FD position...; its parameters up to the last nonzero byte)
// reads the last SET that began with them; a GET of zeros reads the last SET of its number.
// Before the first SET a unit holds the settings 005's definitions name for it (HoldInitialSettings).
using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.SMPCE1COM;
using Cmd = Torvofen.EtubeDataLinks.UnitCommandDefine;

namespace Torvofen.Stubs
{
    /// <summary>
    /// 模擬ユニット(1スロット)
    /// </summary>
    public class SimulatedUnit
    {
        public SimulatedUnit(byte slot, UnitSpec spec, byte[] version, uint serial)
        {
            Slot = slot;
            Spec = spec;
            // ブートローダはブートパッチの世代のシリーズ番号とユニット番号を持つ(EW-WU111はEW-WU101の)
            UnitGenerationInfo bootGeneration = spec.Firmware != null && spec.Firmware.BootPatchSpec != null ? spec.Firmware.BootPatchSpec.UnitGenerationSpecs.First() : null;
            BootLoader = new SmPce1Stub
            {
                FirmwareVersion = version,
                BootLoaderVersion = new byte[] { 4, 1, 0, 0 },
                SubstrateNo = 1,
                SeriesNo = bootGeneration != null ? bootGeneration.FirmwareSeriesNo : spec.SeriesNo,
                UnitNo = bootGeneration != null ? bootGeneration.FirmwareUnitNo : spec.UnitNo,
                SerialNo = BitConverter.GetBytes((ulong)serial).Take(6).ToArray(),
            };
            if (spec.Firmware != null && spec.Firmware.WirelessChipSpec != null)
            {
                Chip = new SimulatedChip();
            }
            HoldInitialSettings();
        }

        public byte Slot { get; set; }
        public UnitSpec Spec { get; set; }
        /// <summary>偽ればどのコマンドにも応答しない(ブートローダも)</summary>
        public bool Responds { get { return BootLoader.Responds; } set { BootLoader.Responds = value; } }
        /// <summary>ブートローダ(書き込まれたイメージと、動作中のファームウェアバージョン)</summary>
        public SmPce1Stub BootLoader { get; private set; }
        /// <summary>ファームウェアバージョン[メジャー, マイナー, サブマイナー, リビジョン]</summary>
        public byte[] Version { get { return BootLoader.FirmwareVersion; } }
        public byte[] SerialNo { get { return BootLoader.SerialNo; } }
        /// <summary>無線チップ(無線チップのファームウェアを持つユニットのみ、ほかはnull)</summary>
        public SimulatedChip Chip { get; private set; }
        /// <summary>設定メモリ((群ID &lt;&lt; 8) | SETコマンドID → 最後に書かれた値)。未設定は0</summary>
        public Dictionary<int, byte[]> Settings { get; } = new Dictionary<int, byte[]>();
        /// <summary>書かれた順の設定((群ID &lt;&lt; 8) | SETコマンドID, 値)。選択パラメータ付きのGETが読む</summary>
        private readonly List<KeyValuePair<int, byte[]>> written = new List<KeyValuePair<int, byte[]>>();
        /// <summary>利用履歴(記録番号 → データ)</summary>
        public Dictionary<byte, byte[]> UseHistory { get; } = new Dictionary<byte, byte[]>();
        /// <summary>障害履歴(記録番号 → データ)</summary>
        public Dictionary<byte, byte[]> FailureHistory { get; } = new Dictionary<byte, byte[]>();
        /// <summary>ログメモリ((ターゲット番号 &lt;&lt; 8) | ログ番号 → 符号と値4バイト)</summary>
        public Dictionary<int, byte[]> LogMemory { get; } = new Dictionary<int, byte[]>();
        /// <summary>メモリデータ(ログ番号 → 値3バイト)。場所はログ番号をそのままアドレスとして返す</summary>
        public Dictionary<byte, int> MemoryData { get; } = new Dictionary<byte, int>();
        /// <summary>異常となる診断テスト番号</summary>
        public HashSet<byte> FailingTests { get; } = new HashSet<byte>();
        /// <summary>アダプターの診断が返す、その先のシステムの異常ビット</summary>
        public Di2AdapterError SystemCondition { get; set; }

        /// <summary>
        /// 最初のSETの前からユニットが持つ設定を、SETと同じ道で書く。値は005の定義が挙げるもの(ユニットクラスの
        /// ログ定義にある項目だけ): ドライブユニットの既定のタイヤ周長(DuInputRange)とフロント歯数、選べるなら既定の
        /// アシストパターンと、そのパターンで選べるアシストモードごとの最初の出力(DUSettingDefine)。表示の明るさは
        /// レベル(20〜100、SCSettingDefine)の中ほど。
        /// </summary>
        private void HoldInitialSettings()
        {
            var version = new FirmwareVersion(Version[0], Version[1], Version[2], Version[3]);
            Func<string, bool> has = key => Spec.UnitLogDefinitions != null && Spec.UnitLogDefinitions.Any(d => d.Key == key);
            if (has(DULogItemKey.TireCircumference))
            {
                // [周長2バイト, 0, 0](SetTireCircumference)
                Answer(null, (byte)UnitDataId.TIRE_UPS_CALIBRATION_INFORMATION, (byte)UnitDataType.TIRE_UPS_CALIBRATION_INFORMATION_TIRS_FR_CIRCUM,
                    BitConverter.GetBytes((ushort)DuInputRange.GetDefaultCircumfrence(version, Spec.ModelNo)).Concat(new byte[2]).ToArray());
            }
            if (has(DULogItemKey.FrontTeeth))
            {
                // [位置1, 歯数](SetFrontTeeth)
                Answer(null, (byte)UnitDataId.FRONT_UPS_SET_INFORMATION, (byte)UnitDataType.FRONT_UPS_SET_INFORMATION_FR_EVEGEA_STG,
                    new byte[] { 1, DUSettingDefine.GetDefaultFrontTeeth(version, DUSettingDefine.GetDefaultRearForm(Spec.ModelNo)) });
            }
            byte group = (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION, command = (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_MODE;
            byte pattern = DUSettingDefine.GetDefaultAssistPattern(Spec.ModelNo);
            if (Spec.Category == UnitCategory.DU
                && DUSettingDefine.GetSelectableValuesAssistPattern(Spec.ModelNo, version, DUSettingDefine.GetDefaultRearForm(Spec.ModelNo)).Contains(pattern))
            {
                Answer(null, group, command, new[] { pattern });
                // ECO/TRAIL/BOOST(アシストモード1/2/3): [モード, 比率2バイト, トルク1バイト, 出力上限2バイト](SetAssitModeOutput)
                var modes = new[] { DUSettingDefine.ASSIST_MODE_ECO_NAME, DUSettingDefine.ASSIST_MODE_TRAIL_NAME, DUSettingDefine.ASSIST_MODE_BOOST_NAME };
                for (byte mode = 1; mode <= modes.Length; mode++)
                {
                    string no = new[] { DUSettingDefine.ASSIST_MODE_SETNO_1, DUSettingDefine.ASSIST_MODE_SETNO_2, DUSettingDefine.ASSIST_MODE_SETNO_3 }
                        .FirstOrDefault(n => DUSettingDefine.GetSelectableValuesAssistMode(Spec.ModelNo, version, pattern, modes[mode - 1], n));
                    ushort ratio, torque, limit;
                    if (no != null && DUSettingDefine.GetAssistModeSetRatio_Torque(mode, no, out ratio, out torque, out limit))
                    {
                        Answer(null, group, (byte)(command + 0x18), new[] { mode }.Concat(BitConverter.GetBytes(ratio)).Concat(BitConverter.GetBytes(torque).Take(1)).Concat(BitConverter.GetBytes(limit)).ToArray());
                    }
                }
            }
            if (has(SCLogItemKey.BackLightBrightness))
            {
                // [明るさ2バイト, 0, 0](SetBackLightBrightness)。レベル3
                Answer(null, 0x05, 0x50, BitConverter.GetBytes((ushort)60).Concat(new byte[2]).ToArray());
            }
        }

        /// <summary>
        /// ユニットコマンドに応答する。応答しない場合はnull。
        /// </summary>
        internal byte[] Answer(SimulatedBike bike, byte group, byte command, byte[] p)
        {
            byte reply = (byte)(command | 0x02);
            byte first = p.Length > 0 ? p[0] : (byte)0;
            Func<byte[], byte[]> ok = data => new[] { group, reply }.Concat(data).ToArray();
            Func<Cmd.ErrCode, byte[]> error = code => new[] { group, (byte)(command | 0x03), (byte)code };

            if (group == (byte)Cmd.DCC_Addr.SC)
            {
                switch ((Cmd.SC_Cmd)command)
                {
                    case Cmd.SC_Cmd.UNIT_SLOT_NO_GET:
                        byte[] map = new byte[6];
                        foreach (SimulatedUnit u in bike.Units.Where(u => !u.BootLoader.IsUpdateMode))
                        {
                            map[2 + u.Slot / 8] |= (byte)(1 << (u.Slot % 8));
                        }
                        return ok(map);
                    case Cmd.SC_Cmd.UNIT_STOCK_NO_GET:
                        return ok(new[] { Spec.SeriesNo, Spec.UnitNo });
                    case Cmd.SC_Cmd.UNIT_FW_VER_GET:
                        return ok(new[] { (byte)((Version[0] << 4) | Version[1]), Version[2], Version[3] });
                    case Cmd.SC_Cmd.UNIT_SERIAL_NO_GET:
                        return ok(SerialNo);
                }
            }
            // 部品番号のないユニット(サスペンション)では、PCA_PART_GET は設定メモリのサスペンションクラスを読む
            if (Spec.PartNo != null && ((group == (byte)Cmd.DCC_Addr.PCA && command == (byte)Cmd.PCA_Cmd.PCA_PART_GET)
                || (group == (byte)Cmd.DCC_Addr.ST && command == (byte)Cmd.ST_Cmd.ST_PART_GET)))
            {
                return ok(new[] { Spec.PartNo.Value });
            }
            if (group == (byte)Cmd.DCC_Addr.SW && command == (byte)Cmd.SW_Cmd.SW_TYPE_GET)
            {
                return Spec.SwitchType == null ? error(Cmd.ErrCode.COMMAND_ERROR) : ok(new[] { Spec.SwitchType.Value });
            }
            if (group == (byte)Cmd.DCC_Addr.MD && command == (byte)Cmd.MD_Cmd.PU_MD_MODEL_GET)
            {
                return ok((Spec.ModelDiscriminationParams ?? new byte[0]).Concat(new byte[7]).Take(7).ToArray());
            }
            if (group == (byte)Cmd.DCC_Addr.LT && command == (byte)Cmd.LT_Cmd.DCC_CMD_RF_FWVER_GET_C)
            {
                return ok(Chip != null ? Chip.Versions(first) : new[] { (byte)((Version[0] << 4) | Version[1]), Version[2], Version[3], (byte)0 });
            }
            if (group == (byte)Cmd.DCC_Addr.CC && command == (byte)Cmd.CC_Cmd.PCA_COM_MODE_SET)
            {
                // 応答のコマンドIDが切替完了(PCA_TUNE_CP_GET)を兼ねる
                return ok(new[] { first, (byte)CommonConfirmResult.SUCCESS });
            }
            if (group == (byte)Cmd.DCC_Addr.PCA)
            {
                Dictionary<byte, byte[]> history = null;
                switch ((Cmd.PCA_Cmd)command)
                {
                    case Cmd.PCA_Cmd.PCA_HIST_USE_GET:
                        history = UseHistory;
                        break;
                    case Cmd.PCA_Cmd.PCA_HIST_ERR_GET:
                        history = FailureHistory;
                        break;
                    case Cmd.PCA_Cmd.PCA_DATA_VALUE_PART_UNIT_GET:
                        // [アドレス3バイト, データ長2バイト, 予備]
                        return MemoryData.ContainsKey(first) ? ok(new byte[] { first, 0, 0, 3, 0, 0 }) : error(Cmd.ErrCode.PARAM_ERROR);
                    case Cmd.PCA_Cmd.PCA_DATA_VALUE_PART_PC_GET:
                        // [アドレス3バイト, 値3バイト]
                        int data;
                        return MemoryData.TryGetValue(first, out data) ? ok(new[] { first, (byte)0, (byte)0 }.Concat(BitConverter.GetBytes(data).Take(3)).ToArray()) : error(Cmd.ErrCode.PARAM_ERROR);
                    case Cmd.PCA_Cmd.DCC_CMD_PCA_DATA_VIA_UNIT_GET:
                        byte[] value;
                        int key = (first << 8) | (p.Length > 1 ? p[1] : 0);
                        return LogMemory.TryGetValue(key, out value) ? ok(value.Take(1).Concat(new byte[] { 0 }).Concat(value.Skip(1)).ToArray()) : error(Cmd.ErrCode.PARAM_ERROR);
                }
                if (history != null)
                {
                    byte[] record;
                    return history.TryGetValue(first, out record) ? ok(new[] { first }.Concat(record).ToArray()) : error(Cmd.ErrCode.PARAM_ERROR);
                }
            }
            if (group == (byte)Cmd.DCC_Addr.APU && command == (byte)Cmd.APU_Cmd.APU_TEST_SET)
            {
                // アダプターの診断: 異常ビットを下位バイトから(Di2AdapterErrorConverter の読む順)
                return ok(BitConverter.GetBytes((ushort)SystemCondition));
            }
            if (group == (byte)UnitDataId.PU_SENSOR_SET && command == (byte)UnitDataType.PU_SENSOR_SET_PU_MD_TEST)
            {
                // 診断: 異常のあるテストは成功以外を返す
                return ok(new[] { first, FailingTests.Contains(first) ? (byte)(CommonConfirmResult.SUCCESS + 1) : (byte)CommonConfirmResult.SUCCESS });
            }
            int register = (group << 8) | (command & ~0x04);
            if ((command & 0x04) == 0)
            {
                Settings[register] = p;
                written.Add(new KeyValuePair<int, byte[]>(register, p));
                return ok(p.Length > 1 ? p : new[] { first, (byte)CommonConfirmResult.SUCCESS });
            }
            int selecting = Array.FindLastIndex(p, b => b != 0) + 1;
            byte[] stored = selecting == 0
                ? Settings.TryGetValue(register, out stored) ? stored : null
                : written.LastOrDefault(w => w.Key == register && w.Value.Take(selecting).SequenceEqual(p.Take(selecting))).Value;
            return ok(stored ?? new byte[8]);
        }
    }

    /// <summary>
    /// 模擬ユニットの組(代役の起動時に選ぶ)。SM-PCE1 の代役にユニットとして取り付ける。
    /// </summary>
    public class SimulatedBike
    {
        public List<SimulatedUnit> Units { get; } = new List<SimulatedUnit>();

        /// <summary>バッテリーが電源を供給している(PCインタフェースのパワー情報が「供給中」)</summary>
        public bool IsBatteryPowered { get; set; }

        public SimulatedUnit this[string modelNo] { get { return Units.First(u => u.Spec.ModelNo == modelNo); } }

        /// <summary>E-BIKE: ドライブユニット(マスター、バッテリーはその先)、表示、スイッチ</summary>
        public static SimulatedBike EBike()
        {
            var bike = new SimulatedBike { IsBatteryPowered = true };
            bike.Units.Add(new SimulatedUnit(0, DuE8000Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x120001));
            bike.Units.Add(new SimulatedUnit(1, ScE8000Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x120002));
            bike.Units.Add(new SimulatedUnit(2, SwE8000LUnit.Spec, new byte[] { 4, 1, 0, 0 }, 0x120003));
            // バッテリー(ドライブユニットの先、ターゲット番号はDU経由のバッテリー)のメモリ:
            // ログ番号順にサイクル数、残容量(%)、満充電容量(%)、ROM上のファームウェアバージョン(0x0401 = 0.4.0.1)
            int battery = (byte)LoggingData.BtBatteryFirmVersion.DriveUnitNo << 8;
            bike.Units[0].LogMemory[battery] = new byte[] { 0, 123, 0, 0, 0 };
            bike.Units[0].LogMemory[battery | 1] = new byte[] { 0, 80, 0, 0, 0 };
            bike.Units[0].LogMemory[battery | 2] = new byte[] { 0, 97, 0, 0, 0 };
            bike.Units[0].LogMemory[battery | (byte)LoggingData.BtBatteryFirmVersion.LogNoOfRom] = new byte[] { 0, 0x01, 0x04, 0, 0 };
            // ドライブユニットが答えるバッテリー種別(DCC_CMD_MBT_BT_TYPE): BT-E8010
            bike.Units[0].Settings[((byte)UnitDataId.BATREI_CONTROL_SET << 8) | (byte)UnitDataType.BATREI_CONTROL_SET_MBT_BT_TYPE] = new byte[] { (byte)BatteryType.BtE8010, 0, 0 };
            return bike;
        }

        /// <summary>ROAD: バッテリー(マスター)、リアディレイラー、フロントディレイラー、左右のシフター</summary>
        public static SimulatedBike Road()
        {
            var bike = new SimulatedBike();
            bike.Units.Add(new SimulatedUnit(0, BtDn110Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x110001));
            bike.Units.Add(new SimulatedUnit(1, RdR9150Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x110002));
            bike.Units.Add(new SimulatedUnit(2, FdR9150Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x110003));
            bike.Units.Add(new SimulatedUnit(3, StR9150RUnit.Spec, new byte[] { 4, 1, 0, 0 }, 0x110004));
            bike.Units.Add(new SimulatedUnit(4, StR9150LUnit.Spec, new byte[] { 4, 1, 0, 0 }, 0x110005));
            return bike;
        }

        /// <summary>
        /// MTB: フロントフォークとリアショックのサスペンション、その切り換えスイッチ、表示(ジャンクション)、
        /// 無線ユニット。バッテリーはなく、単体のユニットを確かめるときのようにPCインタフェースから給電する
        /// </summary>
        public static SimulatedBike Mtb()
        {
            var bike = new SimulatedBike();
            bike.Units.Add(new SimulatedUnit(0, ScM9050Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x130001));
            bike.Units.Add(new SimulatedUnit(1, SmMu71Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x130002));
            bike.Units.Add(new SimulatedUnit(2, SmMu76Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x130003));
            bike.Units.Add(new SimulatedUnit(3, SwRl71Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x130004));
            bike.Units.Add(new SimulatedUnit(4, EwWu111Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x130005));
            // ロックアウトのOFF→ON回数(サスペンション)と、ポジションの切り換え回数(スイッチ)
            foreach (SimulatedUnit suspension in bike.Units.Skip(1).Take(2))
            {
                suspension.MemoryData[(byte)LoggingData.SuspensionOperationCount.ClimbLogNumber] = 120;
                suspension.MemoryData[(byte)LoggingData.SuspensionOperationCount.DescendLogNumber] = 118;
                suspension.MemoryData[(byte)LoggingData.SuspensionOperationCount.TrailLogNumber] = 40;
            }
            var sw = new SwRl71Unit(3);
            bike.Units[3].MemoryData[sw.Position1LogNumber] = 210;
            bike.Units[3].MemoryData[sw.Position2LogNumber] = 205;
            bike.Units[3].MemoryData[sw.Position3LogNumber] = 64;
            return bike;
        }

        /// <summary>
        /// 他社e-BIKE用Di2アダプター: EW-EX010(マスター、その先に他社のe-BIKEシステム)、リアディレイラー、スイッチ
        /// </summary>
        public static SimulatedBike Adapter()
        {
            var bike = new SimulatedBike();
            bike.Units.Add(new SimulatedUnit(0, EwEx010Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x140001));
            bike.Units.Add(new SimulatedUnit(1, RdM8050GSUnit.Spec, new byte[] { 4, 1, 0, 0 }, 0x140002));
            bike.Units.Add(new SimulatedUnit(2, SwM8050RUnit.Spec, new byte[] { 4, 1, 0, 0 }, 0x140003));
            return bike;
        }

        /// <summary>
        /// 代役に取り付ける: ユニットコマンドと、ユニット宛てのブートローダコマンドを受け持つ
        /// </summary>
        public SmPce1Stub Attach(SmPce1Stub stub)
        {
            if (IsBatteryPowered)
            {
                stub.PowerStatus = 1;
            }
            stub.UnitCommand = (s, d) =>
            {
                SimulatedUnit unit = Units.FirstOrDefault(u => u.Slot == d[0]);
                if (unit == null || !unit.Responds || unit.BootLoader.IsUpdateMode || d.Length < 3)
                {
                    return;
                }
                if (unit.Chip != null && (d[1] == SimulatedChip.Command || d[1] == SimulatedChip.DataPacket))
                {
                    unit.Chip.Dfu(d.Skip(1).ToArray()).ForEach(f => s.Answer(0x68, f));
                    return;
                }
                byte[] reply = unit.Answer(this, d[1], d[2], d.Skip(3).ToArray());
                if (reply != null)
                {
                    s.Answer(0x68, reply);
                }
            };
            stub.UnitBootLoader = slot => Units.Where(u => u.Slot == slot).Select(u => u.BootLoader).FirstOrDefault()
                ?? Units.Where(u => u.BootLoader.IsUpdateMode).Select(u => u.BootLoader).FirstOrDefault();
            return stub;
        }
    }
}
