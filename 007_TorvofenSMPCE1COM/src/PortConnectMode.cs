/*
 * Empty class with only a parameterless constructor; it holds no state.
 */
namespace Torvofen.SMPCE1COM
{
    public class PortConnectMode
    {
        public PortConnectMode() { }
    }
}
