using System;
using System.Linq;
using System.Reflection;

using Commons.Attributes;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Renesas マイコン用通信コマンド定義。
    /// </summary>
    public static class RenesasMicomCommandDefine
    {
        /// <summary>
        /// ユニット種別。
        /// </summary>
        public enum UnitKind
        {
            /// <summary>
            /// ディスプレイユニット。
            /// </summary>
            DU,

            /// <summary>
            /// スイッチコントロールユニット。
            /// </summary>
            SC
        }

        /// <summary>
        /// Minimum DU bootloader version tied to the speedup (version 2) protocol.
        /// </summary>
        public static readonly Torvofen.EtubeCommons.BootloaderVersion SpeedupDuBlVersion = new BootloaderVersion(2, 0, 2, 0);

        public static readonly Torvofen.EtubeCommons.BootloaderVersion SpeedupScBlVersion = new BootloaderVersion(2, 0, 0, 0);

        /// <summary>
        /// デバイス通信エラーコード。
        /// </summary>
        public enum ErrorCodes : byte
        {
            /// <summary>
            /// 未定義のコマンド。
            /// </summary>
            [Description("Unexpected command")]
            UnexpectedCommand = 1,

            /// <summary>
            /// 不連続なシーケンス番号。
            /// </summary>
            [Description("Nonsequential sequence number")]
            NonSequentialSequenceNo = 2,

            /// <summary>
            /// ROM書込エラー。
            /// </summary>
            [Description("ROM write error")]
            RomWriteError = 3,

            /// <summary>
            /// ROM消去エラー。
            /// </summary>
            [Description("ROM erase error")]
            RomEraseError = 4,

            /// <summary>
            /// チェックサム不正。
            /// </summary>
            [Description("Checksum is mismatched.")]
            CheckSumMismatch = 5,

            /// <summary>
            /// トータルチェックサム不正。
            /// </summary>
            [Description("Total checksum is mismatched.")]
            TotalCheckSumMismatch = 6,

            /// <summary>
            /// ROMイメージファイルのサイズ不正。
            /// </summary>
            [Description("Invalid ROM image size.")]
            InvalidRomImageSize = 7,

            /// <summary>
            /// ROMイメージファイルのID不正。
            /// </summary>
            [Description("Invalid ROM image ID.")]
            InvalidRomImageId = 8,

            /// <summary>
            /// データバッファ枯渇。
            /// </summary>
            [Description("Data buffer has exhausted.")]
            DataBufferExhausted = 10,

            /// <summary>
            /// SC製造番号情報なし。
            /// </summary>
            [Description("Serial number not found.")]
            SerialNumberNotFound = 11,

            /// <summary>
            /// Writeアドレス範囲外。
            /// </summary>
            [Description("Out of range write address.")]
            OutOfRangeWriteAddress = 13
        }

        /// <summary>
        /// ブートローダコマンドコード。
        /// </summary>
        public static class BootloaderCommandCodes
        {
            /// <summary>
            /// 開始。
            /// </summary>
            public const byte Start = 0x21;

            /// <summary>
            /// ファームウェアバージョン取得。
            /// </summary>
            public const byte FirmVer = 0x22;

            /// <summary>
            /// 許可消去ブロック数。
            /// </summary>
            public const byte EraseCnt = 0x23;

            /// <summary>
            /// 書込み開始アドレス指定。
            /// </summary>
            public const byte WriteAddressSet = 0x24;

            /// <summary>
            /// チェックサム値。
            /// </summary>
            public const byte CheckSum = 0x25;

            /// <summary>
            /// チェックサム値クリア。
            /// </summary>
            public const byte ClearCheckSum = 0x26;

            /// <summary>
            /// 終了。
            /// </summary>
            public const byte Finish = 0x27;

            /// <summary>
            /// リセット。
            /// </summary>
            public const byte Reset = 0x28;

            /// <summary>
            /// SC製造番号取得(下位３バイト)。
            /// </summary>
            public const byte SerialNumberLow = 0x29;

            /// <summary>
            /// SC製造番号取得(上位１バイト)。
            /// </summary>
            public const byte SerialNumberHigh = 0x2A;

            /// <summary>
            /// ブートローダバージョン取得。
            /// </summary>
            public const byte BootVer = 0x41;

            /// <summary>
            /// 全コマンド共通の正常応答コード。
            /// </summary>
            public const byte NormalResponse = 0x31;

            /// <summary>
            /// 全コマンド共通の異常応答コード。
            /// </summary>
            public const byte ErrorResponse = 0x32;

            /// <summary>
            /// FirmVerの正常応答コード。
            /// </summary>
            public const byte FirmVerResponse = 0x33;

            /// <summary>
            /// EraseCntの正常応答コード。
            /// </summary>
            public const byte EraseCntResponse = 0x34;

            /// <summary>
            /// SerialNumberLowの正常応答コード。
            /// </summary>
            public const byte SerialNumberLowResponse = 0x35;

            /// <summary>
            /// SerialNumberHighの正常応答コード。
            /// </summary>
            public const byte SerialNumberHighResponse = 0x36;

            /// <summary>
            /// BootVerの正常応答コード。
            /// </summary>
            public const byte BootVerResponse = 0x51;
        }


        /// <summary>
        /// エラーコードの説明文を取得します。
        /// </summary>
        /// <param name="errorCode"><see cref="ErrorCodes"/>の値。</param>
        /// <returns>エラーコードの説明文。</returns>
        public static string GetDescription(ErrorCodes errorCode)
        {
            // A byte outside the defined values turns into a numeric string, so no member is found
            // and null is returned.
            var member = typeof(ErrorCodes).GetMember(errorCode.ToString()).FirstOrDefault();
            if (member != null)
            {
                  var attribute = member.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
                if (attribute != null)
                {
                    return attribute.Description;
                }
            }

            return null;
        }

        /// <summary>
        /// エラーコードの説明文を取得します。
        /// </summary>
        /// <param name="errorCode">実行結果。</param>
        /// <returns>エラーコードの説明文。</returns>
        public static string GetDescription(byte errorCode)
        {
            try
            {
                // Enum.ToObject does not throw for undefined values such as 9 or 12, so those
                // reach the lookup above and give null, not "Unknown error".
                var ec = (ErrorCodes)Enum.ToObject(typeof(ErrorCodes), (int)errorCode);
                return GetDescription(ec);
            }
            catch
            {
                return "Unknown error";
            }
        }

        /// <summary>
        /// フラッシュ用コマンドＩＤ。
        /// </summary>
        public static class CommandIds
        {
            /// <summary>
            /// コマンドパケット用コマンドＩＤ(上限)。
            /// </summary>
            public const byte CommandPacketUpper = 0xff;

            /// <summary>
            /// コマンドパケット用コマンドＩＤ(下限)。
            /// </summary>
            public const byte CommandPacketLower = 0;

            /// <summary>
            /// データパケット用コマンドＩＤ(上限)。
            /// </summary>
            public const byte DataPacketUpper = 0xff;

            /// <summary>
            /// データパケット用コマンドＩＤ(下限)。
            /// </summary>
            public const byte DataPacketLower = 8;

            /// <summary>
            /// コマンドパケット応答用コマンドＩＤ(上限)。
            /// </summary>
            public const byte CommandPacketReplyUpper = 0xff;

            /// <summary>
            /// コマンドパケット応答用コマンドＩＤ(下限)。
            /// </summary>
            public const byte CommandPacketReplyLower = 0x02;
        }

        /// <summary>
        /// フラッシュ用コマンドＩＤ (バージョン2)。
        /// </summary>
        public static class CommandIdsV2
        {
            /// <summary>
            /// コマンドパケット送信用コマンドＩＤ。
            /// </summary>
            public const byte CommandPacket = 0xF0;

            /// <summary>
            /// データパケット送信用コマンドＩＤ。
            /// </summary>
            public const byte DataPacket = 0xF8;

            /// <summary>
            /// コマンドパケット応答用コマンドＩＤ。
            /// </summary>
            public const byte CommandPacketReply = 0xF2;
        }
    }
}
