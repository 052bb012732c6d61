// Stand-in for the SM-PCE1 PC interface device (USB serial); it is not the device.
// It implements IDataLinksPort in-process (Mono cannot open a pseudo-terminal as a serial port),
// decodes what DataLinksMain writes with 007's own DataLinksFrame, and answers from its own state
// the PC-interface commands that DataLinksPce sends and the bootloader side of a firmware write.
// Bike units behind it are attached through UnitCommand, which gets every unit command (0x48).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torvofen.SMPCE1COM;

namespace Torvofen.Stubs
{
    /// <summary>
    /// SM-PCE1 の代わりに応答する通信ポート
    /// </summary>
    public class SmPce1Stub : IDataLinksPort
    {
        private readonly List<byte> written = new List<byte>();
        private readonly List<byte> toRead = new List<byte>();
        private readonly Dictionary<byte, byte[]> pendingBlocks = new Dictionary<byte, byte[]>();
        private BlockingCollection<byte[]> answers;
        private Thread answerThread;

        /// <summary>PCからのフレームの受信待ちがないときに発生する(ポートのスレッド)</summary>
        public event EventHandler DataReceived;

        /// <summary>
        /// ユニットコマンド(制御情報0x48、データ部はスロット番号、群ID、コマンドID、パラメータ)を受け取る。
        /// ユニットは Answer で応答する。未設定ならユニットは応答しない。
        /// </summary>
        public Action<SmPce1Stub, byte[]> UnitCommand { get; set; }

        /// <summary>
        /// 通信先スロットのユニットのブートローダ(装置自身宛て0x01でないブートローダコマンドとファームウェア転送の相手)。
        /// nullなら装置自身が受ける。
        /// </summary>
        public Func<byte, SmPce1Stub> UnitBootLoader { get; set; }

        #region State
        /// <summary>偽ればPCからのどのフレームにも応答しない(装置が応答しなくなった)</summary>
        public bool Responds { get; set; } = true;
        /// <summary>プロトコルモード(0x00 / 0x40)</summary>
        public byte ProtocolMode { get; set; }
        /// <summary>運転モード(0x00 マスター / 0x20 スレーブ)</summary>
        public byte OperationalMode { get; set; }
        /// <summary>PCアプリのスロット番号</summary>
        public byte PCAppliSlotNo { get; set; }
        /// <summary>通信先スロット番号</summary>
        public byte TargetSlotNo { get; set; }
        /// <summary>ユニットが使用中のスロット番号</summary>
        public List<byte> UsedSlots { get; } = new List<byte>();
        /// <summary>スーパーキャパシタの端子電圧レベル</summary>
        public ushort SuperCapacitorLevel { get; set; } = 0x0B00;
        /// <summary>パワー供給状態(1:供給中 2:オン 3:オフ 4:完了 5:通信中断)</summary>
        public byte PowerStatus { get; set; } = 2;
        /// <summary>パワーリミット制限解除済みか</summary>
        public bool IsPowerLimitUnlocked { get; private set; }
        /// <summary>LED点灯中か</summary>
        public bool IsLedOn { get; private set; }
        /// <summary>更新モード(ブートローダ動作中)か</summary>
        public bool IsUpdateMode { get; set; }
        /// <summary>PnP電波探索の回数</summary>
        public int PnPRetryCount { get; private set; }
        /// <summary>ファームウェアバージョン</summary>
        public byte[] FirmwareVersion { get; set; } = new byte[] { 1, 0, 0, 0 };
        /// <summary>ブートローダバージョン</summary>
        public byte[] BootLoaderVersion { get; set; } = new byte[] { 4, 0, 0, 0 };
        /// <summary>基板番号</summary>
        public byte SubstrateNo { get; set; }
        /// <summary>ブートローダが保持する Series No.</summary>
        public byte SeriesNo { get; set; }
        /// <summary>ブートローダが保持する Unit No.</summary>
        public byte UnitNo { get; set; }
        /// <summary>ブートローダが保持するシリアル番号</summary>
        public byte[] SerialNo { get; set; } = new byte[6];
        /// <summary>書き込み先アドレス</summary>
        public int WriteAddress { get; private set; }
        /// <summary>書き込まれたデータ(アドレス→データ)</summary>
        public SortedDictionary<int, byte> Memory { get; } = new SortedDictionary<int, byte>();
        /// <summary>終了通知で受け取った全体チェックサム</summary>
        public byte EndUpdateCheckSum { get; private set; }
        /// <summary>転送開始要求で書き込まれたブロック数(再送を含む)</summary>
        public int WrittenBlockCount { get; private set; }
        #endregion

