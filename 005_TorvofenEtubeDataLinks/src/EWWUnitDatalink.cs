/*
 * Sends unit commands to an EWW unit in a slot, for its diagnosis test and for BLE settings.
 * DiagnosisWirelessFunctionCheck starts or ends the test with a TestSetParams value.
 * WaitWirelessFunctionCheckSuccessCommand then polls UnitCommandCacheManager for the unit's later
 * success notice. The BLE methods read or write the device name in two six-byte parts, write a
 * passkey, or send a reset. Each command goes through
 * EtubeDataLinksUnitCommand.SendReceiveUnitCommand, and a method reports success only for an OK
 * result.
 */
using System;
using System.Text;
using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public class EWWUnitDataLink
    {
        /// <summary>
        /// EWW診断 開始・終了指示
        /// </summary>
        public static class TestSetParams
        {
            /// <summary>
            /// 開始
            /// </summary>
            public const byte Start = (byte)1;
            /// <summary>
            /// 終了
            /// </summary>
            public const byte Finish = (byte)4;
            /// <summary>
            /// 開始 表示切替用
            /// </summary>
            public const byte Start_HyouziKirikae = (byte)6;
            /// <summary>
            /// 終了 表示切替用
            /// </summary>
            public const byte Finish_HyouziKirikae = (byte)7;
        }
        /// <summary>
        /// EWW診断 開始・終了応答
        /// </summary>
        public static class TestSetReplyParams
        {
            /// <summary>
            /// 開始 受信成功
            /// </summary>
            public const byte StartAccepted = 1;
            /// <summary>
            /// 終了 受信成功
            /// </summary>
            public const byte FinishAccepted = 4;
            /// <summary>
            /// 開始 受信成功 表示切替用
            /// </summary>
            public const byte Start_HyouziKirikaeAccepted = 6;
            /// <summary>
            /// 終了 受信成功 表示切替用
            /// </summary>
            public const byte Finish_HyouziKirikaeAccepted = 7;
            /// <summary>
            /// 診断成功通知
            /// </summary>
            public const byte Success = 5;
        }

        /// <summary>
        /// Sends command 50/80 with one test byte. It returns true only if the OK reply echoes that
        /// byte, so Start (1) expects StartAccepted (1) and Finish_HyouziKirikae (7) expects 7.
        /// </summary>
        public static bool DiagnosisWirelessFunctionCheck(byte slotNo, byte param)
        {
            byte[] sendParam = new[] { param };
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo,
                            50,
                            80,
                            sendParam)
                .SetCommandName("PCA_TEST_SET")
                .SetReplyParamLength(1)
                .SetSendDataParamReader(
                    (paramData) =>
                    {
                        // The log shows the first send byte in hex, so Finish (4) appears as
                        // "0x04".
                        return new string[] {"test_command", string.Format("0x{0:X2}", paramData[0])};
                    }
                );

            var response = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return response.Result == CommunicationResult.ResponseOK &&
                   response.Parameters[0] == param;

        }

        /// <summary>
        /// Polls the shared command cache for message 50/82 until timeoutMillis has passed; no slot
        /// is involved. Each Fetch gets only the time left, so with 3000 and 1200 ms already spent
        /// the next fetch waits at most 1800.
        /// </summary>
        public static bool WaitWirelessFunctionCheckSuccessCommand(int timeoutMillis)
        {
            var expireTime = DateTime.Now.AddMilliseconds(timeoutMillis);
            while (true)
            {
                var remainingTime = expireTime.Subtract(DateTime.Now);
                // Only a negative remainder ends the loop with false. A remainder of zero still
                // makes one more fetch.
                if (remainingTime.TotalMilliseconds < 0)
                {
                    break;
                }

                AbsSerialDataReceivedEventArgs arg = UnitCommandCacheManager.Instance
                    .Fetch((byte)50,
                        (byte)82,
                        (int)remainingTime.TotalMilliseconds);

                var receivedSuccess =
                    arg != null && arg.Result == SerialDataReceivedResult.Success;
                // Null, failed, too-short or mismatched entries are skipped and the loop keeps
                // waiting. Index 1 must repeat 82, and index 2 holds the result byte.
                if (receivedSuccess && 2 < arg.ReceiveData.Length &&
                    arg.ReceiveData[1] == 82)
                {
                    // Any other result byte returns false at once instead of waiting for the
                    // deadline, for example a StartAccepted echo (1).
                    return arg.ReceiveData[2] ==
                           TestSetReplyParams.Success;
                }
            }
            return false;
        }

        /// <summary>
        /// flg picks the part: true reads name part 1 with opcode 20, and false reads part 2 with
        /// opcode 28. Both use command 64 with no parameters and expect a six-byte reply.
        /// </summary>
        public static bool GetBLEContents(byte slotNo, out byte[] currentBLE, bool flg)
        {
            // Preset so the out value is six zero bytes when the command does not return OK.
            currentBLE = new byte[6];

            string commandName = null;


            byte opCode = 0x00;

            if (flg)
            {
                opCode = 20;
                commandName = "DCC_CMD_RF_BLE_DEVICENAME1_GET";
            }
            else
            {
                opCode = 28;
                commandName = "DCC_CMD_RF_BLE_DEVICENAME2_GET";
            }


            UnitCommandSetting setting = UnitCommandSetting
                    .Make(slotNo, 64, opCode, new byte[0])
                    .SetCommandName(commandName)
                    .SetReplyParamLength(6)
                    .RemoveLogOutputTimings(CommunicationResult.ResponseOK);

            UnitCommandReply response = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);


            if (response.Result == CommunicationResult.ResponseOK)
            {
                // On OK the reply parameter array replaces the preset buffer. It is decoded as
                // UTF-8 only for the log line.
                currentBLE = response.Parameters;

                string returnParam = System.Text.Encoding.UTF8.GetString(currentBLE);
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "BLE", returnParam);

            }

            return response.Result == CommunicationResult.ResponseOK;
        }

        /// <summary>
        /// Splits data across two writes. true sends characters 0 to 5 with opcode 16, and false
        /// sends characters 6 onward with opcode 24, each copied into a six-byte payload padded
        /// with zeros. Example: "ABCDEFGH" sends "ABCDEF" as part 1, and "GH" plus four zero bytes
        /// as part 2.
        /// </summary>
        public static bool SetBLEContents(byte slotNo, string data, bool flg)
        {
            byte[] sendDeviceName = new byte[6];
            byte[] createBLE = new byte[6];
            byte opCode = 0x00;
            string commandName = string.Empty;

            if (flg)
            {
                // A shorter string is encoded whole, and the rest of sendDeviceName stays zero.
                if (data.Length < 6)
                {
                    createBLE = Encoding.UTF8.GetBytes(data.Substring(0, data.Length));
                }
                else
                {
                    createBLE = Encoding.UTF8.GetBytes(data.Substring(0, 6)); //6byteまでに制限
                }              

                opCode = 16;
                commandName = "DCC_CMD_RF_BLE_DEVICENAME1_SET_C";
            
                Array.Copy(createBLE, 0, sendDeviceName, 0, createBLE.Length);

            }//flgがfalseならbyte配列7からのデータを送信
            else
            {
                // With six characters or fewer, part 2 is still written, as a payload of six zero
                // bytes.
                if (data.Length > 6)
                {
                    createBLE = Encoding.UTF8.GetBytes(data.Substring(6, data.Length - 6));

                    Array.Copy(createBLE, 0, sendDeviceName, 0, createBLE.Length);
                }
                opCode = 24;
                commandName = "DCC_CMD_RF_BLE_DEVICENAME2_SET_C";
            }

            UnitCommandSetting setting = UnitCommandSetting
                .Make(slotNo, 64, opCode, sendDeviceName)
                .SetCommandName(commandName)
                .SetSendDataParamReader(
                    (paramData) =>
                    {
                        // Only the first payload byte is logged, in hex.
                        return new string[] {"EWW_BLE_contents", string.Format("0x{0:X2}", paramData[0])};
                    }
                );

            var response = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return response.Result == CommunicationResult.ResponseOK;
        }

        /// <summary>
        /// Encodes the whole string as UTF-8 and sends it as the parameters of command 64/8, so the
        /// payload length follows the encoded string.
        /// </summary>
        public static bool SetPassKeyContents(byte slotNo, string data)
        {
            byte[] sendPasskey = new byte[6];

            sendPasskey = Encoding.UTF8.GetBytes(data);

            UnitCommandSetting setting = UnitCommandSetting
                .Make(slotNo, 64, 8, sendPasskey)
                .SetCommandName("DCC_CMD_RF_BLE_PASSKEY_SET")
                .SetSendDataParamReader(
                    (paramData) =>
                    {
                        return new string[] { "EWW_PASSKEY_contents", string.Format("0x{0:X2}", paramData[0]) };
                    }
                );

            var response = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return response.Result == CommunicationResult.ResponseOK;
        }

        /// <summary>
        /// Sends command 64/32 with an empty parameter list. The log reader prints a fixed 0x00
        /// because there is no payload byte to show.
        /// </summary>
        public static bool SetBLEReset(byte slotNo)
        {
            byte[] sendResetData = new byte[0];

            //reset命令送信
            UnitCommandSetting setting = UnitCommandSetting
                .Make(slotNo, 64, 32, sendResetData)
                .SetCommandName("DCC_CMD_RF_RESET_SET")
                .SetSendDataParamReader(
                    (paramData) =>
                    {
                        return new string[] { "EWW_BLE_IC_Resets", string.Format("0x{0:X2}", 0x00) };
                    }
                );

            var response = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return response.Result == CommunicationResult.ResponseOK;
        }

    }
}                   
