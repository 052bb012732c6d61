/*
 * Groups two synchro mode bytes, a synchro shift limit byte and a gear position control flag,
 * created either zeroed or as a field-by-field copy of another instance.
 */
namespace Torvofen.EtubeProject.WizardView.Customize
{
    public class SynchroItemRoadInfo
    {
        // シンクロ変速モード1
        private byte synchroMode1;
        public byte SynchroMode1 { get => synchroMode1; set => synchroMode1 = value; }

        // シンクロ変速モード2
        private byte synchroMode2;
        public byte SynchroMode2 { get => synchroMode2; set => synchroMode2 = value; }

        // シンクロシフトリミット
        private byte synchroShiftLimit;
        public byte SynchroShiftLimit { get => synchroShiftLimit; set => synchroShiftLimit = value; }

        private bool gearPositionControl;
        public bool GearPositionControl { get => gearPositionControl; set => gearPositionControl = value; }
        public SynchroItemRoadInfo()
        {
            this.SynchroMode1 = 0;
            this.SynchroMode2 = 0;
            this.SynchroShiftLimit = 0;
            this.GearPositionControl = false;
        }
        /// <summary>
        /// Copies each of the four values, so later edits to either object leave the other
        /// unchanged; a null info throws NullReferenceException on the first read.
        /// </summary>
        public SynchroItemRoadInfo(SynchroItemRoadInfo info)
        {
            this.SynchroMode1 = info.SynchroMode1;
            this.SynchroMode2 = info.SynchroMode2;
            this.SynchroShiftLimit = info.SynchroShiftLimit;
            this.GearPositionControl = info.GearPositionControl;
        }
    }
}
