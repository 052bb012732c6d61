using System;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{

    /// <summary>
    /// upper IF for action
    /// </summary>
    public class DUUnitDataLink
    {
        /// <summary>
        /// 変速自動補正値が正の値かを判断する閾値
        /// </summary>
        private const short AUTO_GEAR_CHANGE_ADJUST_CONVERT = 10;

        /// <summary>
        /// 自動変速補正がエラー時に変えるエラーコード
        /// </summary>
        private const byte AUTO_GEAR_CHANGE_ERROR_CODE = 0x3A;

        /// <summary>
        /// Setting information retention items FRONT Ups arrangement information setting
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="gear">Gear 1 to 6</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetFrontTeeth(byte slotNo, byte gear)
        {
            // Position is fixed at 1 for the front derailleur.
            return SetFrontTeeth(slotNo, gear, 1);
        }

        /// <summary>
        /// Setting information retention items FRONT Ups arrangement information setting
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="gear">Gear 1 to 6</param>
        /// <param name="position">Setting position (unused: 1 fixed)</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetFrontTeeth(byte slotNo, byte gear, byte position)
        {
            // Unit command setting data
            byte[] sendData =
                new byte[]{
                    position,
                    gear
                };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.FRONT_UPS_SET_INFORMATION,
                (byte)UnitDataType.FRONT_UPS_SET_INFORMATION_FR_EVEGEA_STG,
                sendData)
                .SetCommandName("DCC_CMD_EXTM_FR_EVEGEA_STG_SET")
                .SetSendDataParamReader((paramData) => new string[]{
                    "front_teeth",
                    string.Format("0x{0:X2}", (paramData)[1])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items FRONT sprocket arrangement information acquisition
        /// [EEPROM] 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="gear">Gear 1 to 6</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetFrontTeeth(byte slotNo, out byte gear)
        {
            gear = 0;
            string commandName = "DCC_CMD_EXTM_FR_EVEGEA_STG_GET";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.FRONT_UPS_SET_INFORMATION,
                (byte)UnitDataType.FRONT_UPS_SET_INFORMATION_FR_EVEGEA_STG + 0x04,
                new byte[]{0})
                .SetCommandName(commandName)
                .SetReplyParamLength(2) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                // The reply's first byte is the position echo; the gear value is in byte 1.
                gear = commandReply.Parameters[1];
                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "front_teeth", string.Format("0x{0:X2}", gear));
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items REAR sprocket arrangement information setting
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="gear">Gear 1 to 12</param>
        /// <param name="position">Setting position (unused: 1 fixed)</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetRearTeeth(byte slotNo, byte gear, byte position)
        {
            // Unit command setting data
            byte[] sendData =
                new byte[]{
                    position,
                    gear
                };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_EVEGEA_STG,
                sendData)
                .SetCommandName("DCC_CMD_EXTM_RA_EVEGEA_STG_SET")
                .SetSendDataParamReader((paramData) => new string[]{
                    "rear_teeth",
                    string.Format("0x{0:X2}", (paramData)[0]),
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items REAR Sprocket arrangement information acquisition 
        /// [EEPROM] 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="gear">Gear 1 to 12</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetRearTeeth(byte slotNo, out byte gear)
        {
            gear = 0;
            string commandName = "DCC_CMD_INTM_RA_GEA_STG_GET";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_EVEGEA_STG + 0x04,
                new byte[]{0})
                .SetCommandName(commandName)
                .SetReplyParamLength(2) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                gear = commandReply.Parameters[1];
                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "rear_teeth", string.Format("0x{0:X2}", gear));
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items Cassette configuration information (Number of teeth setting) 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="csTeethPtn">Cassette sprocket number pattern bit pattern 0 is number of teeth 11 t-50t, 1 is 11/12t-50/-
        /// 52t assignment</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetCsTeethPtn(byte slotNo, byte csTeethPtn)
        {
            // Unit command setting data
            byte[] sendData = new byte[]{
                    (byte)(csTeethPtn & 0x0F),  // Cassette High
                    (byte)((byte)(csTeethPtn & 0xF0) >> 0x04), // Cassette Low
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_TEETH_PTN,
                sendData)
                .SetCommandName("DCC_CMD_EXTM_RA_TEETH_PTN_SET")
                .SetSendDataParamReader((paramData) => new string[]{
                    "cs_teeth_ptn_High",
                    string.Format("0x{0:X2}", (paramData)[1]),
                    "cs_teeth_ptn_Low",
                    string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items Cassette configuration information (Number of teeth setting) acquisition
        /// [EEPROM] 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="csTeethPtn">Cassette sprocket number pattern bit pattern 0 is number of teeth 11 t-50t, 1 is 11/12t-50/-
        /// 52t allocation</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetCsTeethPtn(byte slotNo, out byte csTeethPtn)
        {
            csTeethPtn = 0;
            string commandName = "DCC_CMD_EXTM_RA_TEETH_PTN_GET";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_TEETH_PTN + 0x04,
                new byte[]{0})
                .SetCommandName(commandName)
                .SetReplyParamLength(2) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                // This reassembles the nibbles sent by SetCsTeethPtn: byte 0 becomes the low
                // nibble and byte 1 is shifted into the high nibble. A byte 0 value above 0x0F
                // would overlap the high nibble.
                csTeethPtn = (byte)(commandReply.Parameters[0] |
                                    (byte)(commandReply.Parameters[1] << 0x04));
                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "cs_teeth_ptn_High", string.Format("0x{0:X2}", commandReply.Parameters[1]),
                    "cs_teeth_ptn_Low", string.Format("0x{0:X2}", commandReply.Parameters[0])
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items Gear shift type setting
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="formType">Variable shift type 1:Micro shift type 2:Mini shift type 3:Medium shift type 4:Big shift type </param>
        /// <param name="powerType">Powered speed setting type 1:Derailleur geometry speed 2:Large powered speed 3:small powered speed</param>
        /// <param name="maxGear">The maximum number of gears available after 11/12/Powered speed FF (hidden)</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetGearShiftingType(byte slotNo, byte formType, byte powerType, byte maxGear)
        {
            // formType and powerType are combined into one byte by DUSettingDefine before sending.
            byte settingValueSftInf = DUSettingDefine.GetSettingValueSftInf(formType, powerType);

            // Unit command setting data
            byte[] sendData = new byte[]{
                settingValueSftInf,
                maxGear
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_SFT_INF,
                sendData)
                .SetCommandName("DCC_CMD_EXTM_RA_SFT_INF_SET")
                .SetSendDataParamReader((paramData) => new string[]{
                    "gear_shifting_type",
                    string.Format("0x{0:X2}", (paramData)[0]),
                    "max_gear",
                    string.Format("0x{0:X2}", (paramData)[1])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items DC:DU shift type information acquisition
        /// [EEPROM] 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="formType">Variable shift type 1:Micro shift type 2:Mini shift type 3:Medium shift type 4:Big shift type </param>
        /// <param name="powerType">Powered speed setting type 1:Derailleur geometry speed 2:Large powered speed 3:small powered speed</param>
        /// <param name="maxGear">The maximum number of gears available after 11/12/Powered speed FF (hidden)</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetGearShiftingType(byte slotNo, out byte formType, out byte powerType, out byte maxGear)
        {
            // 出力を初期化
            formType = 0;
            powerType = 0;
            maxGear = 0;
            string commandName = "DCC_CMD_EXTM_RA_SFT_INF_GET";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_SFT_INF + 0x04,
                new byte[]{0})
                .SetCommandName(commandName)
                .SetReplyParamLength(2) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                // The DEFAULT_SFT_INF marker is not decoded; it is passed through unchanged in
                // both formType and powerType so callers can tell that nothing is set.
                if (commandReply.Parameters[0] != DUSettingDefine.DEFAULT_SFT_INF)
                {
                    DUSettingDefine.GetFromValueSftInf(
                        commandReply.Parameters[0],
                        out formType,
                        out powerType);
                }
                else
                {
                    formType = DUSettingDefine.DEFAULT_SFT_INF;
                    powerType = DUSettingDefine.DEFAULT_SFT_INF;
                }

                maxGear = commandReply.Parameters[1];

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "gear_shifting_type",
                    string.Format("0x{0:X2}", commandReply.Parameters[0]),
                    "max_gear",
                    string.Format("0x{0:X2}", maxGear)
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items Tire circumference setting
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="tireCircumference">Tire circumference data 0000HEX-FFFFHEX</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetTireCircumference(byte slotNo, ushort tireCircumference)
        {
            // Unit command setting data
            byte[] sendTireCircumference = BitConverter.GetBytes(tireCircumference);
            // The circumference occupies bytes 0-1 as BitConverter output, which is little-endian
            // on Windows x86/x64. Bytes 2-3 are zero padding in the four-byte frame.
            byte[] sendData = new byte[]
            {
                sendTireCircumference[0],
                sendTireCircumference[1],
                0,
                0,
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.TIRE_UPS_CALIBRATION_INFORMATION,
                (byte)UnitDataType.TIRE_UPS_CALIBRATION_INFORMATION_TIRS_FR_CIRCUM,
                sendData)
                .SetCommandName("DCC_CMD_TIRS_FR_CIRCUM_SET")
                .SetSendDataParamReader((paramData) =>
                {
                    var tenTireCircumference = tireCircumference;
                    return new string[]{"tire_circumference", tenTireCircumference.ToString()};
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items Tire circumference setting acquisition
        /// [EEPROM] 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="tireCircumference">Tire circumference data 0000HEX-FFFFHEX</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetTireCircumference(byte slotNo, out ushort tireCircumference)
        {
            tireCircumference = 0;
            string commandName = "DCC_CMD_TIRS_FR_CIRCUM_GET";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.TIRE_UPS_CALIBRATION_INFORMATION,
                (byte)UnitDataType.TIRE_UPS_CALIBRATION_INFORMATION_TIRS_FR_CIRCUM + 0x04,
                new byte[]{0})
                .SetCommandName(commandName)
                .SetReplyParamLength(2) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                byte[] bytes = new byte[2];
                bytes[0] = commandReply.Parameters[0];
                bytes[1] = commandReply.Parameters[1];
                // This rebuilds the little-endian ushort from the first two reply bytes.
                tireCircumference = BitConverter.ToUInt16(bytes, 0);

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "tire_circumference",
                    tireCircumference.ToString()
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items Led connection information setting
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="lamp">Is it an SMR DY80-R connected lamp?1:Connected 0:Not connected</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetLamp(byte slotNo, byte lamp)
        {
            // Unit command setting data
            byte[] sendData = new byte[]
            {
                lamp
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.LAMP_FRONT_UPS_INFORMATION,
                (byte)UnitDataType.LAMP_FRONT_UPS_INFORMATION_LP_FR_CONNECTION,
                sendData)
                .SetCommandName("DCC_CMD_LP_FR_CONNECTION_SET")
                .SetSendDataParamReader((paramData) => new string[]{
                    "lamp_connection",
                    string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items Led connection information acquisition
        /// [EEPROM] 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="lamp">Is it an SMR DY80-R connected lamp?1:Connected 0:Not connected</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetLamp(byte slotNo, out byte lamp)
        {
            lamp = 0;
            string commandName = "DCC_CMD_LP_FR_CONNECTION_GET";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.LAMP_FRONT_UPS_INFORMATION,
                (byte)UnitDataType.LAMP_FRONT_UPS_INFORMATION_LP_FR_CONNECTION + 0x04,
                new byte[]{0})
                .SetCommandName(commandName)
                .SetReplyParamLength(1) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                lamp = commandReply.Parameters[0];
                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "lamp_connection",
                    string.Format("0x{0:X2}", lamp)
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Setting information retention items Mounting angle setting
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="angle">Mounting angle -50deg ～ 50deg </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetMountingAngle(byte slotNo, Int16 angle)
        {
            // Unit command setting data
            byte[] sendData = BitConverter.GetBytes(angle);

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_MOUNT_ANGLE,
                sendData)
                .SetCommandName("DCC_CMD_PU_MD_MOUNT_ANGLE_SET")
                .SetSendDataParamReader((paramData) => new string[]{
                    "mounting_angle",
                    string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }


        /// <summary>
        /// Setting information retention items Mounting angle setting acquisition 
        /// [EEPROM]
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="angle">Mounting angle -50deg ～ 50deg </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetMountingAngle(byte slotNo, out Int16 angle)
        {
            angle = 0;
            string commandName = "DCC_CMD_PU_MD_MOUNT_ANGLE_GET";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_MOUNT_ANGLE + 0x04,
                new byte[] { 0 })
                .SetCommandName(commandName)
                .SetReplyParamLength(2) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                // Reads a signed little-endian Int16, so negative mounting angles come back as
                // negative values.
                angle = BitConverter.ToInt16(commandReply.Parameters, 0);
                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "mounting_angle",
                    angle.ToString()
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// setting startermode
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="mode">starterMode 0x00:Initial value(not used) 0x01:Micro ～ 0x05:Micro ～ 0x09:Large energy saving </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetStartMode(byte slotNo, byte mode)
        {
            // Unit command setting data
            byte[] sendData = new byte[]
            {
                mode
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_STARTMODE,
                sendData)
                .SetCommandName("DCC_CMD_EXTM_RA_STARTMODE_SET_C")
                .SetSendDataParamReader((paramData) => new string[]{
                    "startmode",
                    string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }


        /// <summary>
        /// Gets the startermode
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="mode">starterMode 0x00:Initial value(not used) 0x01:Micro ～ 0x05:Micro ～ 0x09:Large energy saving </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetStartMode(byte slotNo, out byte mode)
        {
            mode = 0;
            string commandName = "DCC_CMD_EXTM_RA_STARTMODE_GET_C";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_STARTMODE + 0x04,
                new byte[]{0})
                .SetCommandName(commandName)
                .SetReplyParamLength(1) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                mode = commandReply.Parameters[0];
                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "startmode",
                    string.Format("0x{0:X2}", mode)
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// set force modeTitle
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="data">1Urban mode	2Hybrid mode	3Leisure mode 4 sport mode 5 auto mode </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetAssistPattern(byte slotNo, byte data)
        {
            // Unit command setting data
            byte[] sendData = new byte[]
            {
                data
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_MODE,
                sendData)
                .SetCommandName("DCC_CMD_PU_MD_ASSIST_PTN_SET_C")
                .SetSendDataParamReader((paramData) => new string[]{
                    "assist_pattern",
                    string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        ///get force modeTitle
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="data">1Urban mode	2Hybrid mode	3Leisure mode 4 sport mode 5 auto mode </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetAssistPattern(byte slotNo, out byte data)
        {
            data = 0;
            string commandName = "DCC_CMD_PU_MD_ASSIST_PTN_GET_C";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_MODE + 0x04,
                new byte[]{0})
                .SetCommandName(commandName)
                .SetReplyParamLength(1) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                data = commandReply.Parameters[0];
                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "assist_pattern",
                    string.Format("0x{0:X2}", data)
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        ///set assist limit
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="speedLimit">speeding limit</param>
        /// <param name="powerLimit">power limit</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetAssistLimit(byte slotNo, ushort speedLimit, ushort powerLimit)
        {
            byte[] sendData;

            byte[] speedBuff = BitConverter.GetBytes(speedLimit);
            byte[] powerBuff = BitConverter.GetBytes(powerLimit);

            // 送信用ビット配列
            sendData = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            // ビット配列結合
            Array.Copy(speedBuff, 0, sendData, 0, speedBuff.Length);
            // Speed limit goes in bytes 0-1 and power limit in bytes 2-3, both little-endian. The
            // 0xFF prefill is fully overwritten here.
            Array.Copy(powerBuff, 0, sendData, 2, powerBuff.Length);

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_MODE + 0x10,
                sendData)
                .SetCommandName("DCC_CMD_PU_MD_ASSIST_LIMIT_SET_C")
                .SetSendDataParamReader((paramData) => new string[]{
                    "assist_limit",
                    string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        ///get assist limit
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="data">assistLimit </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetAssistLimit(byte slotNo, out byte data)
        {
            data = 0;
            string commandName = "DCC_CMD_PU_MD_ASSIST_LIMIT_GET_C";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_MODE + 0x14,
                new byte[] { 0 })
                .SetCommandName(commandName)
                .SetReplyParamLength(4) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                // 取得したパラメータを上乗させ、数値に置き換え
                byte[] speedBytes = new byte[2];
                byte[] powerBytes = new byte[2];
                Array.Copy(commandReply.Parameters, 0, speedBytes, 0, 2);
                Array.Copy(commandReply.Parameters, 2, powerBytes, 0, 2);

                // The two 16-bit limits are read as signed Int16, even though the setter takes
                // ushort. DUSettingDefine.GetAssistLimit folds them into a single byte code, so
                // data is not a raw limit value.
                data = DUSettingDefine.GetAssistLimit(BitConverter.ToInt16(speedBytes, 0),
                                                       BitConverter.ToInt16(powerBytes, 0));

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "assist_limit",
                    string.Format("0x{0:X2}", data)
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// set hyprid lighting time
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="lightingTime">lightingTime </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetLightingTime(byte slotNo, ushort lightingTime)
        {
            byte[] sendData;

            byte[] lightingTimeBuff = BitConverter.GetBytes(lightingTime);

            // 送信用ビット配列
            sendData = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            // ビット配列結合
            Array.Copy(lightingTimeBuff, 0, sendData, 0, lightingTimeBuff.Length);

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_LIGHTING_TIME,
                sendData)
                .SetCommandName("DCC_CMD_PU_MD_LIGHTING_TIME_SET")
                .SetSendDataParamReader((paramData) => new string[]{
                    "lighting_time",
                    string.Format("0x{0:X4}", BitConverter.ToUInt16(paramData,0))
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// get hyprid lighting time
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="lightingTime">lightingTime </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetLightingTime(byte slotNo, out ushort lightingTime)
        {
            lightingTime = 0;
            string commandName = "DCC_CMD_PU_MD_LIGHTING_TIME_GET";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_LIGHTING_TIME + 0x04,
                new byte[] { 0 })
                .SetCommandName(commandName)
                .SetReplyParamLength(2) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                // 取得したパラメータを上乗させ、数値に置き換え
                byte[] lightingTimeBytes = new byte[2];
                Array.Copy(commandReply.Parameters, 0, lightingTimeBytes, 0, 2);

                lightingTime = BitConverter.ToUInt16(lightingTimeBytes, 0);

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "lighting_time",
                    string.Format("0x{0:X4}", lightingTime)
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// sat destination 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="destinationRewrite">destinationRewrite </param>
        /// <param name="destination">destination </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetDestination(byte slotNo, byte destinationRewrite, byte destination)
        {
            // Bytes 2-3 stay 0xFF; only the rewrite flag and destination occupy the first two
            // bytes.
            byte[] sendData = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };

            sendData[0] = destinationRewrite;
            sendData[1] = destination;

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_DESTINATION,
                sendData)
                .SetCommandName("DCC_CMD_PU_MD_DESTINATION_SET")
                .SetSendDataParamReader((paramData) => new string[]{
                    "destination_rewrite",
                    string.Format("0x{0:X2}", (paramData)[0]),
                    "destination",
                    string.Format("0x{0:X2}", (paramData)[1])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// get destination 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="destinationRewrite">destinationRewrite </param>
        /// <param name="destination">destination </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetDestination(byte slotNo, byte destinationRewrite, out byte destination)
        {
            destination = 0;
            // Unit command setting data
            byte[] sendData = new byte[]
            {
                destinationRewrite
            };
            string commandName = "DCC_CMD_PU_MD_DESTINATION_GET";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_DESTINATION + 0x04,
                sendData)
                .SetCommandName(commandName)
                .SetReplyParamLength(2) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                destination = commandReply.Parameters[1];

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "destination_rewrite",
                    string.Format("0x{0:X2}", commandReply.Parameters[0]),
                    "destination",
                    string.Format("0x{0:X2}", destination)
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        ///set assist mode output 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="assistMode">assistMode </param>
        /// <param name="assitRatio">assitRate </param>
        /// <param name="maxTorque">max torque</param>
        /// <param name="powerLimit">power limit</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetAssitModeOutput(byte slotNo, byte assistMode, ushort assitRatio, ushort maxTorque, ushort powerLimit)
        {
            byte[] assitMod = new byte[] { assistMode };
            byte[] assitRat = BitConverter.GetBytes(assitRatio);
            byte[] maxTorq = BitConverter.GetBytes(maxTorque);
            byte[] powerlimit = BitConverter.GetBytes(powerLimit);

            // 送信用ビット配列
            byte[] sendData = new byte[6];

            // ビット配列結合
            Array.Copy(assitMod, 0, sendData, 0, assitMod.Length);
            Array.Copy(assitRat, 0, sendData, 1, assitRat.Length);
            // Only the low byte of maxTorque is copied, so values above 255 are truncated on send.
            // For example, 300 (0x012C) is sent as 0x2C. The frame layout is mode(1), ratio(2,
            // little-endian), torque(1), power limit(2, little-endian).
            Array.Copy(maxTorq, 0, sendData, 3, 1);
            Array.Copy(powerlimit, 0, sendData, 4, powerlimit.Length);

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_MODE + 0x18,
                sendData)
                .SetCommandName("DCC_CMD_PU_MD_ASSIST_MODE_OUTPUT_SET_C")
                .SetSendDataParamReader((paramData) => new string[]{
                    "assist_mode_output",
                    string.Format("0x{0:X2}", (paramData)[0])
                });


            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// get assist mode output
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="assistMode">assistMode </param>
        /// <param name="assistRatio">assitRate </param>
        /// <param name="maxTorque">max torque</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetAssistModeOutput(byte slotNo, byte assistMode, out ushort assistRatio, out ushort maxTorque)
        {
            assistRatio = 0;
            maxTorque = 0;
            ushort powerLimit = 0;

            // This overload discards powerLimit, and the outputs are reassigned by the call.
            return GetAssistModeOutput(slotNo, assistMode, out assistRatio, out maxTorque, out powerLimit);
        }

        /// <summary>
        /// get assist mode output
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="assistMode">assistMode </param>
        /// <param name="assistRatio">assitRate </param>
        /// <param name="maxTorque">max torque</param>
        /// <param name="powerLimit">power limit</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetAssistModeOutput(byte slotNo, byte assistMode, out ushort assistRatio, out ushort maxTorque, out ushort powerLimit)
        {
            assistRatio = 0;
            maxTorque = 0;
            powerLimit = 0;

            // Unit command setting data
            byte[] sendData = new byte[]
            {
                assistMode
            };
            string commandName = "DCC_CMD_PU_MD_ASSIST_MODE_OUTPUT_GET_C";


            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_MODE + 0x1C,
                sendData)
                .SetCommandName(commandName)
                .SetReplyParamLength(6) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                // 取得したパラメータを上乗させ、数値に置き換え

                byte[] assist = new byte[1];
                byte[] ratio = new byte[2];
                byte[] torque = new byte[1];
                byte[] limit = new byte[2];

                Array.Copy(commandReply.Parameters, 0, assist, 0, 1);
                Array.Copy(commandReply.Parameters, 1, ratio, 0, 2);
                Array.Copy(commandReply.Parameters, 3, torque, 0, 1);
                // Reply layout matches the set frame: mode at 0, ratio at 1-2, torque at 3, power
                // limit at 4-5.
                Array.Copy(commandReply.Parameters, 4, limit, 0, 2);

                // アシスト比の値を取得
                assistRatio = BitConverter.ToUInt16(ratio, 0);
                // 最大アシストトルク値を取得
                byte[] nowByte = new byte[2];
                // The single torque byte is widened to ushort by leaving the high byte 0, which
                // mirrors the one-byte field written by SetAssitModeOutput.
                nowByte[0] = torque[0];
                maxTorque = BitConverter.ToUInt16(nowByte, 0);
                // パワーリミット値を取得
                powerLimit = BitConverter.ToUInt16(limit, 0);

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "assist_mode",
                    string.Format("0x{0:X2}", commandReply.Parameters[0]),
                    "assist_ratio",
                    string.Format("0x{0:X2} 0x{1:X2}", commandReply.Parameters[1], commandReply.Parameters[2]),
                    "maxTorque",
                    string.Format("0x{0:X2}", commandReply.Parameters[3]),
                    "powerLimit",
                    string.Format("0x{0:X2} 0x{1:X2}", commandReply.Parameters[4], commandReply.Parameters[5])
                    );

            }
            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Automatic gear change correction mode setting
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="data">1:Auto gear change　2:Custom </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetAutoGearChangeMode(byte slotNo, byte data)
        {
            byte[] sendData = new byte[1];
            sendData[0] = data;

            UnitCommandSetting unitcommandsetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_SFT_MODE,
                sendData)
                .SetCommandName("DCC_CMD_EXTM_RA_SFT_MODE_SET_C")
                .SetSendDataParamReader((paramData) => new string[]
                {
                        "auto_gear_change_mode",
                        string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitcommandsetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;

        }

        /// <summary>
        /// Automatic gear change correction mode acquisition
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="data">1:Auto gear change　2:Custom </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetAutoGearChangeMode(byte slotNo, out byte data, out bool isErr)
        {
            data = 0;
            isErr = false;
            string commandName = "DCC_CMD_EXTM_RA_SFT_MODE_GET_C";

            UnitCommandSetting unitcommandsetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_SFT_MODE + 0x04,

                new byte[] { 0x00 })
                .SetCommandName(commandName)
                .SetReplyParamLength(1)
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitcommandsetting);


            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                data = commandReply.Parameters[0];

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "auto_gear_change_mode",
                    string.Format("0x{0:X2}", data));
            }
            else
            {
                // A failed reply whose first byte is AUTO_GEAR_CHANGE_ERROR_CODE (0x3A) counts as
                // a handled state, not a communication failure. The method returns true with isErr
                // set, and data left at 0. Callers must check isErr before trusting data.
                if (commandReply.Parameters != null &&
                    commandReply.Parameters.Length > 0 &&
                    commandReply.Parameters[0] == AUTO_GEAR_CHANGE_ERROR_CODE)
                {
                    isErr = true;
                    // This early return bypasses the final Result check; it is the only path that
                    // reports true without NORMAL_END.
                    return true;
                }
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }


        /// <summary>
        /// Automatic gear change correction value setting
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="data">-20 ～ 20 </param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetAutoGearChangeAdjust(byte slotNo, short data)
        {
            // Convert before packing: the unit stores the offset, scaled value, never the signed
            // display value passed in (-20 to 20).
            data = ConvertSendAutoGearChangeAdjust(data);

            // Unit command setting data
            byte[] sendData = BitConverter.GetBytes(data);

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_AUTO_CDN,
                sendData)
                .SetCommandName("DCC_CMD_EXTM_RA_AUTO_CDN_SET_C")
                .SetSendDataParamReader((paramData) => new string[]{
                    "auto_gear_change_adjust",
                    string.Format("0x{0:X2}", (paramData)[0])
                });


            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;


        }

        /// <summary>
        /// Automatic gear change correction value acquisition
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="data">output data</param>
        /// <param name="maxValue">output max value</param>
        /// <param name="minValue">output min value</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetAutoGearChangeAdjust(byte slotNo, out short data, out short maxValue, out short minValue, out bool isErr)
        {
            data = 0;
            // These defaults are the limits returned when the unit does not answer normally.
            // Casting them to byte would mangle any negative range constant, so a minimum below
            // zero does not survive this path.
            maxValue = (byte)DuInputRange.MAX_AUTO_GEAR_CHANGE_ADJUST;
            minValue = (byte)DuInputRange.MIN_AUTO_GEAR_CHANGE_ADJUST;
            isErr = false;

            string commandName = "DCC_CMD_EXTM_RA_AUTO_CDN_GET_C";
            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.REAR_UPS_SET_INFORMATION,
                (byte)UnitDataType.REAR_UPS_SET_INFORMATION_RA_AUTO_CDN + 0x04,
                new byte[1])
                .SetCommandName(commandName)
                .SetReplyParamLength(5)
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                // 変速自動補正値の取得
                data = BitConverter.ToInt16(commandReply.Parameters, 0);
                data = ConvertDisplayAutoGearChangeAdjust(data);

                // 変速自動補正値の最大値の取得
                byte maxAutoGearChangeAdjust = commandReply.Parameters[2];
                // The max and min bytes are not divided by 10, unlike the current value. Only
                // BASE_AUTO_GEAR_CHANGE_ADJUST is subtracted, so the limits come back in display
                // units.
                maxValue = (short)(maxAutoGearChangeAdjust - DuInputRange.BASE_AUTO_GEAR_CHANGE_ADJUST);

                // 変速自動補正値の最小値の取得
                byte minAutoGearChangeAdjust = commandReply.Parameters[3];
                minValue = (short)(minAutoGearChangeAdjust - DuInputRange.BASE_AUTO_GEAR_CHANGE_ADJUST);

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "auto_gear_change_adjust",
                    data.ToString());
            }
            else
            {
                // Same rule as GetAutoGearChangeMode: error code 0x3A in a non-normal reply gives
                // true plus isErr. The out values keep their defaults in that case.
                if (commandReply.Parameters != null &&
                    commandReply.Parameters.Length > 0 &&
                    commandReply.Parameters[0] == AUTO_GEAR_CHANGE_ERROR_CODE)
                {
                    isErr = true;
                    return true;
                }
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Walk auxiliary power reading
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="data">walk auxiliary power</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetWalkAssistPower(byte slotNo, out byte data)
        {
            data = 0;
            string commandName = "DCC_CMD_PU_MD_WALK_POW_GET_C";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_WALK_POW + 0x04,
                new byte[] { 0 })
                .SetCommandName(commandName)
                .SetReplyParamLength(1) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                data = commandReply.Parameters[0];

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "walk_power",
                    string.Format("0x{0:X2}", data)
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Walk auxiliary power writing
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="data">write walk auxiliary power</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetWalkAssistPower(byte slotNo, byte data)
        {
            // Unit command setting data
            byte[] sendData = new byte[]
            {
                data
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_WALK_POW,
                sendData)
                .SetCommandName("DCC_CMD_PU_MD_WALK_POW_SET_C")
                .SetSendDataParamReader((paramData) => new string[]{
                    "WalkAssisPower",
                    string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// DriveUnitDiagnosis Execute Command
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="testNumber">Test Number 1～16</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool DiagnosisDriveUnit(byte slotNo, byte testNumber)
        {
            // Unit command setting data
            byte[] sendData = new byte[]
            {
                testNumber
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_SENSOR_SET,
                (byte)UnitDataType.PU_SENSOR_SET_PU_MD_TEST,
                sendData)
                .SetCommandName("PU_MD_TEST_SET")
                .SetReplyParamLength((int)ReplyParamLength.SET_COMMAND_LOST_NUMBER_REPLY)
                .SetSendDataParamReader((paramData) => new string[]{
                    "test_command",
                    string.Format("0x{0:X2}", (paramData)[0])
                });


            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            // A set command counts as successful only if the transport ends normally and the unit
            // reports SUCCESS in the result byte. The result byte is read only after NORMAL_END,
            // so the && short-circuit guards the index.
            return commandReply.Result == CommunicationResult.NORMAL_END &&
                    commandReply.Parameters[(int)ReplyParamLength.SET_COMMAND_RESULT] ==
                    (byte)CommonConfirmResult.SUCCESS;
        }

        /// <summary>
        /// Torque sensor diagnosis executed command
        /// </summary>
        /// <param name="slotNo">Target slot number 1-31</param>
        /// <param name="testNumber">Test number 1〜18</param>
        /// <returns>True: Normal end False: Time out</returns>
        public static bool DiagnosisTorqueSensor(byte slotNo, byte testNumber)
        {
            // Unit command setting data
            byte[] sendData = new byte[]
            {
                testNumber
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.ANLTK_TEST_SET,
                (byte)UnitDataType.ANLTK_TEST_SET_PWM_TEST,
                sendData)
                .SetCommandName("PWM_TEST_SET")
                .SetReplyParamLength((int)ReplyParamLength.SET_COMMAND_LOST_NUMBER_REPLY)
                .SetSendDataParamReader((paramData) => new string[]{
                    "test_command",
                    string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            // Same two-stage success rule as DiagnosisDriveUnit.
            return commandReply.Result == CommunicationResult.NORMAL_END &&
                    commandReply.Parameters[(int)ReplyParamLength.SET_COMMAND_RESULT] ==
                    (byte)CommonConfirmResult.SUCCESS;
        }
        
        /// <summary>
        /// Lamp diagnostic execution command
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="lightLv">Lighting Level Setting</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool DiagnosisLight(byte slotNo, byte lightLv)
        {
            // Unit command setting data
            byte[] sendData = new byte[]
            {
                lightLv,
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.LAMP_CONTROL_SET,
                (byte)UnitDataType.LAMP_CONTROL_SET_LP_FR_LV,
                sendData)
                .SetCommandName("LP_FR_LV_SET")
                .SetReplyParamLength((int)ReplyParamLength.ONE_BYTE_REPLY)
                .SetSendDataParamReader((paramData) => new string[]{
                    "light_Lv",
                    string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// bettery level 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="diagnosisResult">output result</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetBatteryResidual(byte slotNo, out byte diagnosisResult)
        {
            diagnosisResult = 0;

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(
                slotNo,
                (byte)UnitDataId.BATREI_CONTROL_SET,
                (byte)UnitDataType.BATREI_CONTROL_SET_MBT_SOC2_GET,
                new byte[] { 0 })
                .SetCommandName("MBT_SOC2_GET")
                .SetReplyParamLength(1); // 取得パラメータ長を指定

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                diagnosisResult = commandReply.Parameters[0];
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// battery diagnostics
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="diagnosisResult">output result</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool DiagnosisBattery(byte slotNo, out byte[] diagnosisResult)
        {
            diagnosisResult = new byte[2] { 0, 0 };

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(
                slotNo,
                (byte)UnitDataId.BATREI_CONTROL_SET,
                (byte)UnitDataType.BATREI_CONTROL_SET_MBT_TEST,
                new byte[] { 0 })
                .SetCommandName("MBT_TEST_SET")
                .SetReplyParamLength(2); // 取得パラメータ長を指定

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                diagnosisResult[0] = commandReply.Parameters[0];
                diagnosisResult[1] = commandReply.Parameters[1];
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// led type setting
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="ledType">output result</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetLedType(byte slotNo, byte ledType)
        {
            byte remain = 0;

            // Unit command setting data
            byte[] sendData = new byte[]
            {
                ledType,
                remain,
            };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.BATREI_CONTROL_SET,
                (byte)UnitDataType.BATREI_CONTROL_SET_MBT_LED_SET,
                sendData)
                .SetCommandName("MBT_LED_SET")
                .SetSendDataParamReader((paramData) => new string[]{
                    "led_type",
                    string.Format("0x{0:X2}", (paramData)[0])
                });

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// memory data acquisition
        /// [EEPROM] 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="logNumber">target log number</param>
        /// <returns>If memory data can be acquired, return the memory data.Otherwise, return nullable.</returns>
        public static uint? GetMemoryData(byte slotNo, byte logNumber)
        {
            // A negative value from the memory read signals failure and is mapped to null.
            // Non-negative values are returned as uint.
            int logData = EtubeDataLinksMemoryData.GetMemoryData(slotNo, logNumber);
            if (logData < 0)
            {
                return null;
            }
            else
            {
                return (uint)logData;
            }
        }

        /// <summary>
        /// battery parameter data
        /// [EEPROM] 
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="diagnosisResult">output result</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetBatteryParameter(byte slotNo, byte[] diagnosisResult, bool? du, int dufw)
        {
            bool isMultiByte = false;

            // initialization configuration
            diagnosisResult[0] = 0;

            // du selects the reply layout. true means the E6000-type unit, which must reach a
            // minimum firmware before this command is sent at all. false means the E6001-type
            // unit. null assumes the three-byte layout outright. FirmwareVersion.Invalid is
            // excluded so that an unknown version never selects the multi-byte reply.
            if (du == true)
            {
                // Below the minimum firmware for the battery type command on this drive unit,
                // nothing is sent and false is returned. This is the same value a timeout returns.
                if (dufw < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_BatteryType.ToInteger())
                {
                    return false;
                }
                if (dufw >= CompatibilityConfig.RequiredFirmwareVersion_DuE6000_BatteryType_3_2_0.ToInteger() && dufw != FirmwareVersion.Invalid.ToInteger())
                {
                    isMultiByte = true;
                }
                else
                {
                    isMultiByte = false;
                }
            }
            else if (du == false)
            {
                if (dufw >= CompatibilityConfig.RequiredFirmwareVersion_DuE6001_BatteryType.ToInteger() && dufw != FirmwareVersion.Invalid.ToInteger())
                {
                    isMultiByte = true;
                }
                else
                {
                    isMultiByte = false;
                }
            }
            else
            {
                isMultiByte = true;
            }

            string commandName = "DCC_CMD_MBT_BT_TYPE_GET";

            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(
                slotNo,
                (byte)UnitDataId.BATREI_CONTROL_SET,
                (byte)UnitDataType.BATREI_CONTROL_SET_MBT_BT_TYPE + 0x04,
                new byte[] { 0 })
                .SetCommandName(commandName)
                .SetReplyParamLength(isMultiByte ? 3 : 1) // 取得パラメータ長を指定
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                if (isMultiByte == true)
                {
                    diagnosisResult[0] = commandReply.Parameters[0];
                    diagnosisResult[1] = commandReply.Parameters[1];
                    diagnosisResult[2] = commandReply.Parameters[2];

                    // A first pair of 0x00 0x08 is translated to BatteryType.UltaSmall, and the
                    // product byte is set to 0xFF. The third byte is kept as received.
                    if (diagnosisResult[0] == 0x00 && diagnosisResult[1] == 0x08)
                    {
                        diagnosisResult[0] = (byte)BatteryType.UltaSmall;
                        diagnosisResult[1] = 0xFF;
                    }
                }
                else
                {
                    diagnosisResult[0] = commandReply.Parameters[0];
                    //マルチバイト未対応の受信バイトの場合は0x00 0x08だったらウルトラスモールバッテリ扱いとする
                    if (commandReply.Parameters.Length > 2)
                    {
                        if (commandReply.Parameters[0] == 0x00 && commandReply.Parameters[1] == 0x08)
                        {
                            diagnosisResult[0] = (byte)BatteryType.UltaSmall;
                            diagnosisResult[1] = 0xFF;
                        }
                    }
                }

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "battery_Type",
                    string.Format("0x{0:X2}", diagnosisResult[0]),
                    "battery_ProductNo",
                    commandReply.Parameters.Length >= 3 ? string.Format("0x{0:X2}", diagnosisResult[1]) : string.Empty,
                    "battery_FixNo",
                    commandReply.Parameters.Length >= 3 ? string.Format("0x{0:X2}", diagnosisResult[2]) : string.Empty
                    );
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// 変速自動補正値の送信値への変換処理
        /// </summary>
        /// <param name="value">表示値</param>
        /// <returns>送信値</returns>
        private static short ConvertSendAutoGearChangeAdjust(short value)
        {
            // Display value to wire value: shift by the base offset, then scale by
            // AUTO_GEAR_CHANGE_ADJUST_CONVERT (10). With a base of B, a display value of -3 is
            // sent as (B - 3) * 10. The result is cast to short, so a sum outside the short range
            // wraps rather than failing.
            short afterValue = (short)((DuInputRange.BASE_AUTO_GEAR_CHANGE_ADJUST + value) * AUTO_GEAR_CHANGE_ADJUST_CONVERT);
            return afterValue;
        }

        /// <summary>
        /// 変速自動補正値の表示値への変換処理
        /// </summary>
        /// <param name="value">受信値</param>
        /// <returns>表示値</returns>
        private static short ConvertDisplayAutoGearChangeAdjust(short value)
        {
            // Inverse of ConvertSendAutoGearChangeAdjust. The received value is divided by 10 and
            // floored before the base offset is removed. Any units digit is dropped, so 127 and
            // 120 both give 12 - B. Math.Floor, not integer division, keeps negative raw values
            // rounding downward.
            double floorAfterValue = Math.Floor((double) value / (double) AUTO_GEAR_CHANGE_ADJUST_CONVERT);
            short afterValue = (short)(floorAfterValue - DuInputRange.BASE_AUTO_GEAR_CHANGE_ADJUST);
            return afterValue;
        }

        /// <summary>
        /// set assist lock
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="chainTension">0x01 UnLock 0x11 Lock</param>
        /// <param name="crankAngle">0x01(UnLock) 0x10(Lock)</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool SetAssistLock(byte slotNo, byte chainTension, byte crankAngle)
        {
            // The two lock fields are summed into one byte, so each must use distinct bits. Unlock
            // values 0x01 + 0x01 give 0x02, and lock values 0x11 + 0x10 give 0x21. A carry between
            // fields would corrupt the sent value.
            byte[] sendData = new byte[] { (byte)(chainTension + crankAngle) };

            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_LOCK,
                sendData)
                .SetCommandName("DCC_CMD_PU_MD_ASSIST_LOCK_SET_C")
                .SetSendDataParamReader((paramData) => new string[]{
                    "assist_lock",
                    string.Format("ChainTension 0x{0:X2}", chainTension)+
                    string.Format(" CrankAngle 0x{0:X2}", crankAngle)
                });


            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

        /// <summary>
        /// Get assist lock
        /// </summary>
        /// <param name="slotNo">target slot number 1-31</param>
        /// <param name="chainTension">0x01 UnLock 0x11 Lock</param>
        /// <param name="crankAngle">0x01(UnLock) 0x10(Lock)</param>
        /// <returns>true:normal end false:time out</returns>
        public static bool GetAssistLock(byte slotNo, out byte chainTension, out byte crankAngle)
        {
            chainTension = 0;
            crankAngle = 0;
            string commandName = "DCC_CMD_PU_MD_ASSIST_LOCK_GET_C";
            // ユニットコマンド (for パラメータ取得)
            UnitCommandSetting unitCommandSetting = UnitCommandSetting.Make(slotNo,
                (byte)UnitDataId.PU_CHAINRING_SET_INFORMATION,
                (byte)UnitDataType.PU_CHAINRING_SET_INFORMATION_PU_MD_ASSIST_LOCK + 0x04,
                new byte[1])
                .SetCommandName(commandName)
                .SetReplyParamLength(1)
                .RemoveLogOutputTimings(CommunicationResult.NORMAL_END);

            UnitCommandReply commandReply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(unitCommandSetting);

            if (commandReply.Result == CommunicationResult.NORMAL_END)
            {
                // アシストロック状態の取得
                if (commandReply.Parameters[0] == DUSettingDefine.ASSIST_LOCK_CHAIN_TENSION_ON)
                {
                    chainTension = DUSettingDefine.ASSIST_LOCK_CHAIN_TENSION_ON;
                }
                else if (commandReply.Parameters[0] == DUSettingDefine.ASSIST_LOCK_CRANK_ANGLE_ON)
                {
                    crankAngle = DUSettingDefine.ASSIST_LOCK_CRANK_ANGLE_ON;
                }
                else if (commandReply.Parameters[0] == DUSettingDefine.ASSIST_LOCK_CHAIN_TENSION_ON +
                    DUSettingDefine.ASSIST_LOCK_CRANK_ANGLE_ON)
                {
                    chainTension = DUSettingDefine.ASSIST_LOCK_CHAIN_TENSION_ON;
                    crankAngle = DUSettingDefine.ASSIST_LOCK_CRANK_ANGLE_ON;
                }

                EtubeDataLinksLog.ReceiveNormalResponseLog(
                    (int)slotNo,
                    commandName,
                    "assist_lock",
                    string.Format("ChainTension 0x{0:X2}", chainTension) +
                    string.Format(" CrankAngle 0x{0:X2}", crankAngle));
            }

            return commandReply.Result == CommunicationResult.NORMAL_END;
        }

    }
}
