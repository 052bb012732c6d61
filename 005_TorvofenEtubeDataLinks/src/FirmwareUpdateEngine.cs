using Torvofen.EtubeData;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public enum FirmwareUpdatePattern
    {
        DCASUpdate,
        DCASWrite,
        BootUpdate,
        BootWrite,
        BootPatchAfterDCAS,
    }

    /// <summary>
    /// Succeeded results have bit 12 or 13 set and failures have bit 15 set, so a failure can be
    /// found by testing 0x8000.
    /// </summary>
    public enum FirmwareUpdateResult
    {
        Unexecuted = 0x000,

        /// <summary>
        /// Other names of Unexecuted.
        /// </summary>
        None = Unexecuted,
        Unknown = Unexecuted,

        #region succeeded

        Success = 0x1000,
        Skip = 0x2000,

        #endregion

        #region failed

        /// <summary>
        /// Failure codes run in order from 0x8001; a new one should take the next free value so
        /// stored codes keep their meaning.
        /// </summary>
        Error_ChangeUpdateMode = 0x8001,
        Error_GetFlashWritingCount = 0x8002,
        Error_InvalidFirmwareData = 0x8003,
        Error_SetProtocolMode = 0x8004,
        Error_SetTergetAddress = 0x8005,
        Error_BeginUpdate = 0x8006,
        Error_UnitInspection = 0x8007,
        Error_UnitInfoCheck = 0x8008,
        Error_SendUpdateData = 0x8009,
        Error_EndUpdate = 0x800A,
        Error_InvalidUnitConnected = 0x800B,

        /// <summary>
        /// direct pcinterface is master
        /// </summary>
        Error_PcInterfaceIsSlave = 0x800C,

        /// <summary>
        /// target is cable type one slot
        /// </summary>
        Error_SlotCnt_One = 0x800D,

        /// <summary>
        /// target is cable type two over slot
        /// </summary>
        Error_SlotCnt_TwoOver = 0x800E,

        /// <summary>
        /// target is not recognized
        /// </summary>
        Error_DirectConnectableUnitNotRecognized = 0x800F,

        /// <summary>
        /// target is not in bootloader
        /// </summary>
        Error_TargetUnitRecognized = 0x8010,

        /// <summary>
        /// target unit was recognized but target unit's bootloader was not recognized
        /// </summary>
        Error_TargetUnitAndRunningBootloaderRecognized = 0x8011,

        Error_GetBLVer = 0x8012,

        Error_PnP = 0x8013,

        Error_Communication = 0x8014,

        Error_AfterUpdate = 0x8015,

        Error_NoFile = 0x8016,

        Error_RenesasFirmwareUpdate = 0x8017,

        Error_DcasFirmwareUpdate = 0x8018,

        Error_BootPatchFirmwareUpdate = 0x8019,

        Error_BLEFirmwareUpdate = 0x801A,
    
        /// <summary>
        /// Codes 0x801B to 0x801D continue the same sequence.
        /// </summary>
        Error_GetTwoMiconFWVersion = 0x801B,
        Error_GetNrfChipFWVersion = 0x801C,
        Error_NrfChipCompatibleCheck = 0x801D,
        Error_ResetUnit = 0x801E,

        /// <summary>
        /// Other names of the codes above.
        /// </summary>
        Error_FwUpdate = Error_SendUpdateData,
        SendFirmwareDataError_CommonError = Error_SendUpdateData,
        FirmwareUpdateEndError_CommonError = Error_EndUpdate,
        Error_RenesasFwUpdate = Error_RenesasFirmwareUpdate,
        NrfChipNoHexFilesFound = Error_NoFile,
        NrfChipNotWorking = Error_GetNrfChipFWVersion,
        NrfIncompatible = Error_NrfChipCompatibleCheck,
        #endregion
    }
}