        #region IDataLinksPort
        public bool IsOpen { get; private set; }
        public string PortName { get { return "SM-PCE1 stand-in"; } }
        public int BytesToRead { get { lock (toRead) { return toRead.Count; } } }

        public void SetParam() { }

        public void Open(object connectParam)
        {
            answers = new BlockingCollection<byte[]>();
            answerThread = new Thread(deliverAnswers) { IsBackground = true, Name = "SmPce1Stub" };
            IsOpen = true;
            answerThread.Start();
        }

        public void Close()
        {
            IsOpen = false;
            answers.CompleteAdding();
        }

        public void Dispose() { }

        public int Read(byte[] buf, int offset, int count)
        {
            lock (toRead)
            {
                int n = Math.Min(count, toRead.Count);
                toRead.CopyTo(0, buf, offset, n);
                toRead.RemoveRange(0, n);
                return n;
            }
        }

        /// <summary>
        /// PCからのバイト列を受け取り、揃ったフレームに応答する
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            List<AbsSerialDataReceivedEventArgs> frames = new List<AbsSerialDataReceivedEventArgs>();
            lock (written)
            {
                for (int i = 0; i < count; i++)
                {
                    written.Add(buffer[offset + i]);
                }
                byte[] bytes = written.ToArray();
                int pos = 0;
                int consumed;
                while (pos < bytes.Length)
                {
                    AbsSerialDataReceivedEventArgs frame = DataLinksFrame.Decode(bytes, pos, bytes.Length - pos, out consumed);
                    if (consumed == 0)
                    {
                        break;
                    }
                    pos += consumed;
                    if (frame.Result == SerialDataReceivedResult.Success)
                    {
                        frames.Add(frame);
                    }
                }
                written.RemoveRange(0, pos);
            }
            foreach (AbsSerialDataReceivedEventArgs frame in frames)
            {
                if (!Responds)
                {
                    continue;
                }
                lock (this)
                {
                    handle(frame.ControlInfo, frame.ReceiveData);
                }
            }
        }
        #endregion

        /// <summary>
        /// PCへフレームを送る(送った順にポートのスレッドで届く)
        /// </summary>
        public void Answer(byte controlInfo, params byte[] data)
        {
            if (IsOpen)
            {
                answers.Add(DataLinksFrame.Encode(controlInfo, data, data.Length));
            }
        }

        private void deliverAnswers()
        {
            BlockingCollection<byte[]> queue = answers;
            foreach (byte[] frame in queue.GetConsumingEnumerable())
            {
                // 応答は38400bps(10ビット/バイト)の回線で送るのと同じ時間をかけて届く
                Thread.Sleep(Math.Max(1, frame.Length * 10 * 1000 / 38400));
                lock (toRead)
                {
                    toRead.AddRange(frame);
                }
                if (IsOpen && DataReceived != null)
                {
                    DataReceived(this, EventArgs.Empty);
                }
            }
        }

