/*
 * Holds fixed string keys, grouped as component image names and error names, so other code can
 * refer to a field instead of repeating the literal text.
 */
namespace Torvofen.EtubeProject
{
    /// <summary>
    /// Only public const strings are declared; C# copies const values into each referencing
    /// assembly at compile time, so a changed value reaches those assemblies only after they are
    /// rebuilt.
    /// </summary>
    public class BikeViewImageNameKeys
    {
        /// <summary>
        /// In this group each field name differs from its string value, so code that compares or
        /// builds these strings must use the value, not the field name.
        /// </summary>
        public const string BMR = "SM_BMR2";
        public const string BTR2 = "ST_BT2";
        public const string DU = "DU_E6000";
        public const string EX = "EW_EX010";
        public const string BT = "BT_E6000";
        public const string EW1 = "SM_EW67_A_E";
        public const string EW2 = "SM_EW90_A";
        public const string SC1 = "SC_M9050";
        public const string SC2 = "SC_E6010";
        public const string FD = "front_derailleur";
        public const string RD = "rear_derailleur";
        public const string MU = "MU_S705";
        public const string FSUS = "SM_MU70";
        public const string RSUS = "SM_MU75";
        public const string SUSSW = "SW_RL70";
        public const string STBL = "shift_brake_lever";
        public const string ST9071 = "ST_RS9071R";
        public const string SWE9071 = "SW_9071";
        public const string SWE6000 = "SW_E6000";
        public const string SWSS = "shisting_switch";
        public const string SWR600 = "SW_R600";
        public const string EWW = "SM_EWW01";

        /// <summary>
        /// Each error key's value equals its field name, e.g. EwwError holds "EwwError", unlike the
        /// component keys above.
        /// </summary>
        public const string UnknownError = "UnknownError";
        public const string MasterError = "MasterError";
        public const string BtError = "BtError";
        public const string EbikeError = "EbikeError";
        public const string JunctionError = "JunctionError";
        public const string StSwError = "StSwError";
        public const string RshiftError = "RshiftError";
        public const string FshiftError = "FshiftError";
        public const string EwwError = "EwwError";
        public const string SusFrontError = "SusFrontError";
        public const string SusRearError = "SusRearError";
        public const string SusControlError = "SusControlError";
    }
}
