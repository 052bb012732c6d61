/*
 * Pairs a success flag with an untyped payload; both start as false and null until a caller sets
 * them.
 */
namespace Torvofen.EtubeDataLinks
{
    public class PowerMeterResponse
    {
        bool _Result = false;
        public bool Result {
            get { return _Result; }
            set { _Result = value; }
        }

        object _Response = null;
        public object Response {
            get { return _Response; }
            set { _Response = value; }
        }
    }
}