        private void handle(byte controlInfo, byte[] d)
        {
            switch (controlInfo)
            {
                case 0x03: // プロトコルモード設定(運転モードの問い合わせを兼ねる)
                    ProtocolMode = (byte)(d[0] & 0x40);
                    OperationalMode = (byte)(d[0] & 0x20);
                    if (ProtocolMode == 0x40 && OperationalMode == 0x00)
                    {
                        PCAppliSlotNo = (byte)(d[0] & 0x1F);
                    }
                    Answer(0x23, (byte)(OperationalMode == 0x20 ? 0x10 : 0x00));
                    break;
                case 0x04: // プロトコルモード問い合わせ
                    Answer(0x24, (byte)(0x80 | ProtocolMode | OperationalMode | (PCAppliSlotNo & 0x1F)));
                    break;
                case 0x06: // 通信先スロット番号
                    TargetSlotNo = d[0];
                    Answer(0x26, 0x00);
                    break;
                case 0x0E: // 通信モード切替(更新モードへ)
                    IsUpdateMode = true;
                    ProtocolMode = 0x40;
                    Answer(0x2E, 0x00);
                    break;
                case 0x10: // リセット
                    ProtocolMode = 0x00;
                    IsPowerLimitUnlocked = false;
                    Answer(0x30, 0x00);
                    break;
                case 0x18: // LED消灯
                case 0x19: // LED点灯
                    IsLedOn = controlInfo == 0x19;
                    Answer((byte)(controlInfo | 0x20), 0x00);
                    break;
                case 0x1A: // 1:パワーリミット解除/左側情報 3:右側情報 0,2:PCEパワー情報
                    byte kind = d.Length > 0 ? d[0] : (byte)0;
                    if (kind == 1)
                    {
                        IsPowerLimitUnlocked = true;
                    }
                    Answer(0x3A, kind, (kind == 0 || kind == 2) ? PowerStatus : (byte)0x00);
                    break;
                case 0x1B: // 使用中スロット番号(32ビットのビットマップ)
                    byte[] map = new byte[4];
                    foreach (byte slot in UsedSlots)
                    {
                        map[slot / 8] |= (byte)(1 << (slot % 8));
                    }
                    Answer(0x3B, map);
                    break;
                case 0x1C: // スーパーキャパシタ電圧レベル
                    Answer(0x3C, BitConverter.GetBytes(SuperCapacitorLevel));
                    break;
                case 0x1D: // PnP電波探索
                    PnPRetryCount++;
                    Answer(0x3D, 0x00, 0x00);
                    break;
                case 0x48: // ユニットコマンド
                    UnitCommand?.Invoke(this, d);
                    break;
                case 0x0B: // ファームウェア転送(データパケット/転送開始要求)
                    bootLoaderOf(controlInfo)?.firmwareTransfer(d, this);
                    break;
                default:
                    if ((controlInfo & 0x80) != 0)
                    {
                        bootLoaderOf(controlInfo)?.bootLoader(controlInfo, d, this);
                    }
                    break;
            }
        }

        /// <summary>
        /// ブートローダコマンドの相手。応答しない(抜かれた)ユニットのブートローダならnull
        /// </summary>
        private SmPce1Stub bootLoaderOf(byte controlInfo)
        {
            SmPce1Stub target = ((controlInfo & 0x01) == 0 && UnitBootLoader != null ? UnitBootLoader(TargetSlotNo) : null) ?? this;
            return target.Responds ? target : null;
        }

        /// <summary>
        /// データパケット[番号, 0x02, 0x00, データ64, チェックサム, DataIndex(2)]を預かり、
        /// 転送開始要求[番号, 0x03, 対象番号]で転送完了通知とチェックサムのACK/NAKを返す
        /// </summary>
        private void firmwareTransfer(byte[] d, SmPce1Stub port)
        {
            if (d[1] == 0x02)
            {
                pendingBlocks[d[0]] = d;
                return;
            }
            if (d[1] != 0x03)
            {
                return;
            }
            port.Answer(0x2B, d[0], 0xC0, d[2]);
            byte[] block;
            if (!pendingBlocks.TryGetValue(d[2], out block))
            {
                return;
            }
            byte sum = 0;
            for (int i = 3; i < 0x43; i++)
            {
                sum += block[i];
            }
            if (sum != block[0x43])
            {
                port.Answer(0xA8, DataLinksFirmware.Nak, 0x05);
                return;
            }
            for (int i = 0; i < 64; i++)
            {
                Memory[WriteAddress + i] = block[3 + i];
            }
            WriteAddress += 64;
            WrittenBlockCount++;
            if (block[0x44] != 0 || block[0x45] != 0)
            {
                // DataIndex付き(DCAS2i)はACKにDataIndexを付ける
                port.Answer(0xA8, DataLinksFirmware.Ack, block[0x44], block[0x45]);
            }
            else
            {
                // DataIndexなし(DCAS)はブロック毎にACKを2回返す
                port.Answer(0xA8, DataLinksFirmware.Ack, 0x00);
                port.Answer(0xA8, DataLinksFirmware.Ack, 0x00);
            }
        }

