using System.Collections.Generic;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// unit class for DU-E6012
    /// </summary>
    public class DuE6012Unit : DuE6000Unit
    {
        #region Private
        /// <summary>
        /// The trailing underscore keeps this apart from the instance field spec inherited from the
        /// base class.
        /// </summary>
        private static UnitSpec spec_;
        #endregion

        /// <summary>
        /// Static spec for DU-E6012
        /// </summary>
        public static UnitSpec Spec { get { return spec_; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="slotNo">Slot No</param>
        public DuE6012Unit(byte slotNo)
            : base(slotNo)
        {
            // Replaces the spec set by the DuE6000Unit constructor, which has already run.
            spec = spec_;
        }

        /// <summary>
        /// Static constructor
        /// </summary>
        static DuE6012Unit()
        {
            //Add this Unit's spec
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.DU,
                SeriesNo = 21,
                UnitNo = 0,
                ModelDiscriminationParams = new byte[]
                {
                    0x00, //command
                    0x21, //DU-E6012
                    0x00, //dummy
                    0x00, //dummy
                    0x00, //dummy
                    0x00, //dummy
                    0x00, //dummy
                },
                ModelNo = "DU-E6012",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 1,
                IsMaster = true,
                Customize = new CustomizeSpec(),
            };

            // The main firmware (-D), Renesas firmware (-M) and boot patch all share series 21 and
            // unit 0, so they only match this model.
            spec_.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "DUE6012-D",
                    UnitGenerationSpecs = new UnitGenerationInfo[] { new UnitGenerationInfo()
                    { 
                        GenerationNo = 0,
                        SubstrateNo = 1,
                        BootloaderVersion = new EtubeCommons.BootloaderVersion(), 
                        FirmwareSeriesNo = spec_.SeriesNo,
                        FirmwareUnitNo = spec_.UnitNo}
                    },
                },
                RenesasSpec = new FirmwareSpec.RenesasFirmwareSpec()
                {
                    FileSpec = new FirmwareFileSpec()
                    {
                        BaseFileName = "DUE6012-M",
                        UnitGenerationSpecs = new UnitGenerationInfo[] { new UnitGenerationInfo()
                        { 
                            // Timeouts below appear to be in milliseconds; FinishTimeout, at
                            // 21000, is the longest step of the write sequence.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new EtubeCommons.BootloaderVersion(), 
                            FirmwareSeriesNo = spec_.SeriesNo,
                            FirmwareUnitNo = spec_.UnitNo}
                        },
                    },
                    WriteAddress = 0xFC0000,
                    UpdateStateTimeout = 6000,
                    StartTimeout = 6000,
                    WriteAddressSetTimeout = 4000,
                    CheckSumTimeout = 2000,
                    WaitAfterWrite = 100,
                    FinishTimeout = 21000,
                    ResetTimeout = 6000,
                    MaxRetryCount = 5
                },
                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = BootBatchIdentifier.Revision04,
                    UnitGenerationSpecs = new UnitGenerationInfo[] { new UnitGenerationInfo()
                    { 
                        GenerationNo = 0,
                        SubstrateNo = 1,
                        BootloaderVersion = new EtubeCommons.BootloaderVersion(), 
                        FirmwareSeriesNo = spec_.SeriesNo,
                        FirmwareUnitNo = spec_.UnitNo}
                    },
                },
            };

            // The unit log has the same items as DU-E6002, with DU-E6002's version gates.
            spec_.UnitLogDefinitions = DuE6002Unit.Spec.UnitLogDefinitions;
        }
    }
}
