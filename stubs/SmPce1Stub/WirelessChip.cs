// Stand-in for the wireless chip (nRF) of a unit with wireless chip firmware; it is not the chip.
// It answers the chip-version query (DCC_CMD_RF_FWVER_GET_C) from its own versions and takes the
// DFU write that 005's NrfWrite sends as unit commands: commands 0xF0 [seq, op, ...] and data packets
// 0xF8 [seq, 7 bytes], answered with 0xF2 0x00 frames (0x10 op 0x01 for a command, 0x11 with the
// received byte count every few packets, 0x10 0x03 0x01 once the announced size is in). Validation
// checks the CRC-16 sent with the initialize command; activation boots the image, whose version is
// held at 0x16..0x18 ([major<<4|minor, sub-minor, revision]; a soft device's FWID at 0x16..0x17,
// little-endian), as a unit's bootloader reads a written image.
using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.SMPCE1COM;

namespace Torvofen.Stubs
{
    /// <summary>
    /// 模擬無線チップ
    /// </summary>
    public class SimulatedChip
    {
        /// <summary>DFUコマンドの群ID</summary>
        public const byte Command = 0xF0;
        /// <summary>DFUデータパケットの群ID</summary>
        public const byte DataPacket = 0xF8;

        /// <summary>アプリケーションのバージョン[メジャー&lt;&lt;4|マイナー, サブマイナー, リビジョン]</summary>
        public byte[] ApplicationVersion { get; set; } = { 0x42, 0, 0 };
        /// <summary>ブートローダのバージョン</summary>
        public byte[] BootLoaderVersion { get; set; } = { 0x42, 0, 0 };
        /// <summary>ソフトデバイスのFWID(リトルエンディアン、照合表でバージョンになる)</summary>
        public byte[] SoftDeviceId { get; set; } = { 0xA8, 0x00 };
        /// <summary>受け取ったイメージ</summary>
        public List<byte> Image { get; } = new List<byte>();

        private byte dfuType;
        private int imageSize;
        private ushort crc;
        private byte notifyEvery;
        private int packets;

        /// <summary>
        /// バージョン問い合わせ(項目 0x01/0x05: ソフトデバイスのFWID、0x04: ブートローダ、ほか: アプリケーション)
        /// </summary>
        internal byte[] Versions(byte item)
        {
            byte[] version = item == 0x01 || item == 0x05 ? SoftDeviceId : item == 0x04 ? BootLoaderVersion : ApplicationVersion;
            return version.Concat(new byte[4]).Take(4).ToArray();
        }

        /// <summary>
        /// DFUのコマンドとデータパケット[群ID, シーケンス番号, ...]に答える(答えのフレームの並び)
        /// </summary>
        internal List<byte[]> Dfu(byte[] p)
        {
            var replies = new List<byte[]>();
            if (p[0] == DataPacket)
            {
                Image.AddRange(p.Skip(2).Take(7));
                packets++;
                if (notifyEvery != 0 && packets % notifyEvery == 0)
                {
                    replies.Add(new byte[] { 0xF2, 0x00, 0x11 }.Concat(BitConverter.GetBytes(Image.Count)).ToArray());
                }
                if (Image.Count >= imageSize && Image.Count - 7 < imageSize)
                {
                    replies.Add(new byte[] { 0xF2, 0x00, 0x10, 0x03, 0x01 });
                }
                return replies;
            }
            byte op = p[2];
            byte[] ack = { 0xF2, 0x00, 0x10, op, 0x01 };
            switch (op)
            {
                case 0x01: // DFU開始[種別, サイズ4バイト]
                    dfuType = p[3];
                    imageSize = BitConverter.ToInt32(p, 4);
                    Image.Clear();
                    packets = 0;
                    break;
                case 0x02: // 初期化[ソフトデバイスのFWID2バイト, CRC2バイト]
                    crc = BitConverter.ToUInt16(p, 5);
                    break;
                case 0x08: // 受信通知の間隔(パケット数)
                    notifyEvery = p[3];
                    break;
                case 0x07: // 受信済みサイズ
                    ack = ack.Concat(BitConverter.GetBytes(Image.Count)).ToArray();
                    break;
                case 0x04: // 検査
                    if (Image.Count < imageSize || new NordicFirmware().Crc16ccitt(0xFFFF, Image.ToArray(), imageSize) != crc)
                    {
                        return replies;
                    }
                    break;
                case 0x05: // 有効化して再起動
                    byte[] version = Image.Skip(0x16).Take(3).ToArray();
                    switch ((DfuFirmwareTypes)dfuType)
                    {
                        case DfuFirmwareTypes.SOFTDEVICE:
                            SoftDeviceId = version.Take(2).ToArray();
                            break;
                        case DfuFirmwareTypes.BOOTLOADER:
                            BootLoaderVersion = version;
                            break;
                        default:
                            ApplicationVersion = version;
                            break;
                    }
                    replies.Add(dfuType == (byte)DfuFirmwareTypes.APPLICATION ? new byte[] { 0x40, 0x40 } : new byte[] { 0x32, 0x22, 0x01 });
                    return replies;
                case 0x06: // システムリセット(アプリケーションで起動)
                    replies.Add(new byte[] { 0x40, 0x40 });
                    return replies;
                default:
                    return replies;
            }
            replies.Add(ack);
            return replies;
        }
    }
}
