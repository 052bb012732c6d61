/*
 * Defines the EW-RS910 wireless unit by reusing all of SmEw90AUnit's behaviour and swapping in its
 * own static UnitSpec. That spec is built once in the static constructor and assigned to the
 * inherited spec field by every instance. Its firmware is described by one download file set plus
 * a boot patch, both bound to the same bootloader version and to this unit's series 17, unit 2.
 */
#region Using

using static Torvofen.EtubeData.Constants;
using Torvofen.EtubeCommons;

#endregion

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// unit class for EW-RS910
    /// </summary>
    public class EwRs910Unit : SmEw90AUnit
    {
        #region Public


        /// <summary>
        /// Static spec for EW-RS910
        /// </summary>
        public new static UnitSpec Spec { get { return unitSpec; } }

        #endregion

        #region Private

        /// <summary>
        /// Backing store for Spec. Because Spec is declared with new, it hides SmEw90AUnit.Spec:
        /// code that names SmEw90AUnit.Spec still gets the base spec, so the class named at compile
        /// time decides which spec is returned.
        /// </summary>
        private static UnitSpec unitSpec;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="slotNo">Slot No</param>
        public EwRs910Unit(byte slotNo)
            : base(slotNo)
        {
            // Runs after the base constructor, so the EW-RS910 spec replaces whatever SmEw90AUnit
            // put in spec. The static constructor has already finished, so unitSpec is set.
            spec = unitSpec; //Use "spec" define in base class
        }


        /// <summary>
        /// Static constructor
        /// </summary>
        static EwRs910Unit()
        {
            //Add this Unit's spec
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.EW,
                SeriesNo = 17,
                UnitNo = 2,
                PartNo = (byte)0x01,
                ModelNo = "EW-RS910",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 1,
                IsBleConnection = true
            };

            //Firmware Definition
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "EWRS910",
                    DownloadFileName = new string[] { "EWRS910" },
                    UnitGenerationSpecs = new UnitGenerationInfo[] { 
                    new UnitGenerationInfo() { GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new BootloaderVersion(4, 1, 0 ,0), FirmwareSeriesNo = unitSpec.SeriesNo, FirmwareUnitNo = unitSpec.UnitNo },
                },
                },

                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = BootBatchIdentifier.Revision06,
                    UnitGenerationSpecs = new UnitGenerationInfo[] { new UnitGenerationInfo()
                    { 
                        // The firmware spec is assigned after unitSpec exists, because this entry
                        // reads unitSpec.SeriesNo and UnitNo.
                        GenerationNo = 0,
                        SubstrateNo = 1,
                        BootloaderVersion = new BootloaderVersion(4, 1, 0 ,0), 
                        FirmwareSeriesNo = unitSpec.SeriesNo,
                        FirmwareUnitNo = unitSpec.UnitNo}
                    },
                },
            };

        }



    }
}
