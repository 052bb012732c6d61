/*
 * Shows a wizard step where the user picks one unit group with a radio button and then moves on to
 * a diagnosis step for the units of that group. DoLoad sets the caption and message texts, shows
 * the right and center buttons and fills the selection panel with one radio button per listed
 * group, checking the first. When the right button is clicked, the checked button's tag is mapped
 * to a unit category and a filtered unit list, which go with TargetData into a new DiagnosisPanel.
 * Stopping the wizard returns the main form to the connecting-units bike window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.FirmwareWriting;

namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    public partial class UnitSingleRetrySelectPanel : WizardContentPanel
    {
        /// <summary>
        /// All three buttons start hidden; DoLoad later shows the right and center ones. The right
        /// button text is set here so it is ready when it appears.
        /// </summary>
        public UnitSingleRetrySelectPanel()
        {
            this.InitializeComponent();
            this.RightButtonVisible = false;
            this.CenterButtonVisible = false;
            this.LeftButtonVisible = false;
            base.SetRightButtonText(base.GetCommonText("NextStr"), base.GetCommonEnglishText("NextStr"));
        }

        internal override void OnStop()
        {
            base.OnStop();
            MainFormManager.MainForm.ChangeBikeWindow(BikeWindowType.ConnectingUnits);
        }

        /// <summary>
        /// Not read here; RightButtonClickedHandler passes it unchanged to the DiagnosisPanel.
        /// </summary>
        public BootloaderData TargetData { get; set; }

        private void DoLoad(object sender, EventArgs e)
        {
            var list = new System.Collections.Generic.List<Unit>();
            list = UnitManager.AllConnectingUnitList.ToList();

            MainFormManager.MainForm.WizardControl.CurrentCaption = TextTableManager.GetText("Torvofen.EtubeProject.SingleUnit", "Text12");
            lblMessage.Text = TextTableManager.GetText("Torvofen.EtubeProject.SingleUnit", "lblMessage5");
            lblMessage2.Text = TextTableManager.GetText("Torvofen.EtubeProject.SingleUnit", "lblMessage18");
            lblMessage2.Visible = true;
            pnlUnitSelection.Visible = true;
            this.RightButtonVisible = true;
            this.CenterButtonVisible = true;
            // The choice list is rebuilt on each load, so old radio buttons are disposed first.
            this.SetGroupListChoiceControls();
        }

        #region RightButtonClickedHandler

        /// <summary>
        /// Two switches map the selected group. The first handles groups that match one category.
        /// The second runs only if no category has been set yet and handles groups that match two
        /// categories. If neither matches, as with UNKNOWN when nothing is checked, the click does
        /// nothing.
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            var wizardPanel = new DiagnosisPanel();
            var targetUnit = new UnitSpec();
            var list = UnitManager.GetAllUnits();
            System.Collections.Generic.IEnumerable<UnitSpec> todo = null;

            targetUnit.Category = UnitCategory.Unknown;

            ChartGroupName swStandardUnit = this.GetSelectedGroup();
            switch (swStandardUnit)
            {
                case ChartGroupName.FSHIFT:
                    targetUnit.Category = UnitCategory.FD;
                    todo = list.Where(r => r.Category.In(UnitCategory.FD)).ToList();
                    break;

                case ChartGroupName.EWW:
                    targetUnit.Category = UnitCategory.EWW;
                    todo = list.Where(r => r.Category.In(UnitCategory.EWW)).ToList();
                    break;

                case ChartGroupName.SUSFRONT:
                    targetUnit.Category = UnitCategory.FSUS;
                    todo = list.Where(r => r.Category.In(UnitCategory.FSUS)).ToList();
                    break;

                case ChartGroupName.SUSREAR:
                    targetUnit.Category = UnitCategory.RSUS;
                    todo = list.Where(r => r.Category.In(UnitCategory.RSUS)).ToList();
                    break;

                case ChartGroupName.SUSCONTROL:
                    targetUnit.Category = UnitCategory.SUSSW;
                    todo = list.Where(r => r.Category.In(UnitCategory.SUSSW)).ToList();
                    break;
            }

            if (targetUnit.Category == UnitCategory.Unknown)
            {
                switch (swStandardUnit)
                {
                    case ChartGroupName.MASTER:
                        targetUnit.Category = UnitCategory.BMR;
                        // The target category is BMR, but the list holds both BMR and BTR2 units.
                        todo = list.Where(r => r.Category.In(UnitCategory.BMR, UnitCategory.BTR2)).ToList();
                        break;
                    case ChartGroupName.JUNCTION:
                        targetUnit.Category = UnitCategory.EW;
                        todo = list.Where(r => r.Category.In(UnitCategory.EW, UnitCategory.SC)).ToList();
                        break;
                    case ChartGroupName.STSW:
                        targetUnit.Category = UnitCategory.ST;
                        todo = list.Where(r => r.Category.In(UnitCategory.ST, UnitCategory.SW)).ToList();
                        break;
                    case ChartGroupName.RSHIFT:
                        targetUnit.Category = UnitCategory.RD;
                        todo = list.Where(r => r.Category.In(UnitCategory.RD, UnitCategory.MU)).ToList();
                        break;
                }

                // This is set whenever the first switch found no match, including groups that the
                // second switch also leaves unmapped.
                wizardPanel.LastlastReceivedParam = "UnitInspectionFailed";
            }

            if (targetUnit.Category != UnitCategory.Unknown)
            { 
                // Always reports one targeted and one recognized unit of the chosen category.
                var result = new CategoryRecognitionResult
                {
                    TargetUnitCategory = targetUnit.Category,
                    TargetCount = 1,
                    RecognizedCount = 1
                };
                wizardPanel.RecognitionResults = result;
                wizardPanel.TargetGroupUnitList = todo;
                wizardPanel.TargetData = this.TargetData;
                WizardControl.Next(wizardPanel);
            }
        }

        /// <summary>
        /// Returns the tag of the first checked radio button in the panel, or UNKNOWN if the panel
        /// is empty or nothing is checked.
        /// </summary>
        private ChartGroupName GetSelectedGroup()
        {
            foreach (var title in this.pnlUnitSelection.Controls)
            {
                var radio = title as RadioButton;
                if (radio != null)
                {
                    if (radio.Checked)
                    {
                        // The cast relies on every radio button in the panel carrying a ChartGroupName
                        // tag, which CreateUnitChoiceControl sets.
                        return (ChartGroupName)radio.Tag;
                    }
                }
            }

            return ChartGroupName.UNKNOWN;
        }

        /// <summary>
        /// Entries are ordered by key, highest first, and battery, e-bike system, unknown and
        /// no-string groups are skipped. The buttons are stacked by hand: each one's Top is the
        /// running total of the earlier heights plus margins. With zero margins and 16-pixel
        /// buttons, they sit at 0, 16, 32 and so on.
        /// </summary>
        private void SetGroupListChoiceControls()
        {
            this.DisposeUnitChoiceControls();

            int top = 0;
            int tabIndex = 0;
            var SelectHomeName = BikeViewBaseSet.GetBikeViewHomeName();
            var sel = SelectHomeName.OrderByDescending(s => s.Key);
            foreach (var item in sel.Select(r => r.Value))
            {
                switch (item)
                {
                    case ChartGroupName.BATTERY:
                    case ChartGroupName.EBIKESYSTEM:
                    case ChartGroupName.UNKNOWN:
                    case ChartGroupName.NOSTRING:
                        continue;
                }
                var ctrl = this.CreateUnitChoiceControl(item);
                // Only the first added button is checked, so a group is selected unless every
                // entry was skipped.
                ctrl.Checked = tabIndex == 0;
                ctrl.TabIndex = tabIndex++;
                ctrl.Top = top + ctrl.Margin.Top;
                pnlUnitSelection.Controls.Add(ctrl);
                top += ctrl.Margin.Top + ctrl.Height + ctrl.Margin.Bottom;
            }
            this.pnlUnitSelection.Visible = true;
        }

        /// <summary>
        /// The button's tag holds the group, and its text comes from the BikeView text table, keyed
        /// by the enum name. Line breaks in that text become spaces so the label stays on one line.
        /// The minimum size keeps at least the current height.
        /// </summary>
        private RadioButton CreateUnitChoiceControl(ChartGroupName name)
        {
            var button = new RadioButton { Tag = name };
            string FaceText = TextTableManager.GetText("Torvofen.EtubeProject.BikeView", name.ToString());
            if (FaceText.Contains("\r\n"))
            {
                string SerialText = TextTableManager.GetText("Torvofen.EtubeProject.BikeView", name.ToString());
                FaceText = SerialText.Replace("\r\n", " ");
            }
            button.Text = FaceText;
            button.AutoSize = true;
            button.MinimumSize = new Size(0, button.Height);
            button.Margin = new Padding(0);
            return button;
        }

        /// <summary>
        /// The controls are copied to a list and the collection is cleared before they are
        /// disposed. In WinForms, disposing a child removes it from its parent's collection, which
        /// would change the collection while it was being looped over.
        /// </summary>
        private void DisposeUnitChoiceControls()
        {
            this.pnlUnitSelection.Visible = false;
            var controlArray = this.pnlUnitSelection.Controls.Cast<Control>().ToList();
            this.pnlUnitSelection.Controls.Clear();
            foreach (var ctrl in controlArray)
            {
                ctrl.Dispose();
            }
        }

        #endregion RightButtonClickedHandler
    }
}
