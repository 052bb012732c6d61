/*
 * Declares four exception types for initial-setting unit checks. Two of them carry data: the unit
 * specs that were not found, and assist and shift switch counts with a derived total. The other
 * two add nothing to the base exception.
 */
using Commons;
using Torvofen.EtubeDataLinks;
namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    public class UnitNotFoundException : System.Exception
    {
        /// <summary>
        /// The setter stores the caller's array reference as given, and the field stays null until
        /// it is set.
        /// </summary>
        private UnitSpec[] notFoundUnitSpecs;

        public UnitSpec[] NotFoundUnitSpecs
        {
            get
            {
                return notFoundUnitSpecs;
            }

            set
            {
                notFoundUnitSpecs = value;
            }
        }
    }
    public class SwitchSelectionFailedException : System.Exception
    {
    }
    public class UnsupportedUnitConnectedException : System.Exception
    {
    }
    public class TooManySwitchConnectedException : System.Exception
    {

        private int assistSwitchCount;

        private int shiftSwitchCount;
        public int AssistSwitchCount
        {
            get
            {
                return assistSwitchCount;
            }

            set
            {
                assistSwitchCount = value;
            }
        }

        public int ShiftSwitchCount
        {
            get
            {
                return shiftSwitchCount;
            }

            set
            {
                shiftSwitchCount = value;
            }
        }
        
        /// <summary>
        /// Summed on each read rather than stored, so it always matches the two counts. For
        /// example, 2 assist and 3 shift switches give 5.
        /// </summary>
        public int TotalSwitchCount
        {
            get
            {
                return AssistSwitchCount + ShiftSwitchCount;
            }
        }
    }
}
