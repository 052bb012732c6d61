/*
 * Abstract base for the dummy system unit an adapter carries, such as BoschUnit or
 * OtherCompanyUnit.
 */
using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public abstract class Di2AdapterSystemUnit : Unit
    {
        public Di2AdapterSystemUnit(byte slotNo)
            : base(0xff)
        {
        }
    }
}
