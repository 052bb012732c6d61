/*
 * Works out which backed-up unit settings hold a real value. Each setting key has a sentinel
 * constant, and IsSetBackUp reports a value as set only when it differs from that key's sentinel.
 * CreateUnitLogDefinitionItems supplies the matching log definition items built by
 * DUUnitLogHelper. ScDisplayContents holds the raw display flag byte that the unit log code stores
 * on display units.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Torvofen.EtubeData;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public static class SCBackupHelper
    {
        /// <summary>
        /// Sentinels are the all-ones value of the field's width (65535 for ushort, 255 for byte),
        /// or short.MinValue (-32768) for the signed mounting angle; a read equal to its sentinel
        /// counts as not set.
        /// </summary>
        const int DEFAULT_TIRE_CIRCUM_FERENCE = ushort.MaxValue;
        const int DEFAULT_REAR_FORM = byte.MaxValue;
        const int DEFAULT_REAR_POWER_TYPE = byte.MaxValue;
        const int DEFAULT_MAX_GEAR = byte.MaxValue;
        const int DEFAULT_FRONT_TEETH = byte.MaxValue;
        const int DEFAULT_REAR_TEETH = byte.MaxValue;
        const int DEFAULT_LAMP = byte.MaxValue;
        const int DEFAULT_MOUNTINGANGLE = short.MinValue;
        const int DEFAULT_ASSIST_PATTERN = byte.MaxValue;
        const int DEFAULT_SHIFT_NUMBER_LIMIT = byte.MaxValue;

        /// <summary>
        /// Builds the nine items from DUUnitLogHelper in a fixed order, one for each key that
        /// IsSetBackUp checks.
        /// </summary>
        public static List<UnitLogDefinitionItem> CreateUnitLogDefinitionItems()
        {
            return new List<UnitLogDefinitionItem>(){
                DUUnitLogHelper.CreateItemTireCircumference(),
                DUUnitLogHelper.CreateItemRearForm(),
                DUUnitLogHelper.CreateItemRearPowerType(),
                DUUnitLogHelper.CreateItemMaxGear(),
                DUUnitLogHelper.CreateItemFrontTeeth(),
                DUUnitLogHelper.CreateItemRearTeeth(),
                DUUnitLogHelper.CreateItemLamp(),
                DUUnitLogHelper.CreateItemMountingAngle(),
                DUUnitLogHelper.CreateItemAssistPattern(),
            };
        }


        /// <summary>
        /// For example, key "MaxGear" with value 255 returns false, and with value 11 returns true.
        /// Key strings must match exactly and are case-sensitive.
        /// </summary>
        public static bool IsSetBackUp(string key, int value)
        {
            switch (key)
            {
                case "TireCircumference":
                    return DEFAULT_TIRE_CIRCUM_FERENCE != value;
                case "RearForm":
                    return DEFAULT_REAR_FORM != value;
                case "RearPowerType":
                    return DEFAULT_REAR_POWER_TYPE != value;
                case "MaxGear":
                    return DEFAULT_MAX_GEAR != value;
                case "FrontTeeth":
                    return DEFAULT_FRONT_TEETH != value;
                case "RearTeeth":
                    return DEFAULT_REAR_TEETH != value;
                case "Lamp":
                    return DEFAULT_LAMP != value;
                case "MountingAngle":
                    return DEFAULT_MOUNTINGANGLE != value;
                case "AssistPattern":
                    return DEFAULT_ASSIST_PATTERN != value;
                
                // A key without a sentinel is always treated as set, so its value is never
                // filtered out.
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// Holds one raw display flag byte. Each bit selects one display item, and the unit log readers
    /// mask it one bit at a time.
    /// </summary>
    public class ScDisplayContents
    {
        private byte flg; //Display Flag
        public byte Flg
        {
            get { return flg; }
            set { flg = value; }
        }
    }
}
