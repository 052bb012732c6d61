/*
 * Exception that carries how many assist and shift switches were counted, plus a model number.
 */
namespace Torvofen.EtubeProject.WizardView.Preset
{
    public class TooManySwitchConnectedException : System.Exception
    {
        public int AssistSwitchCount { get; set; }
        public int ShiftSwitchCount { get; set; }
        /// <summary>
        /// Computed on each read, so it follows later changes to either count.
        /// </summary>
        public int TotalSwitchCount => this.AssistSwitchCount + this.ShiftSwitchCount;
        public string ModelNo { get; set; }
    }
}
