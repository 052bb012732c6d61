/*
 * Writes a BLE name and an optional pass key to the target unit on a background worker, then hands
 * the wizard a result panel. Loading the panel hides the navigation buttons and starts the worker.
 * The work handler runs the unit calls in sequence and reports a bool. The completion handler
 * reads that bool to set the unit's status and build either a summary or an error message before
 * moving to that panel.
 */
using System;
using System.Text;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    public partial class BLESetProgessPanel : WizardContentPanel
    {
        public Torvofen.EtubeDataLinks.Unit TargetUnit { get; set; }
        public string BLE { get; set; }
        public string BLE1 { get; set; }
        public string BLE2 { get; set; }
        public string PassKey { get; set; }

        /// <summary>
        /// Created and started in DoLoad; its Completed handler is what moves the wizard past this
        /// panel.
        /// </summary>
        private Worker setWorker = null;

        public BLESetProgessPanel()
        {
            InitializeComponent();
        }

        private void DoLoad(object sender, EventArgs e)
        {
            ContentTitle = GetText("Torvofen.EtubeProject.WizardView.Customize.BLESetProgessPanel", ":Title");
            // All three buttons are hidden so the user cannot navigate away while the unit is
            // being written.
            RightButtonVisible = false;
            LeftButtonVisible = false;
            CenterButtonVisible = false;

            setWorker = new Worker(this, new WorkerEventHandler(setWorker_DoWork));
            setWorker.Completed += new WorkerEventHandler(setWorker_Completed);
            setWorker.Start();
        }

        private void setWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // Each call runs only if the previous one succeeded; the first failure sets Result to
            // false and skips the rest, and the BLE reset runs last. The name is written twice,
            // first with true and then with false.
            if (!EWWUnitDataLink.SetBLEContents(TargetUnit.SlotNo, BLE, true))
                e.Result = false;
            else if (!EWWUnitDataLink.SetBLEContents(TargetUnit.SlotNo, BLE, false))
                e.Result = false;
            else
            {
                // An empty pass key skips the pass key write, so only the name is set before the
                // reset.
                if (PassKey != string.Empty)
                {
                    if (!EWWUnitDataLink.SetPassKeyContents(TargetUnit.SlotNo, PassKey))
                    {
                        e.Result = false;
                        return;
                    }
                }
                if (!EWWUnitDataLink.SetBLEReset(TargetUnit.SlotNo))
                    e.Result = false;
                else
                    e.Result = true;

            }
        }

        private void setWorker_Completed(object sender, WorkerEventArgs e)
        {
            bool result = false;
            // A Result that is missing or is not a boxed bool counts as failure.
            if (e.Result != null && e.Result.GetType() == typeof(bool))
            {
                result = (bool)e.Result;
            }

            TextFieldPanel okPanel = new TextFieldPanel();
            okPanel.LeftButtonVisible = false;
            okPanel.RightButtonVisible = false;

            okPanel.ContentTitle = GetText("Torvofen.EtubeProject.WizardView.Customize.BLESetProgessPanel", ":Title");

            if (result)
            {
                TargetUnit.Status = UnitStatus.Normal;
                okPanel.TopMessage = GetCommonText("SettingsFinishNormally");
                StringBuilder msg = new StringBuilder();
                msg.AppendLine(GetText("Torvofen.EtubeProject.WizardView.Customize.BLESetProgessPanel","BLEName"));
                msg.AppendLine("    " + GetCommonText("SettingValue") + ":  {0}");
                // The {1} placeholder is added only when there is a pass key, so with an empty
                // PassKey the second argument to string.Format is ignored.
                if (PassKey != string.Empty)
                {
                    msg.AppendLine();
                    msg.AppendLine(GetText("Torvofen.EtubeProject.WizardView.Customize.BLESetProgessPanel", "BLEPassKey"));
                    msg.AppendLine("    " + GetCommonText("SettingValue") + ":  {1}");
                }
                okPanel.TextMessage = string.Format(msg.ToString(), BLE, PassKey);
                okPanel.SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
            }
            else
            {
                TargetUnit.Status = UnitStatus.Error;
                okPanel.IsErrorContent = true;
                okPanel.TopMessage = GetCommonText("ErrorOccurdDuringSetting") + Environment.NewLine
                    + GetCommonText("Check condition of electric wires") + Environment.NewLine
                    + GetCommonText("If some wires are wanting, press 'Complete Setup' and retry connection check") + Environment.NewLine
                    + GetCommonText("Or else, check by diagnosis");

                okPanel.SetCenterButtonText(GetCommonText("StopStr"), GetCommonEnglishText("StopStr"));

                Log.ExceptionLog("CST", GetCommonText("ErrorOccurdDuringSetting"));
            }

            // Both outcomes replace this panel with the result panel.
            WizardControl.Next(okPanel);
        }
    }
}
