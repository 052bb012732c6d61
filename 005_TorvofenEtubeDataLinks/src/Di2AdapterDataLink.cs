/*
 * Sends single request and reply unit commands to the Di2 adapter in a slot: SendFet with
 * parameter 16 or 0, and reads of two four-byte e-bike versions. Each method builds a
 * UnitCommandSetting and passes it to EtubeDataLinksUnitCommand.SendReceiveUnitCommand, then
 * checks the reply's Result. The version readers return null on any non-OK reply, and
 * Di2AdapterFunctionalUnit.CheckBoschSystem relies on that null check.
 */
using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public class Di2AdapterDataLink
    {
        public static bool SendFetOn(byte slotNo)
        {
            return SendFet(slotNo, 16);
        }

        public static bool SendFetOff(byte slotNo)
        {
            return SendFet(slotNo, 0);
        }

        /// <summary>
        /// Sends command 1/96 with one parameter byte. It succeeds only when the reply is OK and
        /// its single parameter echoes the byte sent, so sending 16 needs a reply parameter of 16.
        /// </summary>
        private static bool SendFet(byte slotNo, byte param)
        {
            byte[] sendParam = new[] { param };
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 1, 96, sendParam)
                .SetCommandName("UNIT_SENS_STAT_SET")
                .SetReplyParamLength(1)
                 .SetSendDataParamReader(
                      (paramData) =>
                      {
                          // The log reader formats the captured param rather than paramData, so 16
                          // is logged as "0x10" and 0 as "0x00".
                          return new string[] { "param", string.Format("0x{0:X2}", param) };
                      }
                );

            var response = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return response.Result == CommunicationResult.ResponseOK &&
                   response.Parameters[0] == param;
        }

        /*
         * バージョン取得コマンド
         */
        public static FirmwareVersion GetEBikeVersion(byte slotNo)
        {
            // One zero byte is sent as the request parameter, and the reply must carry four bytes.
            byte[] sendParam = new byte[1];
            string commandName = "APU_EBIKE_VER_GET";

            // Logging at the OK timing is removed. The OK case is instead logged below with the
            // full version string.
            UnitCommandSetting setting = UnitCommandSetting
                    .Make(slotNo, 3, 20, sendParam)
                    .SetCommandName(commandName)
                    .SetReplyParamLength(4)
                    .RemoveLogOutputTimings(CommunicationResult.ResponseOK);

            UnitCommandReply response = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (response.Result != CommunicationResult.ResponseOK)
            {
                // An error reply or any other non-OK result gives null, not an exception.
                return null;
            }

            // The four reply bytes go in order into the FirmwareVersion constructor.
            // IsRevisionDisplay is set before the version is logged and returned.
            var version = new FirmwareVersion(
                response.Parameters[0],
                response.Parameters[1],
                response.Parameters[2],
                response.Parameters[3]);
            version.IsRevisionDisplay = true;

            EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName,
                "version", version.ToStringFull());

            return version;
        }

        /*
         * 互換バージョン取得コマンド EW-EX010 
         */
        public static FirmwareVersion GetEBikeCompatibleVersion(byte slotNo)
        {
            byte[] sendParam = new byte[1];
            string commandName = "APU_EBIKE_CMPT_VER_GET";

            // Same flow as GetEBikeVersion. Only the opcode (28 instead of 20) and the command
            // name differ.
            UnitCommandSetting setting = UnitCommandSetting
                    .Make(slotNo, 3, 28, sendParam)
                    .SetCommandName(commandName)
                    .SetReplyParamLength(4)
                    .RemoveLogOutputTimings(CommunicationResult.ResponseOK);

            UnitCommandReply response = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (response.Result != CommunicationResult.ResponseOK)
            {
                return null;
            }

            var version = new FirmwareVersion(
                response.Parameters[0],
                response.Parameters[1],
                response.Parameters[2],
                response.Parameters[3]);
            version.IsRevisionDisplay = true;

            EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName,
                "version", version.ToStringFull());

            return version;
        }
        
    }
}                   
