/*
 * Holds a ChargeResult, which starts as None, and an integer PowerInfo, both freely settable.
 */
namespace Torvofen.EtubeDataLinks
{
    public class ChargeDialogResult
    {
        public ChargeResult ChargeResult { get; set; }
        public int PowerInfo { get; set; }

        public ChargeDialogResult()
        {
            this.ChargeResult = ChargeResult.None;
        }
    }
}
