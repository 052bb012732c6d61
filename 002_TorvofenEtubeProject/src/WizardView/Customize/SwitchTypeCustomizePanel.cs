using System;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using System.Linq;
using Constants = Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary> Switch Type Customize Panel </summary>
    public partial class SwitchTypeCustomizePanel : WizardContentPanel
    {
        #region - Member Field -

        /// <summary> Switch type value of a shift switch </summary>
        private const byte ShiftSwitchType = 0;

        /// <summary> Switch type value of an assist switch </summary>
        private const byte AssistSwitchType = 2;

        /// <summary> Recognition Worker </summary>
        private Worker recognitionWorker = null;

        #endregion

        #region - Public Construnctor -

        /// <summary> SwitchTypeCustomizePanel </summary>
        public SwitchTypeCustomizePanel()
        {
            InitializeComponent();

            //Hide Right Button
            RightButtonVisible = false;
        }

        #endregion

        #region - Overrides -

        /// <summary> Starting the process </summary>
        internal override void OnStart()
        {
            base.OnStart();

            //Change switch unit's status to select.
            ChangeSwitchUnitsStatusToSelect();
        }

        /// <summary> Stopping the process </summary>
        internal override void OnStop()
        {
            // Statuses go back to Normal so the Select and Double highlighting set on this page
            // does not remain after it stops.
            base.OnStop();

            //Reset switch unit's status.
            ResetSwitchUnitsStatus();
        }

        #endregion

        #region - Condition Methods for Order of Process -

        /// <summary> Change switch unit's status to select </summary>
        private void ChangeSwitchUnitsStatusToSelect()
        {
            // All VariableSwitch's UnitStatus is set to UnitStatus.Select.
            UnitManager.ConnectedUnitList
                .Where(u => Constants.Units.SwitchGroups.VariableSwitches.Contains(u.UnitSpec.ModelNo))
                .ForEach(u => u.Status = UnitStatus.Select);
        }

        /// <summary> Reset switch unit's status. </summary>
        private void ResetSwitchUnitsStatus()
        {
            // All VariableSwitch's UnitStatus is set to UnitStatus.Normal.
            UnitManager.ConnectedUnitList
                .Where(u => Constants.Units.SwitchGroups.VariableSwitches.Contains(u.UnitSpec.ModelNo))
                .ForEach(u => u.Status = UnitStatus.Normal);
        }

        #endregion

        #region - EvnetHandler -

        /// <summary> Load </summary>
        private void DoLoad(object sender, EventArgs e)
        {
            //Get the VariableSwitch units whose switch type can be changed.
            var connectedUnits = UnitManager.ConnectedUnitList
                .Where(u => Constants.Units.SwitchGroups.VariableSwitches.Contains(u.UnitSpec.ModelNo)
                            && SwitchUnitCommon.IsSupportedChangeType(u)
                            && SwitchUnitCommon.HasAfterChangeCompatibility(u)).ToArray();

            int unitCount = connectedUnits.Count();
            // Distinct lists each attribute name once, joined with "/" in the message.
            string[] attributeNames = connectedUnits
                .Select(u => SwitchUnitCommon.GetRemoveAttributeName(u.UnitSpec.ModelNo))
                .Distinct().ToArray();

            // Display message
            if (unitCount > 1)
            {
                // Multiple units are connected
                label1.Text = string.Format(this.GetLocalText("label1"), string.Join("/", attributeNames));

                // Start recognition
                StartRecognition();
            }
            else
            {
                // One unit is connected
                label1.Text = string.Format(this.GetLocalText("Msg7"), attributeNames.FirstOrDefault());

                // With a single unit there is nothing to choose from, so it is shown at once and
                // no recognition worker is started.
                connectionUnitInfo(connectedUnits.First());
            }
        }

        /// <summary> Start Recognition </summary>
        private void StartRecognition()
        {
            // Create worker
            this.recognitionWorker = new Worker(this, this.recognitionWorker_DoWork);
            // The handler is attached before Start so that no progress report is raised without a
            // listener.
            this.recognitionWorker.ProgressChanged += this.recognitionWorker_ProgressChanged;

            // Start recognition
            this.recognitionWorker.Start();
        }

        /// <summary> Stop Recognition </summary>
        private void StopRecognition()
        {
            // Stop recognition
            this.recognitionWorker?.ShutDown();
        }

        /// <summary> recognitionWorker_DoWork </summary>
        private void recognitionWorker_DoWork(object sender, WorkerEventArgs e)
        {
            byte switchNoRider = 0x04;
            byte switchIn = 0x00;
            byte switchIn2 = 0x38;
            var timeout = 200;

            //Get the VariableSwitch units whose switch type can be changed.
            var connectedUnits = UnitManager.ConnectedUnitList
                .Where(u => Constants.Units.SwitchGroups.VariableSwitches.Contains(u.UnitSpec.ModelNo)
                    && SwitchUnitCommon.IsSupportedChangeType(u)
                    && SwitchUnitCommon.HasAfterChangeCompatibility(u))
                .ToArray();

            // The finally ends and clears the cache for both commands, even if polling throws or
            // is cancelled partway.
            try
            {
                while (true)
                {
                    // A break here only leaves the foreach. The check after it is what ends the
                    // while loop.
                    foreach (var unit in connectedUnits)
                    {
                        //When the cancel button has been pressed, stop the process.
                        if (this.recognitionWorker.IsWorkCanceling) break;

                        //Specify a current unit in the EtubeDataLinks driver.
                        if (EtubeDataLinksPce.SetTargetAddress(unit.SlotNo) != SMPCE1COM.CommunicationResult.Normal)
                        {
                            //Don't process if the current unit code setting failed.
                            continue;
                        }

                        // Start cache command log
                        for (int i = 0; i < 2; i++)
                        {
                            // The index alternates between 0 and 1, so each unit is polled for
                            // switchIn and then switchIn2, each Fetch waiting up to the timeout.
                            byte command = i % 2 == 0 ? switchIn : switchIn2;
                            // Clearing before starting the cache keeps an earlier response from
                            // being reported again as a new press.
                            UnitCommandCacheManager.Instance.Clear(switchNoRider, command);
                            UnitCommandCacheManager.Instance.StartCache(switchNoRider, command);

                            // Wait for recieveing data
                            var data = UnitCommandCacheManager.Instance.Fetch(switchNoRider, command, timeout);

                            // A null result means nothing arrived for this command within the
                            // timeout.
                            if (data != null)
                            {
                                Log.CommunicationLog(unit.UnitSpec.ModelNo,
                                    string.Format("Receive {1} from slot {0}.", unit.SlotNo, command == switchIn ? "DCC_CMD_SW_IN_SET_C" : "DCC_CMD_SW_IN2_SET_C"));

                                // Report progress
                                this.recognitionWorker.ReportProgress(unit);
                            }
                        }
                    }

                    //When the cancel button has been pressed, exit the loop.
                    if (this.recognitionWorker.IsWorkCanceling) break;
                }
            }
            finally
            {
                // Clear Cache
                UnitCommandCacheManager.Instance.EndCache(switchNoRider, switchIn);
                // Both commands are cleaned up whichever one was polled last.
                UnitCommandCacheManager.Instance.Clear(switchNoRider, switchIn);
                UnitCommandCacheManager.Instance.EndCache(switchNoRider, switchIn2);
                UnitCommandCacheManager.Instance.Clear(switchNoRider, switchIn2);
            }
        }

        // Switch pressed unit
        private Unit switchPressedUnit;

        /// <summary> disposition process of progress is changed </summary>
        private void recognitionWorker_ProgressChanged(object sender, WorkerProgressEventArgs e)
        {
            //connected units information display
            switchPressedUnit = e.State as Unit;
            swTypeRecognition();
        }

        /// <summary> disposition process after the change and clicked button to Assist. </summary>
        private void btnChangeToAssist_Click(object sender, EventArgs e)
        {
            // Both buttons take the same path. The target type comes from the pressed unit's
            // current type, not from which button was clicked.
            ConfirmAndGoNextPanel();
        }

        /// <summary>  disposition process after the change and clicked button to Shift. </summary>
        private void btnChangeToShift_Click(object sender, System.EventArgs e)
        {
            ConfirmAndGoNextPanel();
        }

        /// <summary> disposition process after the change and clicked button </summary>
        private void ConfirmAndGoNextPanel()
        {
            // Stop recognition
            StopRecognition();

            // These counts cover every connected unit with the given switch type, not only the
            // changeable switches found in DoLoad.
            var shiftCount = UnitManager.ConnectedUnitList.Where(u => u.UnitSpec.SwitchType == ShiftSwitchType).Count();
            var assistCount = UnitManager.ConnectedUnitList.Where(u => u.UnitSpec.SwitchType == AssistSwitchType).Count();
            // SwE8000L units are counted only for the shift limit below.
            var swE8000l = UnitManager.GetAll(SwE8000LUnit.Spec.ModelNo).Count();

            DialogResult result = System.Windows.Forms.DialogResult.None;
            // Counts are adjusted to what they will be after the change. A shift switch becomes
            // assist; any other type is treated as assist becoming shift. Example: 2 shift and 1
            // assist, pressing a shift switch gives 1 shift and 2 assist.
            if (switchPressedUnit.UnitSpec.SwitchType == ShiftSwitchType)
            {
                shiftCount--;
                assistCount++;
            }
            else
            {
                shiftCount++;
                assistCount--;
            }

            if (switchPressedUnit.UnitSpec.SwitchType == ShiftSwitchType)
            {
                // A separate confirmation is asked when the change would leave no shift switch at
                // all, unless the bike type is CityTrekking.
                if (shiftCount == 0 && ApplicationCommons.CurrentBikeType.BikeType != BikeType.CityTrekking)
                    result = MessageDialog.ShowConfirm(this.GetLocalText("Msg5")); // NO SHIFT NO ASSIST
                else
                    result = MessageDialog.ShowConfirm(string.Format(this.GetLocalText("Msg4"), this.GetLocalText("Msg2")));// Assist
            }
            else
            {
                // Changing to shift is blocked on an EMTB once shift switches plus SwE8000L
                // units would exceed one. Example: 1 shift becomes 2, plus 0 SwE8000L, gives 2 and
                // a warning instead of a confirmation.
                if (shiftCount + swE8000l <= 1 || ApplicationCommons.CurrentBikeType.BikeType != BikeType.EMTB)
                    result = MessageDialog.ShowConfirm(string.Format(this.GetLocalText("Msg4"), this.GetLocalText("Msg1")));// Shift
                else
                    result = MessageDialog.ShowWarning(GetLocalText("Msg8")); // NO SHIFT+ASSIST TWICE
            }

            // Confirm dialog
            if (!datalink.IsOpen) { }
            else if (result == DialogResult.Yes)
            {
                //Switch Type Setting Process update
                var nextPanel = new SwitchTypeSetProgressPanel();
                // The pressed unit is handed over as the unit whose type the next panel sets.
                nextPanel.TargetUnit = this.switchPressedUnit;

                // Go to next panel
                this.WizardControl.Next(nextPanel);
            }
            else
            {
                // Restart recognition
                if (shiftCount + assistCount > 1)
                {
                    // The plus and minus one adjustments cancel out, so this sum is the number of
                    // connected shift and assist units before the change. Recognition resumes only
                    // when there is more than one to choose from.
                    this.StartRecognition();
                }
            }
        }

        #endregion

        #region - switch type Recognition Method -

        /// <summary>disposition of recognition result of switch type to display on the label</summary>
        private void connectionUnitInfo(Unit switches)
        {
            // The unit is taken as pressed without waiting for a button press on it.
            switchPressedUnit = switches;
            swTypeRecognition();
        }

        /// <summary>disposition process of display message of recognition and control of button</summary>
        private void swTypeRecognition()
        {
            //Switch Type Identificate from the pressed up or down switch
            if (switchPressedUnit.UnitSpec.SwitchType == ShiftSwitchType)
            {
                //disposition process to recognize that Switch is Shift type
                this.label2.Text = string.Format(GetLocalText("Msg3"), GetLocalText("Msg1"));
                this.label2.Visible = true;
                // Only the button for the other type is shown, and it leads to the confirmation
                // for changing to it.
                this.btnChangeToShift.Visible = false;
                //If the E8000 double type is connected, the button "Change to Assist" will not be displayed.
                btnChangeToAssist.Visible = !UnitManager.ConnectedUnitList.Any(u => u.UnitSpec.Category == UnitCategory.SwE8000RDoubleType);
            }
            else
            {
                //disposition process to recognize that Switch is Assist type
                this.label2.Text = string.Format(GetLocalText("Msg3"), this.GetLocalText("Msg2"));
                this.label2.Visible = true;
                this.btnChangeToAssist.Visible = false;
                this.btnChangeToShift.Visible = true;
            }

            // Change switch unit's status to select.
            ChangeSwitchUnitsStatusToSelect();

            //status of the switch that has changed the switch type and highlight it
            switchPressedUnit.Status = UnitStatus.Double;
        }

        #endregion

        #region - Dispose Method -

        /// <summary> Clean up any resources being used. </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
