/*
 * Keeps a fixed table that pairs unit model names with three firmware versions each, and hands it
 * out keyed by a normalized inquiry key. The static constructor fills the private table once,
 * before the class is first used. Get walks every entry and passes each name through
 * GetInquiryKey. It copies the three versions into an array under the key that comes back, and
 * drops entries whose key is empty. GetInquiryKey normalizes a name through UnitUtil, strips
 * certain trailing suffixes such as "-L" or "-GS", and then lets a fixed list of exact names
 * override that result.
 */
namespace Torvofen.EtubeDataLinks
{
    using System;
    using System.Collections.Generic;
    using Torvofen.EtubeCommons;
    using Commons;

    /// <summary>
    /// Firmware Update Settings.
    /// 
    /// </summary>
    public static class DefaultUpdateSettings
    {
        /// <summary>
        /// The runtime runs this once, before the first access to Get or GetInquiryKey.
        /// Dictionary.Add throws on a repeated key, so every name added here must be distinct. If
        /// one repeats, type initialization fails and every later use of the class throws
        /// TypeInitializationException.
        /// </summary>
        static DefaultUpdateSettings()
        {
            // Each value holds three versions in a fixed order. Get copies Item1, Item2 and Item3
            // to array positions 0, 1 and 2, so that order carries through to callers. For
            // example, "DU-E8000" stores (0x04,0x01,0x02), (0x04,0x03,0x01) and (0x04,0x00,0x00),
            // in that order.
            defs = new Dictionary<string, EtubeTuple<FirmwareVersion, FirmwareVersion, FirmwareVersion>>();
            defs.Add("SM-BMR1", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x0a), new FirmwareVersion(0x03, 0x00, 0x0a), new FirmwareVersion(0x01, 0x01, 0x02)));
            defs.Add("SM-BMR2", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x0a), new FirmwareVersion(0x03, 0x00, 0x0a), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("BM-DN100", EtubeTuple.Create(new FirmwareVersion(0x04, 0x02, 0x05), new FirmwareVersion(0x04, 0x02, 0x05), new FirmwareVersion(0x04, 0x00, 0x02)));
            defs.Add("SM-BTR2", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x0a), new FirmwareVersion(0x03, 0x00, 0x0a), new FirmwareVersion(0x02, 0x00, 0x01)));
            defs.Add("BT-DN110", EtubeTuple.Create(new FirmwareVersion(0x04, 0x02, 0x05), new FirmwareVersion(0x04, 0x02, 0x05), new FirmwareVersion(0x04, 0x00, 0x01)));
            defs.Add("DU-E6000", EtubeTuple.Create(new FirmwareVersion(0x03, 0x01, 0x01), new FirmwareVersion(0x03, 0x01, 0x01), new FirmwareVersion(0x03, 0x01, 0x01)));
            defs.Add("DU-E6001", EtubeTuple.Create(new FirmwareVersion(0x03, 0x02, 0x05), new FirmwareVersion(0x03, 0x03, 0x03), new FirmwareVersion(0x03, 0x02, 0x05)));
            defs.Add("DU-E6010", EtubeTuple.Create(new FirmwareVersion(0x03, 0x02, 0x05), new FirmwareVersion(0x03, 0x03, 0x03), new FirmwareVersion(0x03, 0x02, 0x05)));
            defs.Add("DU-E6050", EtubeTuple.Create(new FirmwareVersion(0x03, 0x02, 0x05), new FirmwareVersion(0x03, 0x03, 0x03), new FirmwareVersion(0x03, 0x02, 0x05)));
            defs.Add("DU-E6002", EtubeTuple.Create(new FirmwareVersion(0x03, 0x01, 0x0b), new FirmwareVersion(0x03, 0x01, 0x0b), new FirmwareVersion(0x03, 0x01, 0x0b)));
            defs.Add("DU-E6012", EtubeTuple.Create(new FirmwareVersion(0x03, 0x01, 0x0b), new FirmwareVersion(0x03, 0x01, 0x0b), new FirmwareVersion(0x03, 0x01, 0x0b)));
            defs.Add("DU-E8000", EtubeTuple.Create(new FirmwareVersion(0x04, 0x01, 0x02), new FirmwareVersion(0x04, 0x03, 0x01), new FirmwareVersion(0x04, 0x00, 0x00)));
            defs.Add("DU-E8080", EtubeTuple.Create(new FirmwareVersion(0x04, 0x03, 0x01), new FirmwareVersion(0x04, 0x03, 0x01), new FirmwareVersion(0x04, 0x03, 0x01)));
            defs.Add("EW-EX010", EtubeTuple.Create(new FirmwareVersion(0x03, 0x02, 0x03), new FirmwareVersion(0x03, 0x02, 0x03), new FirmwareVersion(0x03, 0x00, 0x02)));
            defs.Add("EW-EX020", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("SM-EW67-A-E", EtubeTuple.Create(new FirmwareVersion(0x02, 0x00, 0x02), new FirmwareVersion(0x02, 0x00, 0x02), new FirmwareVersion(0x01, 0x00, 0x01)));
            defs.Add("SM-EW90-A", EtubeTuple.Create(new FirmwareVersion(0x02, 0x02, 0x00), new FirmwareVersion(0x02, 0x02, 0x00), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("SM-EW90-B", EtubeTuple.Create(new FirmwareVersion(0x02, 0x02, 0x00), new FirmwareVersion(0x02, 0x02, 0x00), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("EW-RS910", EtubeTuple.Create(new FirmwareVersion(0x03, 0x01, 0x02), new FirmwareVersion(0x03, 0x01, 0x02), new FirmwareVersion(0x03, 0x01, 0x02)));
            defs.Add("SC-S705", EtubeTuple.Create(new FirmwareVersion(0x02, 0x04, 0x04), new FirmwareVersion(0x02, 0x04, 0x04), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("SC-E6000", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x02, 0x06, 0x01)));
            defs.Add("SC-E6010", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x05), new FirmwareVersion(0x03, 0x00, 0x05), new FirmwareVersion(0x03, 0x00, 0x05)));
            defs.Add("SC-E8000", EtubeTuple.Create(new FirmwareVersion(0x04, 0x00, 0x02), new FirmwareVersion(0x04, 0x00, 0x02), new FirmwareVersion(0x04, 0x00, 0x02)));
            defs.Add("SC-M9050", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x02), new FirmwareVersion(0x03, 0x00, 0x02), new FirmwareVersion(0x03, 0x00, 0x02)));
            defs.Add("SC-M9051", EtubeTuple.Create(new FirmwareVersion(0x04, 0x01, 0x01), new FirmwareVersion(0x04, 0x01, 0x01), new FirmwareVersion(0x04, 0x01, 0x01)));
            defs.Add("SC-MT800", EtubeTuple.Create(new FirmwareVersion(0x04, 0x00, 0x08), new FirmwareVersion(0x04, 0x00, 0x08), new FirmwareVersion(0x04, 0x00, 0x08)));
            defs.Add("FD-6770", EtubeTuple.Create(new FirmwareVersion(0x02, 0x00, 0x02), new FirmwareVersion(0x02, 0x00, 0x02), new FirmwareVersion(0x01, 0x01, 0x02)));
            defs.Add("FD-6870", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x03, 0x01)));
            defs.Add("FD-9070", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("FD-M8070", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("FD-M9050", EtubeTuple.Create(new FirmwareVersion(0x03, 0x05, 0x01), new FirmwareVersion(0x03, 0x05, 0x01), new FirmwareVersion(0x03, 0x04, 0x01)));
            defs.Add("FD-M9070", EtubeTuple.Create(new FirmwareVersion(0x03, 0x05, 0x01), new FirmwareVersion(0x03, 0x05, 0x01), new FirmwareVersion(0x03, 0x04, 0x01)));
            defs.Add("FD-R9150", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x09), new FirmwareVersion(0x03, 0x00, 0x09), new FirmwareVersion(0x03, 0x00, 0x09)));
            defs.Add("FD-R8050", EtubeTuple.Create(new FirmwareVersion(0x03, 0x01, 0x00), new FirmwareVersion(0x03, 0x01, 0x00), new FirmwareVersion(0x03, 0x01, 0x00)));
            defs.Add("RD-6770", EtubeTuple.Create(new FirmwareVersion(0x02, 0x00, 0x02), new FirmwareVersion(0x02, 0x00, 0x02), new FirmwareVersion(0x01, 0x03, 0x00)));
            defs.Add("RD-6770-A", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x02), new FirmwareVersion(0x03, 0x00, 0x02), new FirmwareVersion(0x03, 0x00, 0x02)));
            // Names containing "-GS" lose that suffix in GetInquiryKey, so this entry is published
            // under "RD-6870".
            defs.Add("RD-6870-GS", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x02, 0x05, 0x00)));
            defs.Add("RD-9070", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("RD-M8050-GS", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x02), new FirmwareVersion(0x03, 0x00, 0x02), new FirmwareVersion(0x03, 0x00, 0x02)));
            defs.Add("RD-M9050-GS", EtubeTuple.Create(new FirmwareVersion(0x03, 0x01, 0x01), new FirmwareVersion(0x03, 0x01, 0x02), new FirmwareVersion(0x03, 0x00, 0x05)));
            defs.Add("MU-S705", EtubeTuple.Create(new FirmwareVersion(0x02, 0x04, 0x02), new FirmwareVersion(0x02, 0x04, 0x02), new FirmwareVersion(0x02, 0x02, 0x01)));
            defs.Add("RD-R9150", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x03), new FirmwareVersion(0x03, 0x00, 0x03), new FirmwareVersion(0x03, 0x00, 0x03)));
            defs.Add("RD-R8050-GS", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x03), new FirmwareVersion(0x03, 0x00, 0x03), new FirmwareVersion(0x03, 0x00, 0x03)));
            // Part numbers with a description in parentheses match no suffix rule. If the
            // normalized name still reads exactly like this, GetInquiryKey's switch replaces it,
            // and this entry is published as "SM-MU70".
            defs.Add("820-00-876 (Front Fork Actuator)", EtubeTuple.Create(new FirmwareVersion(0x02, 0x01, 0x03), new FirmwareVersion(0x02, 0x01, 0x03), new FirmwareVersion(0x02, 0x01, 0x03)));
            defs.Add("820-09-002 (Front Fork Actuator)", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x02), new FirmwareVersion(0x03, 0x00, 0x02), new FirmwareVersion(0x03, 0x00, 0x02)));
            defs.Add("820-00-877 (Rear Shock Actuator)", EtubeTuple.Create(new FirmwareVersion(0x02, 0x01, 0x03), new FirmwareVersion(0x02, 0x01, 0x03), new FirmwareVersion(0x02, 0x01, 0x03)));
            defs.Add("820-09-010 (Rear Shock Actuator)", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x02), new FirmwareVersion(0x03, 0x00, 0x02), new FirmwareVersion(0x03, 0x00, 0x02)));
            defs.Add("820-00-878 (2/3-position Switch)", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("820-09-006 (3-position Switch)", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            // Names ending in "-L" are published without it: "ST-6770-L" becomes "ST-6770".
            // Neighbouring rows therefore must not reduce to the same key, or Get's Add throws.
            defs.Add("ST-6770-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x01, 0x00, 0x01)));
            defs.Add("ST-6870-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x02, 0x00)));
            defs.Add("ST-6871-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x02, 0x00)));
            defs.Add("ST-9070-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x00, 0x01)));
            defs.Add("ST-9071-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("ST-R785-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x02, 0x00)));
            // The "-R" rule trims this name to "ST-S705".
            defs.Add("ST-S705-R", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("ST-R9150-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("ST-R9160-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("ST-R9170-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("ST-R9180-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("ST-R8050-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("ST-R8060-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("ST-R8070-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("SW-9071-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x00, 0x02)));
            // The switch in GetInquiryKey maps this name, and the "for Shift" variant, to
            // "SW-E6000". Only the Assist form is in the table, so Get publishes one "SW-E6000"
            // entry.
            defs.Add("SW-E6000 for Assist", EtubeTuple.Create(new FirmwareVersion(0x02, 0x06, 0x00), new FirmwareVersion(0x02, 0x06, 0x00), new FirmwareVersion(0x02, 0x06, 0x00)));
            defs.Add("SW-M8050-L for Shift", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x04), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("SW-M9050-L for Shift", EtubeTuple.Create(new FirmwareVersion(0x03, 0x01, 0x01), new FirmwareVersion(0x03, 0x01, 0x01), new FirmwareVersion(0x03, 0x01, 0x01)));
            defs.Add("SW-R600", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("SW-R671-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("SW-S705", EtubeTuple.Create(new FirmwareVersion(0x03, 0x01, 0x00), new FirmwareVersion(0x03, 0x01, 0x00), new FirmwareVersion(0x02, 0x00, 0x02)));
            defs.Add("SW-E8000-L for Assist", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x03), new FirmwareVersion(0x03, 0x00, 0x03), new FirmwareVersion(0x03, 0x00, 0x03)));
            defs.Add("SW-R9150-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("SW-R9160-L", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("SW-E6010-L for Assist", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00), new FirmwareVersion(0x03, 0x00, 0x00)));
            defs.Add("SM-EWW01", EtubeTuple.Create(new FirmwareVersion(0x03, 0x00, 0x03), new FirmwareVersion(0x03, 0x00, 0x03), new FirmwareVersion(0x03, 0x00, 0x01)));
            defs.Add("EW-WU101", EtubeTuple.Create(new FirmwareVersion(0x04, 0x00, 0x07), new FirmwareVersion(0x04, 0x00, 0x07), new FirmwareVersion(0x04, 0x00, 0x07)));
            defs.Add("EW-WU111", EtubeTuple.Create(new FirmwareVersion(0x04, 0x01, 0x01), new FirmwareVersion(0x04, 0x01, 0x01), new FirmwareVersion(0x04, 0x01, 0x01)));
        }

        /// <summary>
        /// Written only by the static constructor and read only by Get. Its keys are raw unit names
        /// that may still carry suffixes, unlike the keys Get returns.
        /// </summary>
        private static IDictionary<string, EtubeTuple<FirmwareVersion, FirmwareVersion, FirmwareVersion>> defs;

        /// <summary>
        /// Get FirmwareVersion
        /// 
        /// </summary>
        /// <returns>Firmware Version</returns>
        public static Dictionary<string, FirmwareVersion[]> Get()
        {
            // A new dictionary and new arrays are built on each call. Adding or removing entries
            // in the result leaves defs untouched.
            var res = new Dictionary<string, FirmwareVersion[]>();
            string keyWoS;
            FirmwareVersion[] fs;
            // Dictionary enumeration order is not guaranteed, so callers should look entries up by
            // key rather than rely on their order.
            foreach (var item in defs)
            {
                // The raw table name is turned into the key callers will use. For example,
                // "ST-R9150-L" becomes "ST-R9150".
                keyWoS = GetInquiryKey(item.Key);
                // An empty key marks a name that should not be published. One example is the names
                // GetInquiryKey's first switch case blanks out. Another is a name made only of
                // suffix characters, such as "-L".
                if (keyWoS != null && keyWoS != string.Empty)
                {
                    // The tuple is flattened into a three-element array, keeping the tuple's item
                    // order as index 0 to 2.
                    fs = new FirmwareVersion[] { item.Value.Item1, item.Value.Item2, item.Value.Item3 };
                    // Add throws ArgumentException if two table names reduce to the same key. For
                    // example, "X-L" and "X-R" would both become "X". Any new row must keep the
                    // reduced keys unique.
                    res.Add(keyWoS, fs);
                }
            }
            return res;
        }

        /// <summary>
        /// Get inquiryKey from item name.
        /// </summary>
        /// <param name="unitName">UnitName</param>
        /// <returns>inquiryKey</returns>
        public static string GetInquiryKey(string unitName)
        {
            // Starts empty so that a name matching no rule still ends with a defined value before
            // the switch.
            var inquiryKey = string.Empty;
            // Normalization happens first, so both the suffix tests and the switch below see the
            // UnitUtil result, not the caller's original string.
            unitName = UnitUtil.GetModelNoWithoutSwitchType(unitName);
            // The suffix tests run in order and only the first match applies. The first two
            // require the suffix at the end of the name; the rest only test whether the text
            // appears anywhere.
            if (unitName.IsMatch("-L$"))
            {
                // TrimEnd treats the array as a set and strips any trailing run of those
                // characters. "ST-R9150-L" loses 'L' and '-', then stops at '0', giving
                // "ST-R9150".
                inquiryKey = unitName.TrimEnd(new char[] { '-', 'L' });
            }
            else if (unitName.IsMatch("-R$"))
            {
                // Same set-based trim with 'R': "ST-S705-R" becomes "ST-S705".
                inquiryKey = unitName.TrimEnd(new char[] { '-', 'R' });
            }
            else if (unitName.Contains("-SS"))
            {
                // The test uses Contains, but TrimEnd only removes characters at the end. A name
                // like "XX-SS" becomes "XX", while "XX-SS1" keeps its whole name because '1' is
                // not in the set.
                inquiryKey = unitName.TrimEnd(new char[] { '-', 'S', 'S' });
            }
            else if (unitName.Contains("-GS"))
            {
                // "RD-M9050-GS" loses 'S', 'G' and '-', then stops at '0', giving "RD-M9050". The
                // same happens to "RD-R8050-GS", which becomes "RD-R8050".
                inquiryKey = unitName.TrimEnd(new char[] { '-', 'G', 'S' });
            }
            else if (unitName.Contains("-SGS"))
            {
                // "-SGS" does not contain "-SS" or "-GS" as a substring, so names with it reach
                // this branch. "XX-SGS" trims to "XX".
                inquiryKey = unitName.TrimEnd(new char[] { '-', 'S', 'G', 'S' });
            }
            else
            {
                // Names with none of the suffixes pass through unchanged. "DU-E8000" and
                // "SM-EW90-A" keep their full text, since "-A" is not one of the handled suffixes.
                inquiryKey = unitName;
            }

            // The switch tests the normalized but untrimmed unitName, not inquiryKey. Any case
            // listed here overrides whatever the suffix step produced.
            switch (unitName)
            {
                // These two names get an empty key. Get treats an empty key as "leave this unit
                // out of the result".
                case "SM-RD79A":
                case "RD-7970-A":
                    inquiryKey = string.Empty;
                    break;
                // Each long part number with a description maps to a short model-style key. The
                // match is exact, so any change in spacing or wording falls through to default and
                // keeps the full name as the key.
                case "820-00-876 (Front Fork Actuator)":
                    inquiryKey = "SM-MU70";
                    break;
                case "820-09-002 (Front Fork Actuator)":
                    inquiryKey = "SM-MU71";
                    break;
                case "820-00-877 (Rear Shock Actuator)":
                    inquiryKey = "SM-MU75";
                    break;
                case "820-09-010 (Rear Shock Actuator)":
                    inquiryKey = "SM-MU76";
                    break;
                case "820-00-878 (2/3-position Switch)":
                    inquiryKey = "SW-RL70";
                    break;
                case "820-09-006 (3-position Switch)":
                    inquiryKey = "SW-RL71";
                    break;
                // Both switch variants share one key, so a table holding both names would make
                // Get's Add throw on the second one.
                case "SW-E6000 for Assist":
                case "SW-E6000 for Shift":
                    inquiryKey = "SW-E6000";
                    break;
                default:
                    break;
            }

            // The result is empty for the blanked names in the switch and for names made entirely
            // of trimmed characters. Otherwise it is the trimmed or overridden name.
            return inquiryKey;
        }
    }
}
