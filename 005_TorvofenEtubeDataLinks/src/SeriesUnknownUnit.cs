/*
 * Fallback unit types for units whose series has no dedicated class, one class for each of nine
 * categories: BMR, EW, ST, RD, FD, EWW, FSUS, RSUS and SUSSW. Each concrete class builds one
 * static UnitSpec holding SeriesNo 0xff, its category and a model name. Its constructor passes the
 * slot to the base and assigns that spec, and Spec returns the spec without needing an instance.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    // 認識したユニットに対応するクラスが無い場合、このクラスが使われる
    public abstract class SeriesUnknownUnit : Unit
    {
        /// <summary>
        /// Only forwards the slot number to Unit and adds no state of its own.
        /// </summary>
        public SeriesUnknownUnit(byte slotNo)
            : base(slotNo)
        {
        }
    }

    // 認識したユニットに対応するクラスが無い場合、このクラスが使われる
    public class UnknownUnitMaster : SeriesUnknownUnit
    {
        /// <summary>
        /// These specs set no UnitNo and no firmware, so those members keep whatever UnitSpec
        /// initializes them to.
        /// </summary>
        private static UnitSpec spec_;

        static UnknownUnitMaster()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.BMR,
                SeriesNo = 0xff,
                ModelNo = "Unknown Unit BMR",
            };
        }

        //============================================================
        // コンストラクタ

        public UnknownUnitMaster(byte slotNo)
            : base(slotNo)
        {
            // The slot number is kept, so the unit still reports where it was found. Category and
            // model name come from the BMR fallback spec.
            spec = spec_;
        }

        public static UnitSpec Spec
        {
            get { return spec_; }
        }
    }

    /// <summary>
    /// Fallback for the EW category. Each instance reports the model name "Unknown Unit EW" in its
    /// own slot.
    /// </summary>
    public class UnknownUnitJunction : SeriesUnknownUnit
    {
        private static UnitSpec spec_;

        static UnknownUnitJunction()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.EW,
                SeriesNo = 0xff,
                ModelNo = "Unknown Unit EW",
            };
        }

        public UnknownUnitJunction(byte slotNo)
            : base(slotNo)
        {
            // The class-wide EW spec is assigned, so all such instances report the same category
            // and series.
            spec = spec_;
        }

        public static UnitSpec Spec
        {
            get { return spec_; }
        }

    }

    /// <summary>
    /// Fallback for the ST category, with the model name "Unknown Unit StSw".
    /// </summary>
    public class UnknownUnitStSw : SeriesUnknownUnit
    {
        private static UnitSpec spec_;

        static UnknownUnitStSw()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 0xff,
                ModelNo = "Unknown Unit StSw",
            };
        }

        public UnknownUnitStSw(byte slotNo)
            : base(slotNo)
        {
            spec = spec_;
        }

        public static UnitSpec Spec
        {
            get { return spec_; }
        }

    }

    /// <summary>
    /// Fallback for the RD category, with the model name "Unknown Unit RD".
    /// </summary>
    public class UnknownUnitRearShifting : SeriesUnknownUnit
    {
        private static UnitSpec spec_;

        static UnknownUnitRearShifting()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.RD,
                SeriesNo = 0xff,
                ModelNo = "Unknown Unit RD",
            };
        }

        public UnknownUnitRearShifting(byte slotNo)
            : base(slotNo)
        {
            spec = spec_;
        }

        public static UnitSpec Spec
        {
            get { return spec_; }
        }

    }

    /// <summary>
    /// Fallback for the FD category, with the model name "Unknown Unit FD".
    /// </summary>
    public class UnknownUnitFrontShifting : SeriesUnknownUnit
    {
        private static UnitSpec spec_;

        static UnknownUnitFrontShifting()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.FD,
                SeriesNo = 0xff,
                ModelNo = "Unknown Unit FD",
            };
        }

        public UnknownUnitFrontShifting(byte slotNo)
            : base(slotNo)
        {
            spec = spec_;
        }

        public static UnitSpec Spec
        {
            get { return spec_; }
        }

    }

    /// <summary>
    /// Fallback for the EWW category, with the model name "Unknown Unit EWW".
    /// </summary>
    public class UnknownUnitEww : SeriesUnknownUnit
    {
        private static UnitSpec spec_;

        static UnknownUnitEww()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.EWW,
                SeriesNo = 0xff,
                ModelNo = "Unknown Unit EWW",
            };
        }

        public UnknownUnitEww(byte slotNo)
            : base(slotNo)
        {
            spec = spec_;
        }

        public static UnitSpec Spec
        {
            get { return spec_; }
        }

    }

    /// <summary>
    /// Fallback for the FSUS category, with the model name "Unknown Unit FSUS".
    /// </summary>
    public class UnknownUnitFrontForkSUS : SeriesUnknownUnit
    {
        private static UnitSpec spec_;

        static UnknownUnitFrontForkSUS()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.FSUS,
                SeriesNo = 0xff,
                ModelNo = "Unknown Unit FSUS",
            };
        }

        public UnknownUnitFrontForkSUS(byte slotNo)
            : base(slotNo)
        {
            spec = spec_;
        }

        public static UnitSpec Spec
        {
            get { return spec_; }
        }

    }

    /// <summary>
    /// Fallback for the RSUS category, with the model name "Unknown Unit RSUS".
    /// </summary>
    public class UnknownUnitRearShockSUS : SeriesUnknownUnit
    {
        private static UnitSpec spec_;

        static UnknownUnitRearShockSUS()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.RSUS,
                SeriesNo = 0xff,
                ModelNo = "Unknown Unit RSUS",
            };
        }

        public UnknownUnitRearShockSUS(byte slotNo)
            : base(slotNo)
        {
            spec = spec_;
        }

        public static UnitSpec Spec
        {
            get { return spec_; }
        }

    }

    /// <summary>
    /// Fallback for the SUSSW category, with the model name "Unknown Unit SUSSW".
    /// </summary>
    public class UnknownUnitControlSwitchSUS : SeriesUnknownUnit
    {
        private static UnitSpec spec_;

        static UnknownUnitControlSwitchSUS()
        {
            spec_ = new UnitSpec()
            {
                Category = UnitCategory.SUSSW,
                SeriesNo = 0xff,
                ModelNo = "Unknown Unit SUSSW",
            };
        }

        public UnknownUnitControlSwitchSUS(byte slotNo)
            : base(slotNo)
        {
            spec = spec_;
        }

        public static UnitSpec Spec
        {
            get { return spec_; }
        }

    }
}
