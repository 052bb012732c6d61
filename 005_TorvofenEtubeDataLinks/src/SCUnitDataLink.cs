/*
 * Reads and writes settings of the unit in a given slot, with one request and reply exchange per
 * call. Every method builds a UnitCommandSetting from the slot number, two command code bytes and
 * a payload, and gives it a command name. Writes then attach a formatter that turns the payload
 * into log text, and reads state how many reply parameters they expect. The setting then goes to
 * EtubeDataLinksUnitCommand.SendReceiveUnitCommand. Each method returns true only when the reply
 * result is Success, and reads decode their out values from the reply parameters only on that
 * path. The class keeps no state between calls.
 */
using System;
using System.Text;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// SCユニット用データ通信リンク
    /// </summary>
    public class SCUnitDataLink
    {

        #region Setting

        /// <summary>
        /// 距離の表示単位を設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="distance">距離</param>
        /// <returns>结果</returns>
        public static bool SetDisplayDistanceUnit(byte slotNo, byte distance)
        {
            // The payload is the single value byte, sent as is; no range check is made here, so
            // any byte from 0x00 to 0xFF goes out.
            byte[] strWrite = new byte[] 
            { 
                distance 
            };

            // Make takes the slot, the two command code bytes and the payload. The reader lambda
            // turns the sent payload into a name and value pair for the send log, formatting byte
            // 0 as two-digit hex, so 10 is logged as "0x0A".
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x18, strWrite).SetCommandName("DCC_CMD_DSP_DISTANCE_UNIT_SET").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "distance_unit", string.Format("0x{0:X2}", paramData[0])
                });

            // Any result other than Success becomes false, so the caller cannot tell failure kinds
            // apart from the return value.
            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// 距離の表示単位を取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="distance">距離</param>
        /// <returns>结果</returns>
        public static bool GetDisplayDistanceUnit(byte slotNo, out byte distance)
        {
            // Preset so that the out value is 0 whenever the exchange fails.
            distance = 0x00;

            string name = "DCC_CMD_DSP_DISTANCE_UNIT_GET";

            // The read sends a one-byte zero payload and expects one reply parameter. In every set
            // and get pair in this class, the get's second code is the set's plus 4, here 0x18 and
            // 0x1C. Success is removed from the setting's log timings, and the success branch
            // below writes the response log itself with the decoded value.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x1C, new byte[1]).SetCommandName(name).SetReplyParamLength(1).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            // Parameters is indexed only after Success, so a failed reply is never read.
            if (reply.Result == CommunicationResult.Success)
            {
                // Byte 0 of the reply is returned unchanged as the unit code.
                distance = reply.Parameters[0];

                // ログ出力
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "distance_unit", string.Format("0x{0:X2}", distance) });
            }

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// バザーのモードを設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="buzzerMode">バザーのモード</param>
        /// <returns>结果</returns>
        public static bool SetBuzzerMode(byte slotNo, byte buzzerMode)
        {
            byte[] strWrite = new byte[] 
            { 
                buzzerMode 
            };

            // Same shape as the distance-unit write, but under command group 0x23, which the
            // buzzer read and the buzzer sound write also use.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x23, 0x00, strWrite).SetCommandName("DCC_CMD_BZR_MODE_SET").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "buzzer_mode", string.Format("0x{0:X2}", paramData[0])
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// バザーのモードを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="buzzerMode">バザーのモード</param>
        /// <returns>结果</returns>
        public static bool GetBuzzerMode(byte slotNo, out byte buzzerMode)
        {
            buzzerMode = 0x00;

            string name = "DCC_CMD_BZR_MODE_GET";

            // Reads back what the 0x23/0x00 write sets, using second code 0x04.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x23, 0x04, new byte[1]).SetCommandName(name).SetReplyParamLength(1).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                buzzerMode = reply.Parameters[0];

                // ログ出力
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "buzzer_mode", string.Format("0x{0:X2}", buzzerMode) });
            }

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ディスプレイのバックライトを設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="backLightMode">ディスプレイのバックライトのモード</param>
        /// <returns>结果</returns>
        public static bool SetBackLightMode(byte slotNo, byte backLightMode)
        {
            byte[] strWrite = new byte[] 
            { 
                backLightMode 
            };

            // Shares second code 0x00 with the buzzer-mode write; only the first code, 0x05 here
            // against 0x23 there, tells the two apart.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x00, strWrite).SetCommandName("DCC_CMD_DSP_BKLG_MODE_SET").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "back_light_mode", string.Format("0x{0:X2}", paramData[0])
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ディスプレイのバックライトを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="backLightMode">ディスプレイのバックライトのモード</param>
        /// <returns>结果</returns>
        public static bool GetBackLightMode(byte slotNo, out byte backLightMode)
        {
            backLightMode = 0x00;

            string name = "DCC_CMD_DSP_BKLG_MODE_GET";

            // Same single-byte read as the other display settings, with second code 0x04.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x04, new byte[1]).SetCommandName(name).SetReplyParamLength(1).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                backLightMode = reply.Parameters[0];

                // ログ出力
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "back_light_mode", string.Format("0x{0:X2}", backLightMode) });
            }

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ディスプレイのバックライトの照度を設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="backLightBrightness">ディスプレイのバックライトの照度</param>
        /// <returns>结果</returns>
        public static bool SetBackLightBrightness(byte slotNo, ushort backLightBrightness)
        {
            // GetBytes uses the machine byte order, which is little-endian on common hardware, so
            // 0x3C gives the two bytes 3C 00.
            byte[] strWrite = BitConverter.GetBytes(
                backLightBrightness);

            // The payload is widened to four bytes, the two value bytes followed by two zero
            // bytes, so 0x3C is sent as 3C 00 00 00.
            byte[] sendData = new byte[] { 
                strWrite[0], strWrite[1], 0x00, 0x00 
            };

            // The log shows a level label instead of the raw number. 0x14, 0x28, 0x3C and 0x50 map
            // to levels 1 to 4, and any other value, 0 included, is logged as レベル5. The label
            // affects only the log, not the bytes sent.
            string logData = string.Empty;
            switch (backLightBrightness)
            {
                case 0x14: logData = "レベル1"; break;
                case 0x28: logData = "レベル2"; break;
                case 0x3C: logData = "レベル3"; break;
                case 0x50: logData = "レベル4"; break;
                default: logData = "レベル5"; break;
            }
            // The reader ignores paramData and returns the label chosen above.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x50, sendData).SetCommandName("DCC_CMD_DSP_BKLGT_LV_SET_C").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "back_light_brightness", logData
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ディスプレイのバックライトの照度を取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="backLightBrightness">ディスプレイのバックライトの照度</param>
        /// <returns>结果</returns>
        public static bool GetBackLightBrightness(byte slotNo, out ushort backLightBrightness)
        {
            backLightBrightness = 0;

            string name = "DCC_CMD_DSP_BKLGT_LV_GET_C";

            // One reply parameter is expected, and only that byte becomes the result.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x54, new byte[1]).SetCommandName(name).SetReplyParamLength(1).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                // The single byte widens into the ushort, so the result lies in 0 to 255; 0x50
                // gives 80.
                backLightBrightness = reply.Parameters[0];

                // ログ出力
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "back_light_brightness", string.Format("0x{0:X2}", backLightBrightness) });
            }

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ディスプレイの表示言語を設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="language">ディスプレイの表示言語</param>
        /// <returns>结果</returns>
        public static bool SetDisplayLanguage(byte slotNo, byte language)
        {
            byte[] strWrite = new byte[] 
            { 
                language 
            };

            // The language number goes out as one byte with code 0x20 and is read back with 0x24.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x20, strWrite).SetCommandName("DCC_CMD_DSP_LANG_NO_SET").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "language_number", string.Format("0x{0:X2}", paramData[0])
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ディスプレイの表示言語を取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="language">ディスプレイの表示言語</param>
        /// <returns>结果</returns>
        public static bool GetDisplayLanguage(byte slotNo, out byte language)
        {
            language = 0x00;

            string name = "DCC_CMD_DSP_LANG_NO_GET";

            // Same single-byte read pattern as the other display settings.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x24, new byte[1]).SetCommandName(name).SetReplyParamLength(1).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                language = reply.Parameters[0];

                // ログ出力
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "language_number", string.Format("0x{0:X2}", language) });
            }

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// SCユニットのカスタムフォントの色を設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="fontColor">カスタムフォントの色</param>
        /// <returns>结果</returns>
        public static bool SetFontColor(byte slotNo, byte fontColor)
        {
            byte[] strWrite = new byte[] 
            { 
                fontColor
            };

            // The font color byte is written with code 0x60 under the command name ending
            // PICT_PTN_SET_C, and read back with 0x64.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x60, strWrite).SetCommandName("DCC_CMD_DSP_PICT_PTN_SET_C").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "font_color", string.Format("0x{0:X2}", paramData[0])
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// SCユニットのカスタムフォントの色を取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="fontColor">カスタムフォントの色</param>
        /// <returns>结果</returns>
        public static bool GetFontColor(byte slotNo, out byte fontColor)
        {
            fontColor = 0x00;

            string name = "DCC_CMD_DSP_PICT_PTN_GET_C";

            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x64, new byte[1]).SetCommandName(name).SetReplyParamLength(1).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                fontColor = reply.Parameters[0];

                // ログ出力
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "font_color", string.Format("0x{0:X2}", fontColor) });
            }

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ディスプレイの表示コンテンツを設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="contents">ディスプレイの表示コンテンツ</param>
        /// <returns>结果</returns>
        public static bool SetDisplayContents(byte slotNo, byte contents)
        {
            byte[] strWrite = new byte[] 
            { 
                contents 
            };

            // The contents byte is written with code 0x08 and read back with 0x0C.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x08, strWrite).SetCommandName("DCC_CMD_DSP_DISPLAY_CONTENTS_SET").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "display_contents", string.Format("0x{0:X2}", paramData[0])
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ディスプレイの表示コンテンツを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="contents">ディスプレイの表示コンテンツ</param>
        /// <returns>结果</returns>
        public static bool GetDisplayContents(byte slotNo, out byte contents)
        {
            contents = 0x00;

            string name = "DCC_CMD_DSP_DISPLAY_CONTENTS_GET";

            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x0C, new byte[1]).SetCommandName(name).SetReplyParamLength(1).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                contents = reply.Parameters[0];

                // ログ出力
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "display_contents", string.Format("0x{0:X2}", contents) });
            }

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ODOモードのクリアコマンドを送信する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="clearNo">クリアコマンド</param>
        /// <returns>结果</returns>
        public static bool SetDistanceClear(byte slotNo, byte clearNo)
        {
            // clearNo is sent as a one-byte payload in its own command group, 0x48. Nothing is
            // read back, so true means only that the unit replied with Success.
            byte[] strWrite = new byte[] 
            { 
                clearNo 
            };

            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x48, 0x00, strWrite).SetCommandName("DCC_CMD_ODOM_DISTANCE_CLR_SET").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "clear_no", string.Format("0x{0:X2}", paramData[0])
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// 時刻合わせの時刻を設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="displayTime">表示時刻</param>
        /// <returns>结果</returns>
        public static bool SetTimerDate(byte slotNo, DateTime displayTime)
        {
            // The six bytes are the year offset from 2000, then month, day, hour, minute and
            // second. The byte casts are unchecked, so a year of 2000 + n is sent as n, and years
            // outside 2000 to 2255 wrap modulo 256.
            byte[] strWrite = new byte[] 
            { 
                (byte)(displayTime.Year - 2000),
                (byte)displayTime.Month,
                (byte)displayTime.Day, 
                (byte)displayTime.Hour, 
                (byte)displayTime.Minute, 
                (byte)displayTime.Second,
            };

            // The send log lists all six payload bytes in hex, in payload order.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x4A, 0x08, strWrite).SetCommandName("DCC_CMD_TMR_DATE_ADJ_SET").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "timer_date", string.Format("0x{0:X2} 0x{1:X2} 0x{2:X2} 0x{3:X2} 0x{4:X2} 0x{5:X2}", 
                    paramData[0],
                    paramData[1],
                    paramData[2],
                    paramData[3],
                    paramData[4],
                    paramData[5])
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// 時刻合わせの時刻を取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="displayTime">表示時刻</param>
        /// <returns>结果</returns>
        public static bool GetTimerDate(byte slotNo, out DateTime displayTime)
        {
            // MinValue is what the caller gets back on any failure, including a reply that cannot
            // be parsed.
            displayTime = DateTime.MinValue;

            string name = "DCC_CMD_TMR_DATE_ADJ_GET";

            // Sends a one-byte zero payload and expects six reply parameters, in the same order
            // that the write uses.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x4A, 0x0C, new byte[1]).SetCommandName(name).SetReplyParamLength(6).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                // Rebuilds the time as text in the form "Y/M/D h:m:s", adding 2000 to byte 0. For
                // example, hour, minute and second bytes of 0x0E, 0x1E and 0x00 give "14:30:0".
                var dataCnvText = new StringBuilder();
                dataCnvText.Append((reply.Parameters[0] + 2000).ToString()); dataCnvText.Append("/");
                dataCnvText.Append(reply.Parameters[1]); dataCnvText.Append("/");
                dataCnvText.Append(reply.Parameters[2]); dataCnvText.Append(" ");
                dataCnvText.Append(reply.Parameters[3]); dataCnvText.Append(":");
                dataCnvText.Append(reply.Parameters[4]); dataCnvText.Append(":");
                dataCnvText.Append(reply.Parameters[5]);

                // TryParse uses the current culture, so the text has to fit that culture's date
                // format. Fields out of range, such as a month byte of 13, also make parsing fail.
                var rtn = DateTime.TryParse(dataCnvText.ToString(), out displayTime);

                // A parse failure returns false even though the exchange succeeded, and it skips
                // the response log; TryParse has already set displayTime to MinValue.
                if (rtn == false)
                    return false;

                // ログ出力
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "timer_date", string.Format("0x{0:X2} 0x{1:X2} 0x{2:X2} 0x{3:X2} 0x{4:X2} 0x{5:X2}" ,
                        reply.Parameters[0],
                        reply.Parameters[1],
                        reply.Parameters[2],
                        reply.Parameters[3],
                        reply.Parameters[4],
                        reply.Parameters[5])});
            }

            // Reached either after a failed exchange, giving false, or after a successful exchange
            // and parse, giving true.
            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ディスプレイ表示時刻を設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="time">ディスプレイ表示時刻[s]</param>
        /// <returns>结果</returns>
        public static bool SetDisplayTime(byte slotNo, int time)
        {
            // GetBytes on an int gives four bytes in machine order, so 300 (0x012C) becomes 2C 01
            // 00 00 on little-endian hardware.
            byte[] strWrite = BitConverter.GetBytes(
                time);

            // The log shows the decimal value of time, not the payload bytes.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x40, strWrite).SetCommandName("DCC_CMD_DSP_TIME_SET_C").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "display_time", time.ToString()
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// ディスプレイ表示時刻を取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="time">ディスプレイ表示時刻[s]</param>
        /// <returns>结果</returns>
        public static bool GetDisplayTime(byte slotNo, out int time)
        {
            time = 0;

            string name = "DCC_CMD_DSP_TIME_GET";

            // Expects two reply parameters, which are read below as one 16-bit value.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x44, new byte[1]).SetCommandName(name).SetReplyParamLength(2).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                // ToInt16 reads reply bytes 0 and 1 as a signed 16-bit value in machine order. The
                // bytes 2C 01 give 300, and any value from 0x8000 upward comes out negative.
                time = BitConverter.ToInt16(reply.Parameters, 0);

                // ログ出力
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "display_time", time.ToString() });
            }

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// DCCのSWの押下状態を設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="ctdState">DCCの押下状態</param>
        /// <param name="fSusState">前輪DCCの押下状態</param>
        /// <param name="rSusState">後輪DCCの押下状態</param>
        /// <returns>结果</returns>
        public static bool SetSusState(byte slotNo, byte ctdState, byte fSusState, byte rSusState)
        {
            // The four-byte payload holds the overall state, the front state and the rear state,
            // followed by a fixed 0xFF in the last byte.
            byte[] strWrite = new byte[4];
            strWrite[0] = ctdState;
            strWrite[1] = fSusState;
            strWrite[2] = rSusState;
            strWrite[3] = 0xFF;

            // The send log reports only byte 1, the front state.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x20, 0x08, strWrite).SetCommandName("DCC_CMD_CMN_SUS_MODE_DEF_SET").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "SUS_State", string.Format("0x{0:X2}", paramData[1])
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        ///  DCCのSWの押下状態を取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="fSusState"> 前輪DCCの押下状態</param>
        /// <param name="rSusState">後輪DCCの押下状態</param>
        /// <param name="mode">取得モード</param>
        /// <returns>结果</returns>
        public static bool GetSusStat(byte slotNo, out byte fSusState, out byte rSusState, byte mode)
        {
            fSusState = 0x00;
            rSusState = 0x00;

            // This read carries the mode in byte 0 followed by three zeros, where the other reads
            // send a single zero byte.
            byte[] strWrite = new byte[4];
            strWrite[0] = mode;
            strWrite[1] = 0x00;
            strWrite[2] = 0x00;
            strWrite[3] = 0x00;
            string name = "DCC_CMD_CMN_SUS_MODE_DEF_GET";

            // Expects four reply parameters.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x20, 0x0C, strWrite).SetCommandName(name).SetReplyParamLength(4).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                // Only bytes 1 and 2 are used, matching the front and rear positions of the write
                // payload; reply bytes 0 and 3 are ignored.
                fSusState = reply.Parameters[1];
                rSusState = reply.Parameters[2];

                // ログ出力
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "SUS_FState", string.Format("0x{0:X2}", fSusState) });
                // Front and rear are logged as two separate response entries under the same
                // command name.
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, name,
                    new string[] { "SUS_RState", string.Format("0x{0:X2}", rSusState) });
            }

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// バザーのサウンドを設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="soundPatern">パターン選択　サウンド</param>
        /// <returns>结果</returns>
        public static bool SetBuzzerSound(byte slotNo, byte soundPatern)
        {
            byte[] strWrite = new byte[] 
            { 
                soundPatern 
            };

            // The sound pattern byte is sent with code 0x08 in the 0x23 group; there is no read
            // counterpart here.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x23, 0x08, strWrite).SetCommandName("DCC_CMD_BZR_SOUND_SET").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "buzzer_sound", string.Format("0x{0:X2}", paramData[0])
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// システムステータスを取得する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="isError">IsError</param>
        /// <returns>结果</returns>
        public static bool GetErrState(byte slotNo, out bool isError)
        {
            // isError stays false on failure, so check the false return value before trusting
            // isError.
            isError = false;

            // Four reply parameters are expected, and the only thing that matters about them is
            // whether each is zero.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x05, 0x5C, new byte[1]).SetCommandName("DCC_CMD_DSP_ERR_STATE_GET_C").SetReplyParamLength(4).
                RemoveLogOutputTimings(CommunicationResult.Success);

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                byte[] parameter = reply.Parameters;

                // Any non-zero byte marks an error: 00 00 01 00 gives true, all zeros give false,
                // and an empty reply leaves false. The loop does not stop early, which does not
                // change the result.
                foreach (byte data in parameter)
                {
                    if (data != 0x00)
                    {
                        isError = true;
                    }
                }
            }
            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// バックアップログのクリアを実行する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <returns>结果</returns>
        public static bool ClearBackUpLog(byte slotNo)
        {
            // The clear request carries a single zero byte, and "Backup Clear" is the command name
            // that the send log shows.
            byte[] strWrite = new byte[] {0x00};

            // The command uses its own pair of codes, 0x32 and 0x78, and, like the other writes,
            // reports only whether the reply was Success.
            UnitCommandSetting setting =
                UnitCommandSetting.Make(slotNo, 0x32, 0x78, strWrite).SetCommandName("Backup Clear").
                 SetSendDataParamReader(paramData => new string[] 
                { 
                    "backup_clear", string.Format("0x{0:X2}", paramData[0])
                });

            UnitCommandReply reply =
                EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }
        #endregion
    }
}
