/*
 * Maps boot-patch identifiers to unit generation numbers through one lookup table whose rows hold
 * an identifier, a replacement identifier and a generation. GetBootIdentifier translates the first
 * column into the second. GetGeneration strips the boot base-name prefix, optionally translates,
 * then reads the generation from the row whose second column matches.
 */
using System.Collections.Generic;
using System.Linq;
using Commons;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeCommons
{
    public class BootPatchGeneration
    {
        public static string GetBootIdentifier(string identifier)
        {
            if (ComparisonTable.Any(data => data.Item1 == identifier))
            {
                return  ComparisonTable.First(data => data.Item1 == identifier).Item2;
            }
            else
                return identifier;
        }

        public static int GetGeneration(string identifier, bool isPutInfo)
        {
            // Removes the "<BootBaseName>-" prefix that FirmwareFileManager.GetBootPatchFileName
            // adds, leaving the bare identifier to look up.
            string _identifier = identifier.Replace(Firmware.BootBaseName + "-", string.Empty);

            //if new and old mixed ID
            if(!isPutInfo)
                _identifier = GetBootIdentifier(_identifier);

            // An identifier with no matching row reports generation 0.
            if (ComparisonTable.Any(data => data.Item2 == _identifier))
            {
                switch (_identifier)
                {
                    default:
                        return ComparisonTable.First(data => data.Item2 == _identifier).Item3; //_UnitGeneration
                }
            }
            else
                return 0;
        }



        public static List<EtubeTuple<string, string, int>> ComparisonTable
            = new List<EtubeTuple<string, string, int>>()
        {
            EtubeTuple.Create(BootBatchIdentifier.Revision02, BootBatchIdentifier.Revision0A, 2)
        };
    }
}
