/*
 * Drives the FC-R9100-P power meter. It keeps the unit's static UnitSpec and sends direct unit
 * commands that read per-IC production serials, correction coefficients, zero-offset channel
 * values and IC firmware versions. Each query builds a UnitCommandSetting with a fixed reply
 * length and sends it synchronously through EtubeDataLinksUnitCommand. The outcome is wrapped in a
 * PowerMeterResponse whose Result reports communication success and whose Response is filled only
 * on success. The enums supply the parameter bytes those commands carry, and firmware updating is
 * handed to the base Unit.
 */
#region Using

using System;
using System.Text;
using static Torvofen.EtubeData.Constants;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using Commons;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;

#endregion

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// unit class for FC-R9100-P
    /// </summary>
    public class FcR9100PUnit : Unit
    {
        #region Public

        /// <summary>
        /// Right command
        /// </summary>
        public const byte CRANK_CMD_RIGTH = 0x00;

        /// <summary>
        /// Left command
        /// </summary>
        public const byte CRANK_CMD_LEFT = 0x01;

        /// <summary>
        /// Product Serial No command
        /// </summary>
        /// <param name="icType">IC Type</param>
        /// <param name="productSerialCmd">Product Serial No ID</param>
        /// <returns>SerialNo</returns>
        public PowerMeterResponse GetProductionSerialNo(IcType icType, byte productSerialCmd)
        {
            // Only Ic1 maps to 0x00; Ic2 and Ic2Ic1 both send 0x01.
            byte icParam = icType == IcType.Ic1 ? (byte)0x00 : (byte)0x01;
            // 0xA4 selects the "1" command name; any other byte, 0xAC included, gives "2".
            var productSerialMn = 0xA4 == productSerialCmd ? "1" : "2";
            var commandName = string.Format("DCC_CMD_UNIT_PRODUCT_SERIAL{0}_GET_C", productSerialMn);

            // productSerialCmd itself is the command byte, so the caller chooses which serial is
            // read.
            var uc = UnitCommandSetting.Make(0x00, 0x01, productSerialCmd, new byte[] { icParam })
                .SetCommandName(commandName)
                .SetReplyParamLength(6)
                .RemoveLogOutputTimings(CommunicationResult.Success);
            var ucr = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(uc);

            var response = new PowerMeterResponse();
            response.Result = ucr.Result == CommunicationResult.Success;
            if (ucr.Result == CommunicationResult.Success)
            {
                // The copy length is uc.ReplyParamLength, set to 6 above, so it must stay equal to
                // this buffer size.
                byte[] serial = new byte[6];
                Array.Copy(ucr.Parameters, serial, uc.ReplyParamLength);

                // getDataToAscii decides whether all six bytes or only bytes 1 to 5 become the
                // text.
                response.Response = getDataToAscii(productSerialCmd, serial);
            }
            return response;
        }

        /// <summary>
        /// Correction Coefficient command
        /// </summary>
        /// <param name="icType">IC Type</param>
        /// <param name="correctionType">Correction Type</param>
        /// <returns>Correction Coefficient K1x or K2x or K3x</returns>
        public PowerMeterResponse GetCorrCoef(IcType icType, CorrectionType correctionType)
        {
            // Ic1 selects the Right base (0x20); every other IcType selects the Left base (0x00).
            var correctionCrank = icType == IcType.Ic1 ? CorrCrankPosi.Right : CorrCrankPosi.Left;
            var commandName = "DCC_CMD_PWM_CORR_COEF_GET_C";
            // The parameter byte is the crank base plus the coefficient index. For example, Ic1
            // with CorrCoefK23 (index 6) gives 0x20 + 6 = 0x26, and Ic2 with CorrCoefK11 gives
            // 0x00. Indices stop at 11, so the sum fits in a byte.
            var uc = UnitCommandSetting.Make(0x00, 0x38, 0x6C, new byte[] { (byte)((byte)correctionCrank + (byte)correctionType) })
                .SetCommandName(commandName)
                .SetReplyParamLength(4)
                .RemoveLogOutputTimings(CommunicationResult.Success);
            var ucr = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(uc);

            var response = new PowerMeterResponse();
            response.Result = ucr.Result == CommunicationResult.Success;
            if (ucr.Result == CommunicationResult.Success)
            {
                // All four reply bytes become one signed Int32 in BitConverter's machine byte
                // order, which is little-endian on common platforms.
                response.Response = BitConverter.ToInt32(ucr.Parameters, 0);
            }
            return response;
        }

        /// <summary>
        /// Zero Offset Channel command
        /// </summary>
        /// <param name="zeroOffsetType">Zero Offset Type</param>
        /// <returns>X axis torque, Y axis torque data</returns>
        public PowerMeterResponse GetZeroOffsetCh(ZeroOffsetType zeroOffsetType)
        {
            var commandName = "DCC_CMD_PWM_TEST_SET_C";
            // The enum value is sent as it is, so an alias sends the same byte as the channel it
            // names: XDir sends 0x00 and LeftXDir sends 0x08.
            var uc = UnitCommandSetting.Make(0x00, 0x38, 0x00, new byte[] { (byte)zeroOffsetType })
                .SetReplyParamLength(4)
                .SetCommandName(commandName)
                .RemoveLogOutputTimings(CommunicationResult.Success);
            var ucr = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(uc);

            var response = new PowerMeterResponse();
            response.Result = ucr.Result == CommunicationResult.Success;
            if (ucr.Result == CommunicationResult.Success)
            {
                // Only the first two of the four reply bytes are read, as a signed Int16.
                response.Response = BitConverter.ToInt16(ucr.Parameters, 0);
            }
            return response;
        }

        /// <summary>
        /// Result of get IC FW Version
        /// </summary>
        /// <param name="icNo">IC No</param>
        /// <returns>Firmware Version</returns>
        public PowerMeterResponse GetIcFwVersion(byte[] icNo)
        {
            // icNo is passed through unchanged as the parameter bytes, so the caller decides their
            // length and content.
            var uc = UnitCommandSetting.Make(0x00, 0x01, 0x84, icNo)
             .SetCommandName("DCC_CMD_UNIT_IC_FW_VER_GET")
             .SetReplyParamLength(4)
             .RemoveLogOutputTimings(CommunicationResult.Success);
            var ucr = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(uc);

            var response = new PowerMeterResponse();
            response.Result = ucr.Result == CommunicationResult.Success;
            FirmwareVersion returnMapVersion = null;
            if (ucr.Result == CommunicationResult.Success)
            {
                // Byte 0 packs major and minor into its two nibbles; for example 0x23 gives Major
                // 2 and Minor 3. Byte 1 is SubMinor, byte 2 is Revision, and the fourth reply byte
                // is not read.
                returnMapVersion = new FirmwareVersion
                {
                    Major = (byte)((ucr.Parameters[0] & 0xF0) >> 4),
                    Minor = (byte)(ucr.Parameters[0] & 0x0F),
                    SubMinor = ucr.Parameters[1],
                    Revision = ucr.Parameters[2],
                };

            }
            // On failure Response is null rather than a default version, so callers must check
            // Result before using it.
            response.Response = returnMapVersion;
            return response;
        }

        /// <summary>
        /// Static spec for FC-R9100-P
        /// </summary>
        public static UnitSpec Spec { get { return unitSpec; } }

        /// <summary>
        /// IC1/IC2 type
        /// </summary>
        public enum IcType
        {
            Ic1,
            /// <summary>
            /// Ic2Ic1 follows Ic2, so its value is 0x21.
            /// </summary>
            Ic2 = 0x20,
            Ic2Ic1,
        }

        /// <summary>
        /// Correction Crank Position
        /// </summary>
        public enum CorrCrankPosi
        {
            Left = 0x00,
            /// <summary>
            /// These base values are added to a CorrectionType index in GetCorrCoef.
            /// </summary>
            Right = 0x20,
        }

        /// <summary>
        /// Correction Type
        /// </summary>
        public enum CorrectionType
        {
            /// <summary>
            /// Values run from 0 to 11 in declaration order; each one is the offset added to the
            /// crank base.
            /// </summary>
            CorrCoefK11,
            CorrCoefK12,
            CorrCoefK13,
            CorrCoefK14,
            CorrCoefK21,
            CorrCoefK22,
            CorrCoefK23,
            CorrCoefK24,
            CorrCoefK31,
            CorrCoefK32,
            CorrCoefK33,
            CorrCoefK34,
        }


        /// <summary>
        /// Zero Offset Type
        /// </summary>
        public enum ZeroOffsetType
        {
            LeftCrankCh1,
            LeftCrankCh2,
            LeftCrankCh3,
            LeftCrankTemp,
            /// <summary>
            /// Left channels take 0 to 3 and right channels take 8 to 11, which keeps the two
            /// ranges apart.
            /// </summary>
            RightCrankCh1 = 0x08,
            RightCrankCh2,
            RightCrankCh3,
            RightCrankTemp,
            // IC1の各チャネル
            XDir = LeftCrankCh1,
            YDir = LeftCrankCh2,
            ZDir = LeftCrankCh3,
            TEMP1 = LeftCrankTemp,
            // IC2の各チャネル
            LeftXDir = RightCrankCh1,
            RightXDir = RightCrankCh2,
            LeftYDir = RightCrankCh3,
            TEMP2 = RightCrankTemp,
        }

        /// <summary>
        /// is no data
        /// </summary>
        public bool IsNoData { get; set; }

        /// <summary>
        /// is firmware version disagreement
        /// </summary>
        public bool IsFirmwareVersionDisagreement { get; set; }

        #endregion

        #region Private

        /// <summary>
        /// Backing store for Spec, assigned to each instance's inherited spec field.
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// Convert serial data to ASCII string
        /// </summary>
        /// <param name="productSerialCmd">Product Serial No ID</param>
        /// <param name="data">Serial data</param>
        /// <returns>ASCII string</returns>
        private string getDataToAscii(byte productSerialCmd, byte[] data)
        {
            // ASCIIEncoding turns any byte above 0x7F into '?'.
            var encoding = new ASCIIEncoding();
            // With 0xAC all six bytes become text. Any other command drops byte 0 and keeps the
            // five bytes from index 1 to 5.
            if (0xAC == productSerialCmd)
            {
                return encoding.GetString(data);
            }
            else
            {
                byte[] serial = new byte[5];
                Array.Copy(data, 1, serial, 0, 5);
                return encoding.GetString(serial);
            }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="slotNo">Slot No</param>
        public FcR9100PUnit(byte slotNo)
            : base(slotNo)
        {
            // The static constructor has already run, so unitSpec is set; the base constructor's
            // value in spec is replaced.
            spec = unitSpec; //Use "spec" define in base class
        }

        /// <summary>
        /// Static constructor
        /// </summary>
        static FcR9100PUnit()
        {
            //Add this Unit's spec
            unitSpec = new UnitSpec()
            {
                SeriesNo = 17,
                UnitNo = 10,
                ModelNo = "FC-R9100-P",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 1,
                IsMaster = true,
                IsBleConnection = true,
                Customize = null,
                Category = UnitCategory.PowerMeter
            };
            // Assigned after unitSpec exists because the entries read its SeriesNo and UnitNo.
            // Both IC file sets are tagged series 17, unit 10 with the default bootloader version.
            // The wireless chip file spec lists four download names and no generation entries.
            unitSpec.Firmware = new FirmwareSpec()
            {
                MspIc1FileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "FCR9100P-R",
                    DownloadFileName = new string[] { "FCR9100P-R" },
                    UnitGenerationSpecs = new UnitGenerationInfo[] { 
                        new UnitGenerationInfo() { GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new BootloaderVersion(), FirmwareSeriesNo = unitSpec.SeriesNo, FirmwareUnitNo = unitSpec.UnitNo },
                    },
                },
                MspIc2FileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "FCR9100P-L",
                    DownloadFileName = new string[] { "FCR9100P-L" },
                    UnitGenerationSpecs = new UnitGenerationInfo[] { 
                        new UnitGenerationInfo() { GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new BootloaderVersion(), FirmwareSeriesNo = unitSpec.SeriesNo, FirmwareUnitNo = unitSpec.UnitNo },
                    },
                },
                WirelessChipSpec = new FirmwareSpec.WirelessChipFirmwareSpec()
                {
                    FileSpec = new FirmwareFileSpec()
                    {
                        BaseFileName = "UPDATENRF-PM",
                        DownloadFileName = new string[] { 
                            "UPDATENRF-PM-bt",
                            "UPDATENRF-sd",
                            "UPDATENRF-PM-ap",
                            "Key_UPDATENRF-sd",
                        },
                    },
                },
            };
        }

        /// <summary>
        /// Update firmware.
        /// </summary>
        /// <param name="firmwareData">Firmware data</param>
        /// <param name="userInfo">User info data</param>
        /// <returns>Result</returns>
        public override FirmwareUpdateResult UpdateFirmware(
            GenerationFirmwareFileSet firmwareData,
            byte[] userInfo)
        {
            // Delegates unchanged to Unit.UpdateFirmware and adds no power-meter-specific step.
            return base.UpdateFirmware(firmwareData, userInfo);
        }
    }
}
