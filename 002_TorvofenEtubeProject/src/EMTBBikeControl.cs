/*
 * EMTB bike control that adds nothing beyond the inherited BikeControl behaviour.
 */
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject
{
    public class EMTBBikeControl : BikeControl
    {
        public EMTBBikeControl()
        {

        }
    }
}
