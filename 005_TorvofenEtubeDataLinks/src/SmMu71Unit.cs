/*
 * Describes a single-connection BLE suspension unit of category FSUS (series 9, unit 6), and
 * offers static calls that read and write its position over the unit command link. A static
 * constructor builds one UnitSpec with its customize, firmware and log settings, and each instance
 * constructor hands that spec to the base class. GetPosition and SetPosition do not use an
 * instance. They build a group 30 command for the given slot, send it through
 * EtubeDataLinksUnitCommand, and map positions 1 and 2 to the bytes 0xFE and 0x80, with every
 * other case treated as 0.
 */
using System.Collections.Generic;
using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;


namespace Torvofen.EtubeDataLinks
{
    public class SmMu71Unit : MuBaseUnit
    {
        /// <summary>
        /// Filled once by the static constructor, then read by Spec and by every instance
        /// constructor.
        /// </summary>
        private static UnitSpec mu71Spec;

        /// <summary>
        /// The static commands below repeat 30 as a literal because they cannot read this instance
        /// override, so both places must change together.
        /// </summary>
        public override byte GroupNo
        {
            get { return 30; }
        }

        /// <summary>
        /// Runs before the class is first used, so Spec and every new instance already see the
        /// filled spec.
        /// </summary>
        static SmMu71Unit()
        {
            mu71Spec = new UnitSpec
            {
                Category = UnitCategory.FSUS,
                SeriesNo = 9,
                UnitNo = 6,
                ModelNo = "820-09-002 (Front Fork Actuator)",
                MinimumBootloaderGenerationNo = 2,
                MaxConnectCount = 1,
                IsBleConnection = true,
            };

            mu71Spec.Customize = new SuspensionCustomizeSpec()
            {
                MaxModeCount = 3,
            };

            // Must come after mu71Spec is assigned above, because it reads SeriesNo (9) and UnitNo
            // (6) from it; moved earlier, it would throw on a null spec.
            mu71Spec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SMMU71",
                    DownloadFileName = new string[]
                    {
                        "SMMU71",
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            // The single generation entry is generation 0 on substrate 1, with a
                            // default-constructed bootloader version.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = mu71Spec.SeriesNo,
                            FirmwareUnitNo = mu71Spec.UnitNo,
                        }
                    }
                }
            };
            mu71Spec.UnitLogDefinitions = new List<UnitLogDefinitionItem>() { SusUnitLogHelper.CreateItemSusType() };
        }

        public SmMu71Unit(byte slotNo)
            : base(slotNo)
        {
            // Hands the class-wide spec to the base class, where it is stored in the inherited
            // spec field.
            this.spec = mu71Spec;
        }

        public static UnitSpec Spec
        {
            get { return mu71Spec; }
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
            // Stays 0 when the command fails, so callers must check the return value before
            // trusting the position.
            position = 0;

            byte targetSlotNo = slotNo;
            byte targetUnitGroup = 30;
            byte targetCommandNo = 0x04;

            // Command 0x04 sends a one-byte zero buffer and expects exactly one reply byte.
            UnitCommandSetting setting = UnitCommandSetting.Make(targetSlotNo, (byte)targetUnitGroup, (byte)targetCommandNo, new byte[1])
                                                            .SetCommandName("FR_SUS_LV_GET")
                                                            .SetReplyParamLength(1);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.SUCCESS)
            {
                byte suspensionDataValue = reply.Parameters[0];
                // Example: a reply of 0xFE gives 1 and 0x80 gives 2; any other byte, such as 0x00
                // or 0x7F, falls through to 0.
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

            // Any position other than 1 or 2, including negative or larger values, is sent as
            // 0x00.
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

            // The checker accepts a reply only when the unit echoes back the byte that was just
            // sent.
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 30, 0x00, parameter)
                                                            .SetCommandName("FR_SUS_LV_SET")
                                                            .SetReplyParamLength(1)
                                                            .SetReplyParamChecker((para) => para[0] == parameter[0]);
            // Example trace: a first FAILED sets count to 1 and resends, and a second FAILED
            // breaks the loop, so there are at most two sends. Any other result ends the loop at
            // once.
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

            // True only when the last send succeeded; a result that is neither FAILED nor SUCCESS
            // also returns false.
            return result == CommunicationResult.SUCCESS;
        }
        #endregion
    }
}
