/*
 * Lets a switch unit be flipped between its two switch types.
 */
namespace Torvofen.EtubeDataLinks
{
    public interface ISwitchTypeVariable
    {
        Unit SetSwitchType(byte switchType);

        byte? GetOppositionSwitchValue();
    }
}
