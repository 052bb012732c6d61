/*
 * Holds a PC interface device's name, its vendor and product ID strings and a capacitor flag; any
 * code can read them, but only code in the same assembly can set them.
 */
namespace Torvofen.EtubeDataLinks
{
    public class PcInterfaceDeviceSpec
    {
        /// <summary>
        /// Each string stays null until code in the assembly assigns it.
        /// </summary>
        string name;
        public string Name
        {
            get { return name; }
            internal set { name = value; }
        }

        string vender;
        public string VenderId
        {
            get { return vender; }
            internal set { vender = value; }
        }

        string product;
        public string ProductId
        {
            get { return product; }
            internal set { product = value; }
        }

        /// <summary>
        /// False until set.
        /// </summary>
        bool hasCapacitor;
        public bool HasCapacitor
        {
            get { return hasCapacitor; }
            internal set { hasCapacitor = value; }
        }
    }
}