        /// <summary>
        /// 書き込まれたイメージのバージョン。イメージの組み込み情報(0x10〜)に続く
        /// 0x16〜0x18([メジャー&lt;&lt;4|マイナー, サブマイナー, リビジョン])から読む(この代役の取り決め)。
        /// </summary>
        private byte[] writtenVersion()
        {
            int start = Memory.Count != 0 ? Memory.Keys.First() : 0;
            Func<int, byte> at = i => { byte b; return Memory.TryGetValue(start + i, out b) ? b : (byte)0xFF; };
            return new byte[] { (byte)(at(0x16) >> 4), (byte)(at(0x16) & 0x0F), at(0x17), at(0x18) };
        }

        /// <summary>
        /// ブートローダコマンド[コード, パラメータ]
        /// </summary>
        private void bootLoader(byte controlInfo, byte[] d, SmPce1Stub port)
        {
            List<byte> reply = new List<byte> { DataLinksFirmware.Ack };
            switch (d[0])
            {
                case DataLinksFirmware.Codes.FirmUp:
                    if (!IsUpdateMode)
                    {
                        return; // アプリ動作中はブートローダが応答しない
                    }
                    break;
                case DataLinksFirmware.Codes.PrepareUpdate:
                    // 更新前処理でブートローダに入り、リセットまで留まる(途中で失敗すればブートローダのまま)
                    IsUpdateMode = true;
                    goto case DataLinksFirmware.Codes.UpdateStart;
                case DataLinksFirmware.Codes.UpdateStart:
                    Memory.Clear();
                    pendingBlocks.Clear();
                    break;
                case DataLinksFirmware.Codes.WriteAddress:
                    WriteAddress = d[1] | (d[2] << 8) | (d[3] << 16);
                    break;
                case DataLinksFirmware.Codes.UpdateData:
                    int address = d[1] | (d[2] << 8) | (d[3] << 16);
                    for (int i = 4; i < d.Length; i++)
                    {
                        Memory[address + i - 4] = d[i];
                    }
                    break;
                case DataLinksFirmware.Codes.EndUpdate:
                    EndUpdateCheckSum = d[1];
                    if (d.Length > 2 && d[2] == 1)
                    {
                        // ブートパッチはブートローダ自身に入り、ブートローダのバージョンが変わる
                        BootLoaderVersion = writtenVersion();
                        Memory.Clear();
                    }
                    break;
                case DataLinksFirmware.Codes.Reset:
                    if ((controlInfo & 0x01) != 0 || port != this)
                    {
                        // 書き込まれたイメージで起動する(装置自身も、ユニットも)
                        IsUpdateMode = false;
                        if (Memory.Count != 0)
                        {
                            FirmwareVersion = writtenVersion();
                        }
                    }
                    break;
                case DataLinksFirmware.Codes.BootLoaderVersion:
                    reply.AddRange(BootLoaderVersion);
                    reply.Add(SubstrateNo);
                    break;
                case DataLinksFirmware.Codes.GetUnitNo:
                    reply.Add(SeriesNo);
                    reply.Add(UnitNo);
                    break;
                case DataLinksFirmware.Codes.NoticeUnitNo:
                    SeriesNo = d[1];
                    UnitNo = d[2];
                    break;
                case DataLinksFirmware.Codes.GetSerialNo:
                    reply.AddRange(SerialNo);
                    break;
                case DataLinksFirmware.Codes.NoticeSerialNo:
                    SerialNo = new byte[d.Length - 1];
                    Array.Copy(d, 1, SerialNo, 0, SerialNo.Length);
                    break;
                case DataLinksFirmware.Codes.WritePage:
                    break;
                case DataLinksFirmware.Codes.FirmwareVersion:
                    reply.AddRange(FirmwareVersion);
                    break;
                default:
                    reply = new List<byte> { DataLinksFirmware.Nak, 0x01 };
                    break;
            }
            if ((controlInfo & 0x08) != 0)
            {
                port.Answer((byte)(controlInfo | 0x20), reply.ToArray());
            }
        }
    }
}
