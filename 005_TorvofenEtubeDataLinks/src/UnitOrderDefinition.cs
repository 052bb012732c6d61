using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Holds the fixed unit orderings used by listing, diagnosis, preset and firmware update
    /// screens. Every list is built once, in the static constructor, before any member is first
    /// read, and the setters are private, so callers only ever see these arrays. Each entry is a
    /// static Spec property, so reading one runs that unit class's static constructor first.
    /// </summary>
    public static class UnitOrderDefinition
    {
        /// <summary>
        /// General listing order, beginning with the BB and B group units, then BT, DU, EW, SC, FD,
        /// RD, MU, ST and SW. A unit left out of this list is also left out of diagnosis ordering,
        /// because DiagnosisOrders shares this exact instance.
        /// </summary>
        public static IEnumerable<UnitSpec> DefaultOrders { get; private set; }

        /// <summary>
        /// Same object as DefaultOrders, not a copy. Editing DefaultOrders changes diagnosis order
        /// too, so to give diagnosis its own order, assign it a separate array.
        /// </summary>
        public static IEnumerable<UnitSpec> DiagnosisOrders { get; private set; }

        /// <summary>
        /// Preset order is a subset of the units, grouped by category and mostly sorted by model
        /// within each group. Units not listed here, such as BT, EW and several MU and RD models,
        /// do not appear in preset ordering.
        /// </summary>
        public static IEnumerable<UnitSpec> PresetOrders { get; private set; }

        /// <summary>
        /// Firmware update order puts ST, SW, EW, SC, FD, RD and MU first, then the BB, B group and
        /// DU units near the end. Its contents differ from DefaultOrders, for example FcR9100PUnit
        /// is absent, so changes to one list are not carried into the other.
        /// </summary>
        public static IEnumerable<UnitSpec> FwUpdateOrders { get; private set; }

        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static UnitOrderDefinition()
        {
            // Runs once per AppDomain, before the first access to any of the order properties. An
            // exception thrown by any referenced unit's static constructor surfaces here as a
            // TypeInitializationException and leaves this class unusable.
            InitializeOrder();
        }

        /// <summary>
        /// UnitOrderの初期値を作成
        /// </summary>
        private static void InitializeOrder()
        {
            // Array order is the display order. Entries are compared by reference to each unit's
            // single static UnitSpec, so each unit appears at most once per list. A duplicate
            // entry would make that unit show up twice.
            DefaultOrders = new[]
            {
                SmBmr1Unit.Spec,        // BB

                SmBmr2Unit.Spec,        // BB

                SmBtr2Unit.Spec,        // BB

                Smrd79AUnit.Spec,         // B機器（暫定

                BmDn100Unit.Spec,         // B機器（暫定

                BtDn110Unit.Spec,         // B機器（暫定

                BtE6000Unit.Spec,        // BT

                BtE6010Unit.Spec,        // BT

                BtE6001Unit.Spec,        // BT

                BtE8010Unit.Spec,        // BT

                BtE8020Unit.Spec,        // BT

                BtOthersUnit.Spec,       // BT

                BtUnknownUnit.Spec,      // Unknown

                DuE6000Unit.Spec,        // DU
                DuE6001Unit.Spec,        // DU
                DuE6010Unit.Spec,        // DU
                DuE6050Unit.Spec,        // DU
                DuE8000Unit.Spec,        // DU
                DuE6002Unit.Spec,        // DU
                DuE6012Unit.Spec,        // DU
                DuE8080Unit.Spec,        // DU
                 
                EwEx010Unit.Spec,
                EwEx020Unit.Spec,

                SmEw67AEUnit.Spec,       // EW
                SmEw90AUnit.Spec,        // EW
                SmEw90BUnit.Spec,        // EW

                EwRs910Unit.Spec,        // EW

                ScS705Unit.Spec,         // SC

                ScE6000Unit.Spec,        // SC

                ScE6010Unit.Spec,        // SC

                ScM9050Unit.Spec,        // SC

                ScM9051Unit.Spec,        // SC

                ScMt800Unit.Spec,        // SC

                ScE8000Unit.Spec,        // SC
                
                Fd6770Unit.Spec,         // FD

                Fd9070Unit.Spec,         // FD

                Fd6870Unit.Spec,     // FD

                FdM9050Unit.Spec,        // FD

                FdM9070Unit.Spec,        // FD

                FdM8070Unit.Spec,        // FD

                FdR9150Unit.Spec,        // FD

                FdR8050Unit.Spec,        // FD
                 
                Rd6770Unit.Spec,         // RD

                Rd9070Unit.Spec,         // RD

                Rd6870SSUnit.Spec,    // RD

                Rd6870GSUnit.Spec,    // RD

                RdM9050GSUnit.Spec,      // RD

                RdM9050SGSUnit.Spec,     // RD

                Rd6770AUnit.Spec,        // RD

                Rd7970AUnit.Spec,        // RD

                RdM8050GSUnit.Spec,      // RD

                RdR9150Unit.Spec,        // RD

                RdR8050SSUnit.Spec,      // RD

                RdR8050GSUnit.Spec,      // RD

                MuS705Unit.Spec,         // MU

                SwRl70Unit.Spec,        // SWRL

                SwRl71Unit.Spec,        // SWRL

                SmMu70Unit.Spec,         // MU

                SmMu71Unit.Spec,         // MU

                SmMu75Unit.Spec,         // MU

                SmMu76Unit.Spec,         // MU

                St6770LUnit.Spec,        // ST

                St6770RUnit.Spec,        // ST

                St9070LUnit.Spec,        // ST

                St9070RUnit.Spec,        // ST
                  
                St9071LUnit.Spec,        // ST

                St9071RUnit.Spec,        // ST
                   
                StS705Unit.Spec,         // ST

                St6870LUnit.Spec,    // ST

                St6870RUnit.Spec,    // ST

                St6871LUnit.Spec,    // ST

                St6871RUnit.Spec,    // ST
                   
                StR785LUnit.Spec,    // ST

                StR785RUnit.Spec,    // ST

                StR9150LUnit.Spec,       // ST

                StR9150RUnit.Spec,       // ST

                StR9160LUnit.Spec,       // ST

                StR9160RUnit.Spec,       // ST

                StR9170LUnit.Spec,       // ST

                StR9170RUnit.Spec,       // ST

                StR9180LUnit.Spec,       // ST

                StR9180RUnit.Spec,       // ST

                StR8050LUnit.Spec,       // ST

                StR8050RUnit.Spec,       // ST

                StR8060LUnit.Spec,       // ST

                StR8060RUnit.Spec,       // ST

                StR8070LUnit.Spec,       // ST

                StR8070RUnit.Spec,       // ST
                       
                SwR600Unit.Spec,      // SW

                SwR671LUnit.Spec,     // SW

                SwR671RUnit.Spec,     // SW

                Sw9071LUnit.Spec,        // SW

                Sw9071RUnit.Spec,        // SW

                SwS705Unit.Spec,         // SW

                SwE6000LUnit.Spec,       // SW

                SwE6000RUnit.Spec,       // SW

                SwE6000Unit.Spec,        // SW

                SwM9050LUnit.Spec,       // SW
                
                SwM9050LAUnit.Spec,      // SW

                SwM9050RUnit.Spec,       // SW

                SwM8050LUnit.Spec,       // SW

                SwM8050LAUnit.Spec,      // SW

                SwM8050RUnit.Spec,       // SW

                SwE8000LUnit.Spec,       // SW

                SwE8000LSUnit.Spec,      // SW

                SwR9150LUnit.Spec,       // SW

                SwR9150RUnit.Spec,       // SW

                SwR9160LUnit.Spec,       // SW

                SwR9160RUnit.Spec,       // SW

                SwE6010LUnit.Spec,       // SW

                SwE6010LSUnit.Spec,      // SW

                SwE6010RUnit.Spec,       // SW

                 SmEww01Unit.Spec,      // EW

                EwWu101Unit.Spec,      // EW

                EwWu111Unit.Spec,    // EW

                FcR9100PUnit.Spec,// FC
            };

            // Shares the DefaultOrders array by reference.
            DiagnosisOrders = DefaultOrders;

            PresetOrders = new[]
            {
                BmDn100Unit.Spec,         // B機器（暫定

                BtDn110Unit.Spec,         // B機器（暫定

                SmBmr1Unit.Spec,        // BB

                SmBmr2Unit.Spec,        // BB

                SmBtr2Unit.Spec,        // BB

                DuE6000Unit.Spec,        // DU

                DuE6001Unit.Spec,        // DU

                DuE6002Unit.Spec,        // DU

                DuE6010Unit.Spec,        // DU

                DuE6012Unit.Spec,        // DU

                DuE6050Unit.Spec,        // DU

                DuE8000Unit.Spec,        // DU

                DuE8080Unit.Spec,        // DU

                St6770LUnit.Spec,        // ST

                St6770RUnit.Spec,        // ST

                St6870LUnit.Spec,    // ST

                St6870RUnit.Spec,    // ST

                St6871LUnit.Spec,    // ST

                St6871RUnit.Spec,    // ST

                St9070LUnit.Spec,        // ST

                St9070RUnit.Spec,        // ST

                St9071LUnit.Spec,        // ST

                St9071RUnit.Spec,        // ST

                StR785LUnit.Spec,    // ST

                StR785RUnit.Spec,    // ST

                StR8050LUnit.Spec,       // ST

                StR8050RUnit.Spec,       // ST

                StR8060LUnit.Spec,       // ST

                StR8060RUnit.Spec,       // ST

                StR8070LUnit.Spec,       // ST

                StR8070RUnit.Spec,       // ST

                StR9150LUnit.Spec,       // ST

                StR9150RUnit.Spec,       // ST

                StR9160LUnit.Spec,       // ST

                StR9160RUnit.Spec,       // ST

                StR9170LUnit.Spec,       // ST

                StR9170RUnit.Spec,       // ST

                StR9180LUnit.Spec,       // ST

                StR9180RUnit.Spec,       // ST

                StS705Unit.Spec,         // ST

                Sw9071LUnit.Spec,        // SW

                Sw9071RUnit.Spec,        // SW

                SwE6000LUnit.Spec,       // SW

                SwE6000RUnit.Spec,       // SW

                SwE6010LUnit.Spec,       // SW

                SwE6010LSUnit.Spec,      // SW

                SwE6010RUnit.Spec,       // SW

                SwE8000LSUnit.Spec,      // SW

                SwM8050LUnit.Spec,       // SW

                SwM8050RUnit.Spec,       // SW

                SwM9050LUnit.Spec,       // SW

                SwM9050RUnit.Spec,       // SW

                SwR600Unit.Spec,      // SW

                SwR671LUnit.Spec,     // SW

                SwR671RUnit.Spec,     // SW

                SwR9150LUnit.Spec,       // SW

                SwR9150RUnit.Spec,       // SW

                SwR9160LUnit.Spec,       // SW

                SwR9160RUnit.Spec,       // SW

                SwS705Unit.Spec,         // SW

                 SwRl70Unit.Spec,        // SWRL

                SwRl71Unit.Spec,        // SWRL

                ScE6000Unit.Spec,        // SC

                ScE6010Unit.Spec,        // SC

                ScE8000Unit.Spec,        // SC

                ScM9050Unit.Spec,        // SC

                ScM9051Unit.Spec,        // SC

                ScMt800Unit.Spec,        // SC

                ScS705Unit.Spec,         // SC

                Fd6870Unit.Spec,     // FD

                Fd9070Unit.Spec,         // FD

                FdM8070Unit.Spec,        // FD

                FdM9050Unit.Spec,        // FD

                FdM9070Unit.Spec,        // FD

                FdR8050Unit.Spec,        // FD

                FdR9150Unit.Spec,        // FD

                Rd6770Unit.Spec,         // RD

                Rd6770AUnit.Spec,        // RD

                Rd6870GSUnit.Spec,    // RD

                Rd6870SSUnit.Spec,    // RD

                Rd9070Unit.Spec,         // RD

                RdM8050GSUnit.Spec,      // RD

                RdM9050GSUnit.Spec,      // RD

                RdM9050SGSUnit.Spec,     // RD

                RdR8050GSUnit.Spec,      // RD

                RdR8050SSUnit.Spec,      // RD

                RdR9150Unit.Spec,        // RD

                MuS705Unit.Spec,         // MU

                SmMu71Unit.Spec,         // MU

                SmMu76Unit.Spec,         // MU
            };

            // The last element has no trailing comma. That is legal either way, but a new entry
            // appended after it needs one added.
            FwUpdateOrders = new[]
            {
                St6770LUnit.Spec,        // ST

                 St6770RUnit.Spec,        // ST

                St9070LUnit.Spec,        // ST

                St9070RUnit.Spec,        // ST

                St9071LUnit.Spec,        // ST

                St9071RUnit.Spec,        // ST

                StS705Unit.Spec,         // ST

                St6870LUnit.Spec,    // ST

                St6870RUnit.Spec,    // ST

                St6871LUnit.Spec,    // ST

                St6871RUnit.Spec,    // ST

                StR785LUnit.Spec,    // ST

                StR785RUnit.Spec,    // ST

                StR9150LUnit.Spec,       // ST

                StR9150RUnit.Spec,       // ST

                StR9160LUnit.Spec,       // ST

                StR9160RUnit.Spec,       // ST

                StR9170LUnit.Spec,       // ST

                StR9170RUnit.Spec,       // ST

                StR9180LUnit.Spec,       // ST

                StR9180RUnit.Spec,       // ST

                StR8050LUnit.Spec,       // ST

                StR8050RUnit.Spec,       // ST

                StR8060LUnit.Spec,       // ST

                StR8060RUnit.Spec,       // ST

                StR8070LUnit.Spec,       // ST

                StR8070RUnit.Spec,       // ST

                SwR600Unit.Spec,      // SW

                 SwR671LUnit.Spec,     // SW

                SwR671RUnit.Spec,     // SW

                Sw9071LUnit.Spec,        // SW

                Sw9071RUnit.Spec,        // SW

                SwS705Unit.Spec,         // SW

                SwE6000LUnit.Spec,       // SW

                SwE6000RUnit.Spec,       // SW

                SwM9050LUnit.Spec,       // SW

                SwM9050LAUnit.Spec,      // SW

                SwM9050RUnit.Spec,       // SW

                SwM8050LUnit.Spec,       // SW

                SwM8050LAUnit.Spec,      // SW

                SwM8050RUnit.Spec,       // SW

                SwE8000LUnit.Spec,       // SW

                SwE8000LSUnit.Spec,      // SW

                SwR9150LUnit.Spec,       // SW

                SwR9150RUnit.Spec,       // SW

                SwR9160LUnit.Spec,       // SW

                SwR9160RUnit.Spec,       // SW

                SwE6010LUnit.Spec,       // SW

                SwE6010LSUnit.Spec,      // SW

                SwE6010RUnit.Spec,       // SW

                SmEw67AEUnit.Spec,       // EW

                SmEw90AUnit.Spec,        // EW

                SmEw90BUnit.Spec,        // EW

                EwRs910Unit.Spec,        // EW

                ScS705Unit.Spec,         // SC

                ScE6000Unit.Spec,        // SC

                ScE6010Unit.Spec,        // SC

                ScM9050Unit.Spec,        // SC

                ScM9051Unit.Spec,        // SC

                ScMt800Unit.Spec,        // SC

                ScE8000Unit.Spec,        // SC

                Fd6770Unit.Spec,         // FD

                Fd9070Unit.Spec,         // FD

                Fd6870Unit.Spec,     // FD

                FdM9050Unit.Spec,        // FD

                FdM9070Unit.Spec,        // FD

                FdM8070Unit.Spec,        // FD

                FdR9150Unit.Spec,        // FD

                FdR8050Unit.Spec,        // FD

                Rd6770Unit.Spec,         // RD

                Rd9070Unit.Spec,         // RD

                Rd6870SSUnit.Spec,    // RD

                Rd6870GSUnit.Spec,    // RD

                RdM9050GSUnit.Spec,      // RD

                RdM9050SGSUnit.Spec,     // RD

                Rd6770AUnit.Spec,        // RD

                Rd7970AUnit.Spec,        // RD

                RdM8050GSUnit.Spec,      // RD

                RdR9150Unit.Spec,        // RD

                RdR8050SSUnit.Spec,      // RD

                RdR8050GSUnit.Spec,      // RD

                MuS705Unit.Spec,         // MU

                SmMu70Unit.Spec,         // MU

                SmMu71Unit.Spec,         // MU

                SmMu75Unit.Spec,         // MU

                SmMu76Unit.Spec,         // MU

                SwRl70Unit.Spec,        // SWRL

                SwRl71Unit.Spec,        // SWRL

                SmEww01Unit.Spec,      // EW

                EwWu101Unit.Spec,      // EW

                EwWu111Unit.Spec,    // EW

                SmBmr1Unit.Spec,        // BB

                SmBmr2Unit.Spec,        // BB

                SmBtr2Unit.Spec,        // BB

                Smrd79AUnit.Spec,         // B機器（暫定

                BmDn100Unit.Spec,         // B機器（暫定

                BtDn110Unit.Spec,         // B機器（暫定

                DuE6000Unit.Spec,        // DU

                DuE6001Unit.Spec,        // DU

                DuE6010Unit.Spec,        // DU

                DuE6050Unit.Spec,        // DU

                DuE8000Unit.Spec,        // DU

                DuE6002Unit.Spec,        // DU

                DuE6012Unit.Spec,        // DU

                DuE8080Unit.Spec,        // DU
            
                EwEx010Unit.Spec,        // EW

                EwEx020Unit.Spec         // EW
            };
        }
    }
}
