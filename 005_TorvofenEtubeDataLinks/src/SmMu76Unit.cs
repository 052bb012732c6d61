/*
 * Describes a single-connection BLE suspension unit of category RSUS (series 9, unit 7), with
 * static calls that read and write its position. A static constructor builds one shared UnitSpec
 * covering customize, firmware and log settings, and every instance constructor passes it to the
 * base class. GetPosition and SetPosition work without an instance. They address group 31 on the
 * given slot through EtubeDataLinksUnitCommand and map positions 1 and 2 to the bytes 0xFE and
 * 0x80, with every other case treated as 0.
 */
using System.Collections.Generic;
using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;


namespace Torvofen.EtubeDataLinks
{
    public class SmMu76Unit : MuBaseUnit
    {
        /// <summary>
        /// Assigned once in the static constructor, then returned by Spec and given to each
        /// instance.
        /// </summary>
        private static UnitSpec mu76Spec;

        /// <summary>
        /// The static commands hard-code 31 instead of reading this override, so a change here must
        /// be repeated in them.
        /// </summary>
        public override byte GroupNo
        {
            get { return 31; }
        }

        /// <summary>
        /// Completes before the class is first used, so no caller sees a half-built spec.
        /// </summary>
        static SmMu76Unit()
        {
            mu76Spec = new UnitSpec
            {
                Category = UnitCategory.RSUS,
                SeriesNo = 9,
                UnitNo = 7,
                ModelNo = "820-09-010 (Rear Shock Actuator)",
                MinimumBootloaderGenerationNo = 2,
                MaxConnectCount = 1,
                IsBleConnection = true,
            };

            mu76Spec.Customize = new SuspensionCustomizeSpec()
            {
                MaxModeCount = 3,
            };

            // Reads SeriesNo (9) and UnitNo (7) from mu76Spec, so it must stay after the
            // assignment above or it would throw on null.
            mu76Spec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SMMU76",
                    DownloadFileName = new string[]
                    {
                        "SMMU76",
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            // The one generation listed is generation 0 on substrate 1, with a
                            // default bootloader version.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = mu76Spec.SeriesNo,
                            FirmwareUnitNo = mu76Spec.UnitNo,
                        }
                    }
                }
            };
            mu76Spec.UnitLogDefinitions = new List<UnitLogDefinitionItem>() { SusUnitLogHelper.CreateItemSusType() };
        }

        public SmMu76Unit(byte slotNo)
            : base(slotNo)
        {
            // Stores the shared class spec in the inherited spec field for base-class use.
            this.spec = mu76Spec;
        }

        public static UnitSpec Spec
        {
            get { return mu76Spec; }
        }

        #region Suspension：GET
        /// <summary>
        /// Get suspension position
        /// </summary>
        /// <param name="slotNo">ｽﾛｯﾄ番号(0～31)</param>
        /// <param name="position">Position 0:Open, 1:Lock, 2:Trail</param>
        /// <returns>false:UIから見ればUnitに対するコマンド通信異常</returns>
        public static bool GetPosition(byte slotNo, out int position)
        {
            // Left at 0 on a failed command, so the return value decides whether position is
            // meaningful.
            position = 0;

            byte targetSlotNo = slotNo;
            byte targetUnitGroup = 31;
            byte targetCommandNo = 0x04;//common id for SUS 2017/8/17

            // Command 0x04 is sent with a single zero byte, and a one-byte reply is required.
            UnitCommandSetting setting = UnitCommandSetting.Make(targetSlotNo, (byte)targetUnitGroup, (byte)targetCommandNo, new byte[1])
                                                            .SetCommandName("RA_SUS_LV_GET")
                                                            .SetReplyParamLength(1);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.SUCCESS)
            {
                byte suspensionDataValue = reply.Parameters[0];
                // Example: 0xFE maps to 1 and 0x80 to 2; every other byte, such as 0x00 or 0x40,
                // is read as 0.
                if (suspensionDataValue == 0xFE)
                {
                    position = 1;
                }
                else if (suspensionDataValue == 0x80)
                {
                    position = 2;
                }
                else
                {
                    position = 0;
                }
            }

            return reply.Result == CommunicationResult.SUCCESS;
        }
        #endregion

        #region Suspension：SET
        /// <summary>
        /// Set suspension position
        /// </summary>
        /// <param name="slotNo">ｽﾛｯﾄ番号(0～31)</param>
        /// <param name="position">Position 0:Open, 1:Lock, 2:Trail</param>
        /// <returns>false:UIから見ればUnitに対するコマンド通信異常</returns>
        public static bool SetPosition(byte slotNo, int position)
        {
            byte[] parameter = new byte[1];

            // Values other than 1 or 2, whether negative or above 2, are written as 0x00.
            if (position == 1)
            {
                parameter[0] = 0xFE;
            }
            else if (position == 2)
            {
                parameter[0] = 0x80;
            }
            else
            {
                parameter[0] = 0x00;
            }

            // The reply is accepted only if its first byte equals the byte that was sent.
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 31, 0x00, parameter)
                                                            .SetCommandName("RA_SUS_LV_SET")
                                                            .SetReplyParamLength(1)
                                                            .SetReplyParamChecker((para) => para[0] == parameter[0]);
            // Only a FAILED result triggers a resend, and only once. Example: FAILED then FAILED
            // gives two sends with count ending at 1, while SUCCESS or any other result stops
            // after the first send.
            int count = 0;
            CommunicationResult result = CommunicationResult.UNKNOW;
            do
            {
                var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
                result = reply.Result;

                if (result != CommunicationResult.FAILED || count >= 1)
                {
                    break;
                }
                else
                {
                    count++;
                }
            } while (true);

            // Reports success only for the result of the final attempt; any non-SUCCESS result,
            // including one that stopped the loop early, returns false.
            return result == CommunicationResult.SUCCESS;
        }
        #endregion
    }
}
