/*
 * Turns the two diagnosis error bytes returned by the adapter into a Di2AdapterError flag set.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public static class Di2AdapterErrorConverter
    {
        public static Di2AdapterError Convert(byte[] errorFlags)
        {
            // Null, or any length other than exactly two, throws ArgumentException.
            if (errorFlags == null || errorFlags.Length != 2)
            {
                throw new System.ArgumentException("errorFlags");
            }

            // BitConverter uses the host byte order, so on a little-endian host {0x01, 0x80}
            // becomes 0x8001.
            return (Di2AdapterError)(ushort)System.BitConverter.ToUInt16(errorFlags, 0);
        }
    }
}
