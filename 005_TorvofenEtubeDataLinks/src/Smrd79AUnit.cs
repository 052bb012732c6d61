/*
 * Describes a master BMR unit (series 0x0E, unit 0x00) and provides three static commands. Each
 * command is sent to a slot through EtubeDataLinksUnitCommand.SendReceiveUnitCommand. Each one
 * builds a UnitCommandSetting, sends it, and copies reply bytes only when the result is SUCCESS;
 * on any other result the caller gets zero bytes and false. The commands are static and take a
 * slot number, so no instance is needed to call them.
 */
using Commons;

namespace Torvofen.EtubeDataLinks
{
    public class Smrd79AUnit : Unit
    {
        #region スペック定義

        public static UnitSpec Spec
        {
            get
            {
                return smrd79ASpec;
            }
        }
        private static UnitSpec smrd79ASpec;

        static Smrd79AUnit()
        {
            smrd79ASpec = new UnitSpec()
            {
                Category = UnitCategory.BMR,
                SeriesNo = 0x0E,
                UnitNo = 0x00,
                ModelNo = "SM-RD79A",
                MinimumBootloaderGenerationNo = 0x02,
                MaxConnectCount = 0x01,
                IsMaster = true,
                Customize = null,
            };

            smrd79ASpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SMRD79A",
                    UnitGenerationSpecs = new UnitGenerationInfo[]{
                        new UnitGenerationInfo(){
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(),
                            FirmwareSeriesNo  = smrd79ASpec.SeriesNo,
                            FirmwareUnitNo  = smrd79ASpec.UnitNo
                        }
                    }
                },
                RequiredMinimumVersion = CompatibilityConfig.RequiredFirmwareVersion
            };
        }
        public Smrd79AUnit(byte slotNo) : base(slotNo)
        {
            // スペックはstatic定義の固定
            spec = smrd79ASpec;
        }
        /// <summary>
        /// Only this command takes a caller-supplied timeout; the other two call SetTimeout
        /// nowhere.
        /// </summary>
        public static bool DiagnosisUnit(byte slotNo, out byte[] diagnosisResult, int timeoutMillis)
        {
            // 診断結果　Byte[0]:透電電圧,　Byte[1]:内部電圧
            diagnosisResult = new byte[2];

            var commandSetting = UnitCommandSetting.Make(slotNo, 0x03, 0x00, new byte[1] { 0x00 })
                          .SetCommandName("APU_TEST_SET")
                          .SetReplyParamLength(0x02)
                          .SetTimeout(timeoutMillis);

            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(commandSetting);

            if (reply.Result == Torvofen.SMPCE1COM.CommunicationResult.SUCCESS)
            {
                // Exactly two reply bytes are read, matching SetReplyParamLength(0x02).
                diagnosisResult[0] = reply.Parameters[0];
                diagnosisResult[1] = reply.Parameters[1];
            }
            return reply.Result == Torvofen.SMPCE1COM.CommunicationResult.SUCCESS;
        }

        /// <summary>
        /// 実容量取得コマンドを実行する。
        /// </summary>
        ///  <param name="slotNo">スロットNO</param>
        public static EtubeTuple<bool, byte> GetVoltageLevel(byte slotNo)
        {
            // Expects one reply byte, which becomes the second item of the returned tuple.
            var commandSetting = UnitCommandSetting.Make(slotNo, 0x26, 0x14, new byte[] { 0x00 })
                  .SetCommandName("BT_SOC_GET")
                  .SetReplyParamLength(0x01);

            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(commandSetting);
            // Stays 0x00 on failure, so callers must check the tuple's first item to tell a real
            // zero from a failed read.
            byte voltageLevel = 0x00;
            if (reply.Result == Torvofen.SMPCE1COM.CommunicationResult.SUCCESS)
            {
                voltageLevel = reply.Parameters[0];
            }
            return EtubeTuple.Create(reply.Result == Torvofen.SMPCE1COM.CommunicationResult.SUCCESS, voltageLevel);
        }

        /// <summary>
        /// 実容量取得コマンドを実行する。
        /// </summary>
        ///  <param name="slotNo">スロットNO</param>
        ///  <param name="diagnosisResult">取得結果</param>
        public static bool GetBatteryResidual(byte slotNo, out byte[] diagnosisResult)
        {
            // Two bytes are allocated but the reply length is one, so only index 0 is ever
            // written; index 1 remains 0.
            diagnosisResult = new byte[2];

            var commandSetting = UnitCommandSetting.Make(slotNo, 0x26, 0x44, new byte[] { 0x00 })
                          .SetCommandName("MBT_SOC2_GET")
                          .SetReplyParamLength(0x01);
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(commandSetting);

            if (reply.Result == Torvofen.SMPCE1COM.CommunicationResult.SUCCESS)
            {
                diagnosisResult[0] = reply.Parameters[0];
            }
            return reply.Result == Torvofen.SMPCE1COM.CommunicationResult.SUCCESS;
        }
        #endregion
    }
}
