/*
 * Builds Renesas bootloader commands and firmware data packets and sends them over one of two
 * framings chosen by isSpeedup. Without speedup the bytes go out as a unit command (slot 0, group
 * 0xFF, command ID 0 for commands or 8 for data) through EtubeDataLinksUnitCommand, and replies
 * are parsed as RenesasCommandReply. With speedup they are prefixed with 0 and 0xF0 or 0xF8, sent
 * with control info 0x48 through the EtubeDataLinksMain data link, and parsed as
 * RenesasCommandReplyV2. Each public command method fixes three parameter bytes and the expected
 * normal reply code, then hands off to the eight-argument SendReceiveRenesasFirmUpCommand, which
 * pads, frames, sends and logs error replies.
 */
using System;

using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;

using Commons;
using Commons.Attributes;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Renasasマイコンユーティリティクラス。
    /// </summary>
    public static class RenesasMicomUtils
    {
        /// <summary>
        /// プロトコルバージョン2のコントロールインフォメーション。
        /// </summary>
        private const byte ControlInfoProtocolVer2 = 0x48;

        /// <summary>
        /// Sends Start with the erase sector count in the middle parameter byte and expects the
        /// common normal reply 0x31.
        /// </summary>
        public static RenesasCommandReply SendReceiveStartCommand(byte eraseSectorCount, int receiveTimeout, int maxRetryCount, bool isSpeedup)
        {
            var parameters = new byte[] { 0, eraseSectorCount, 0 };
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.Start,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.NormalResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, true);
            return reply;
        }

        /// <summary>
        /// Requests the firmware version; the reply is accepted when it carries FirmVerResponse
        /// (0x33) or the common error code 0x32.
        /// </summary>
        public static RenesasCommandReply SendRecieveFirmVerCommand(int receiveTimeout, int maxRetryCount, bool isSpeedup)
        {
            var parameters = new byte[3];
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.FirmVer,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.FirmVerResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, true);
            return reply;
        }

        /// <summary>
        /// Asks for the permitted erase block count and expects EraseCntResponse (0x34) instead of
        /// the common normal reply.
        /// </summary>
        public static RenesasCommandReply SendRecieveEraseCntCommand(int receiveTimeout, int maxRetryCount, bool isSpeedup)
        {
            var parameters = new byte[3];
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.EraseCnt,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.EraseCntResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, true);
            return reply;
        }

        public static RenesasCommandReply SendRecieveWriteAddressSetCommand(uint writeAddress, int receiveTimeout, int maxRetryCount, bool isSpeedup)
        {
            // Packs the low 24 bits of the address little-endian and drops the top byte; for
            // example 0x00012345 becomes 0x45, 0x23, 0x01.
            byte[] parameters = new byte[] { (byte)((writeAddress & 0x000000FF)), (byte)((writeAddress & 0x0000FF00) >> 8), (byte)((writeAddress & 0x00FF0000) >> 16) };
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.WriteAddressSet,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.NormalResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, true);
            return reply;
        }

        public static RenesasCommandReply SendRecieveCheckSumCommand(byte checksum, int receiveTimeout, int maxRetryCount, bool isSpeedup)
        {
            // The block checksum goes in the first parameter byte; the other two stay 0.
            var parameters = new byte[] { checksum, 0, 0 };
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.CheckSum,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.NormalResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, true);
            return reply;
        }

        /// <summary>
        /// Unlike the other command methods, which always pass true, this one lets the caller
        /// decide whether to wait for the reply.
        /// </summary>
        public static RenesasCommandReply SendRecieveClearCheckSumCommand(int receiveTimeout, int maxRetryCount, bool isSpeedup, bool isSetNeedReplyWaiting)
        {
            var parameters = new byte[3];
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.ClearCheckSum,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.NormalResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, isSetNeedReplyWaiting);
            return reply;
        }

        /// <summary>
        /// Declared to return CommandReply, though the value built below is a RenesasCommandReply
        /// or its V2 subclass.
        /// </summary>
        public static CommandReply SendRecieveFinishCommand(byte totalChecksum, int receiveTimeout, int maxRetryCount, bool isSpeedup)
        {
            // The total checksum goes in the first parameter byte; the other two stay 0.
            var parameters = new byte[] { totalChecksum, 0, 0 };
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.Finish,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.NormalResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, true);
            return reply;
        }

        public static RenesasCommandReply SendRecieveResetCommand(int receiveTimeout, int maxRetryCount, bool isSpeedup)
        {
            var parameters = new byte[3];
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.Reset,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.NormalResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, true);
            return reply;
        }

        /// <summary>
        /// Reads the lower three bytes of the serial number; the upper byte comes from
        /// SendRecieveSerialNumberHighCommand with its own reply code 0x36.
        /// </summary>
        public static RenesasCommandReply SendRecieveSerialNumberLowCommand(int receiveTimeout, int maxRetryCount, bool isSpeedup)
        {
            var parameters = new byte[3];
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.SerialNumberLow,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.SerialNumberLowResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, true);
            return reply;
        }

        public static RenesasCommandReply SendRecieveSerialNumberHighCommand(int receiveTimeout, int maxRetryCount, bool isSpeedup)
        {
            var parameters = new byte[3];
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.SerialNumberHigh,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.SerialNumberHighResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, true);
            return reply;
        }

        /// <summary>
        /// Requests the bootloader version and expects BootVerResponse (0x51).
        /// </summary>
        public static RenesasCommandReply SendRecieveBootVerCommand(int receiveTimeout, int maxRetryCount, bool isSpeedup)
        {
            var parameters = new byte[3];
            var reply = SendReceiveRenesasFirmUpCommand(0, RenesasMicomCommandDefine.BootloaderCommandCodes.BootVer,
                                                          parameters,
                                                          RenesasMicomCommandDefine.BootloaderCommandCodes.BootVerResponse,
                                                          receiveTimeout, maxRetryCount, isSpeedup, true);
            return reply;
        }

        /// <summary>
        /// Sends one four-byte slice of the firmware image; the send is set not to wait for a
        /// reply, and the caller's sequence number goes in front of the data.
        /// </summary>
        public static CommunicationResult SendRenesasDataPacket(byte seqNo, byte[] partialFwData,
                                                                bool isSpeedup, RenesasMicomCommandDefine.UnitKind unitKind)
        {
            // A short slice is padded to four bytes: for DU with 0xFF, for SC with the zeros a new
            // array starts with; for example DU data AA BB becomes AA BB FF FF, while SC data
            // becomes AA BB 00 00.
            if (partialFwData.Length < 4)
            {
                // fill with 0xff
                byte[] extendedFwData = new byte[4];
                Array.Copy(partialFwData, extendedFwData, partialFwData.Length);
                if (unitKind == RenesasMicomCommandDefine.UnitKind.DU)
                {
                    for (int i = partialFwData.Length; i < extendedFwData.Length; ++i)
                    {
                        extendedFwData[i] = 0xFF;
                    }
                }
                partialFwData = extendedFwData;
            }

            // Only bytes 0 to 3 are read further on, so bytes past the fourth are not sent.
            return SendReceiveUnitCommand(seqNo, partialFwData, isSpeedup);
        }

        /// <summary>
        /// Supplies a 1000 ms receive timeout and continues to the overload that adds the retry
        /// count.
        /// </summary>
        private static RenesasCommandReply SendReceiveRenesasFirmUpCommand(byte seqNo, byte blCommandCode, byte[] parameters, byte normalReplyCode, bool isSpeedup, bool isSetNeedReplyWaiting)
        {
            return SendReceiveRenesasFirmUpCommand(seqNo, blCommandCode, parameters, normalReplyCode, 1000,
                                                     isSpeedup, isSetNeedReplyWaiting);
        }

        private static CommunicationResult SendReceiveUnitCommand(byte seqNo, byte[] partialFwData, bool isSpeedup)
        {
            if (!isSpeedup)
            {
                // Frame without speedup: sequence number then four data bytes, which Make prefixes
                // with slot 0, group 0xFF and command ID 8.
                byte[] sendData = new byte[] { seqNo, partialFwData[0], partialFwData[1], partialFwData[2], partialFwData[3] };
                UnitCommandSetting commandSetting = UnitCommandSetting.Make(
                    0,
                    (byte)RenesasMicomCommandDefine.CommandIds.DataPacketUpper,
                    RenesasMicomCommandDefine.CommandIds.DataPacketLower,
                    sendData).SetNeedReplyWaiting(false);

                var commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(commandSetting);
                return commandReply.Result;
            }
            else
            {
                // Frame with speedup: a 0 byte, the V2 data packet ID 0xF8, the sequence number
                // and four data bytes, sent with control info 0x48 straight to the data link.
                var sendData = new byte[] { 0, RenesasMicomCommandDefine.CommandIdsV2.DataPacket, 
                                             seqNo,
                                             partialFwData[0], partialFwData[1], partialFwData[2], partialFwData[3] };
                var commandSetting = new CommandSetting(ControlInfoProtocolVer2, sendData)
                                         .SetNeedReplyWaiting(false);
                var commandReply = EtubeDataLinksMain.Instance.dataLink.SendReceive(commandSetting);
                return commandReply.Result;
            }
        }

        private static RenesasCommandReply SendReceiveRenesasFirmUpCommand(byte seqNo, byte blCommandCode, byte[] parameters, byte normalReplyCode,
                                                                           int receiveTimeout, bool isSpeedup, bool isSetNeedReplyWaiting)
        {
            // Supplies a default of five retries before the full overload.
            return SendReceiveRenesasFirmUpCommand(seqNo, blCommandCode, parameters, normalReplyCode, receiveTimeout,
                                                     5,
                                                     isSpeedup, isSetNeedReplyWaiting);
        }

        private static RenesasCommandReply SendReceiveRenesasFirmUpCommand(byte seqNo, byte blCommandCode, byte[] parameters, byte normalReplyCode,
                                                                           int receiveTimeout, int maxRetryCount, bool isSpeedup, bool isSetNeedReplyWaiting)
        {
            // Parameters are normalised to three bytes: null becomes three zeros, a shorter array
            // is zero-padded at the end, and bytes past the third are never placed in the frame.
            if (parameters == null)
            {
                parameters = new byte[3];
            }
            else if (parameters.Length < 3)
            {
                var tmparam = new byte[3];
                for (int i = 0; i < parameters.Length; ++i)
                {
                    tmparam[i] = parameters[i];
                }
                parameters = tmparam;
            }

            byte[] sendData;
            if (isSpeedup)
            {
                // V2 command frame: 0, command packet ID 0xF0, sequence number, bootloader command
                // code and three parameters, seven bytes in all.
                sendData = new byte[] { 0, RenesasMicomCommandDefine.CommandIdsV2.CommandPacket, 
                                        seqNo, 
                                        blCommandCode, parameters[0], parameters[1], parameters[2] };
            }
            else
            {
                // Five-byte frame without speedup; Make later prepends slot 0, group 0xFF and
                // command ID 0.
                sendData = new byte[] { seqNo, 
                                        blCommandCode, parameters[0], parameters[1], parameters[2] };
            }

            var reply = SendReceiveUnitCommand(sendData, receiveTimeout, maxRetryCount, normalReplyCode, isSpeedup, isSetNeedReplyWaiting);
            // A log line is written only when the reply class parsed an error response and filled
            // in ErrorDescription; timeouts and other failures return here without one.
            if (reply.Result != CommunicationResult.Success)
            {
                if (!string.IsNullOrEmpty(reply.ErrorDescription))
                {
                    Log.CommunicationLog("Error response received", "0x" + reply.ErrorCode.ToString("X2") + " (" + reply.ErrorDescription + ")");
                }
            }
            return reply;
        }

        private static RenesasCommandReply SendReceiveUnitCommand(byte[] sendData, int receiveTimeout, int maxRetryCount,
                                                                  byte normalReplyCode, bool isSpeedup, bool isSetNeedReplyWaiting)
        {
            // Used for replies without speedup: a reply is accepted when its second parameter byte
            // is the expected normal code or the common error code 0x32, so error responses also
            // reach the reply parser and get decoded.
            Func<byte[], bool> replyParamChecker = (para) =>
            {
                return (para[1] == normalReplyCode) || (para[1] == RenesasMicomCommandDefine.BootloaderCommandCodes.ErrorResponse);
            };

            if (!isSpeedup)
            {
                // Expects five reply parameter bytes and applies the caller's timeout, retry count
                // and reply waiting flag.
                var commandSetting = UnitCommandSetting.Make(
                    0,
                    (byte)RenesasMicomCommandDefine.CommandIds.DataPacketUpper,
                    RenesasMicomCommandDefine.CommandIds.CommandPacketLower,
                    sendData)
                    .SetTimeout(receiveTimeout)
                    .SetMaxRetryCount(maxRetryCount)
                    .SetReplyParamLength(5)
                    .SetReplyParamChecker(replyParamChecker)
                    .SetNeedReplyWaiting(isSetNeedReplyWaiting);

                var commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(commandSetting);
                // Parsed with the first layout: sequence number at byte 2, command ID at byte 3,
                // parameters from byte 4.
                return new RenesasCommandReply(commandReply.Result, commandReply.ReceiveData);
            }
            else
            {
                // Replies are expected with the same control info 0x48, and a window message is
                // posted on communication error.
                var commandSetting = new CommandSetting(ControlInfoProtocolVer2, sendData)
                    .SetResponseControlInfo(ControlInfoProtocolVer2)
                    .SetIsSendWindowMessageOnDeviceCommunicationError(true)
                    .SetTimeout(receiveTimeout)
                    .SetMaxRetryCount(maxRetryCount)
                    .SetReplyDataChecker((a, replyData) =>
                    {
                        // Accepts only replies longer than four bytes whose third byte, the
                        // command ID in the V2 layout, is the expected normal code or 0x32.
                        bool hasEnughParam = (4 < replyData.Length);
                        bool commandResult = (replyData[2] == normalReplyCode) || (replyData[2] == RenesasMicomCommandDefine.BootloaderCommandCodes.ErrorResponse);
                        return (hasEnughParam && commandResult);
                    })
                    .SetNeedReplyWaiting(isSetNeedReplyWaiting);

                var commandReply = EtubeDataLinksMain.Instance.dataLink.SendReceive(commandSetting);
                // Parsed with V2 offsets: sequence number at byte 1, command ID at byte 2,
                // parameters from byte 3.
                return new RenesasCommandReplyV2(commandReply.Result, commandReply.ReceiveData);
            }
        }
    }
}
