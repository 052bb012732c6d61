/*
 * Declares the worker event delegate, enums for DFU file kinds, firmware file kinds and log
 * filtering order, and two small logging interfaces. Several enum members are aliases that share a
 * value with a primary member.
 */
using System;
using Torvofen.EtubeData;

namespace Torvofen.EtubeCommons
{

    public delegate void WorkerEventHandler(object sender, WorkerEventArgs e);

    /// <summary>
    /// BootLoader through BIN take 0 to 4. The four aliases reuse 0 to 3, so a switch cannot list
    /// an alias next to its primary, and ToString on such a value may return either name.
    /// </summary>
    public enum DfuFileType
    {
        BootLoader,
        SoftDevice,
        Application,
        KeySoftDevice,
        BIN,

        BootLoaderHex = BootLoader,
        SdHex = SoftDevice,
        AppHex = Application,
        ControllerSd = KeySoftDevice,
    };

    /// <summary>
    /// AllowDeny is 0 and DenyAllow is 1. Normal equals AllowDeny, so it is the value of
    /// default(FilteringOrder).
    /// </summary>
    public enum FilteringOrder
    {
        AllowDeny,
        DenyAllow,

        /// <summary>
        /// Other name of AllowDeny, the default order.
        /// </summary>
        Normal = AllowDeny,
    }

    public interface ILogOccurrenceSite
    {
        string LogOccurrenceSiteText { get; }
    }

    /// <summary>
    /// Pairs a filtering order with the control names that the order is applied to.
    /// </summary>
    public interface ILogEventFiltering
    {
        FilteringOrder LogEventFilteringOrder { get; }
        String[] LogEventFilteringControlNames { get; }
    }
    /// <summary>
    /// Eight distinct values, 0 to 7. Every later member is an alias of one of them; for example,
    /// IntegratedUnit and DcasApplication both equal DCAS.
    /// </summary>
    public enum FirmwareFileType
    {
        DCAS,
        Renesas,
        BootPatch,
        BootLoader,
        SoftDevice,
        Application,
        MspIc1,
        MspIc2,

        Dcas = DCAS,
        DcasApplication = DCAS,
        IntegratedUnit = DCAS,
        RenesasApplication = Renesas,
        SwitchingUnit = Renesas,
        Bootloader = BootLoader,
        Softdevice = SoftDevice,
        Msp1 = MspIc1,
        Msp2 = MspIc2,
        b0_dual = BootPatch,
        nRF52 = Application,
        nRF51Boot = BootLoader,
        nRF51BaseApp = SoftDevice,
    }
}
