/*
 * Lets the user pick an assist pattern for a drive unit and, only when pattern 4 is chosen, change
 * the BOOST, TRAIL and ECO levels. The caller must set Spec, Version and SettingValues before the
 * form loads, because DoLoad reads them to fill the pattern list and to preselect every combo.
 * Changing the pattern replaces the three level texts with the defaults of a fresh
 * DuAssistModeSettingData. OK compares the shown texts with the incoming ones to set isEdited,
 * then writes the chosen values back into SettingValues.
 */
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    public partial class DuAssistModeDialog : DialogBase
    {
        public UnitSpec Spec { get; set; }
        public FirmwareVersion Version { get; set; }
        /// <summary>
        /// Both input and output: DoLoad reads it, and btnOK_Click overwrites its levels and
        /// AssistPattern in place, so the caller sees the result through the same object.
        /// </summary>
        public DuAssistModeSettingData SettingValues { get; set; }
        /// <summary>
        /// Only ever raised with |= and never reset here, so a later OK on the same instance keeps
        /// an earlier true.
        /// </summary>
        public bool isEdited = false;
        /// <summary>
        /// Chooses which text is shown and compared: AssistModeLabel when true, AssistModeName when
        /// false.
        /// </summary>
        public bool FromCustomizePanel = false;

        /// <summary>
        /// Set by the byte constructor and overwritten on each pattern change; DoLoad and OK read
        /// SettingValues and the combo instead.
        /// </summary>
        private byte assistPattern = 0x00;
        const int BOOST_INDEX = 3;
        const int TRAIL_INDEX = 3;
        const int ECO_INDEX = 1;

        public DuAssistModeDialog()
        {
            InitializeComponent();
        }
        public DuAssistModeDialog(byte assistPtn)
            : this()
        {
            this.assistPattern = assistPtn;
        }

        private void DoLoad(object sender, EventArgs e)
        {
            this.Text = GetCommonText("RidingCharacteristic");
            this.lblAssistPattern.Text = GetCommonText("RidingCharacteristic");
            this.lblBoost.Text = GetCommonText("AssistModeBOOST");
            this.lblTrail.Text = GetCommonText("AssistModeTRAIL");
            this.lblEco.Text = GetCommonText("AssistModeECO");
            this.btnOK.Text = GetCommonText("OK");
            this.btnCancel.Text = GetCommonText("Cancel");

            var dataSource = new List<EtubeTuple<byte, string>>();
            // The selectable patterns depend on model number and firmware version; each byte key
            // is paired with its display string, and ValueMember Item1 makes SelectedValue that
            // byte.
            var keys = DUSettingDefine.GetSelectableValuesAssistPattern(
                this.Spec.ModelNo, this.Version, (byte)255);
            keys.ForEach(data => dataSource.Add(
                EtubeTuple.Create(data, DUSettingDefine.GetStringAssistPattern(data))));
            this.cmbAssitMode.ValueMember = "Item1";
            this.cmbAssitMode.DisplayMember = "Item2";
            this.cmbAssitMode.DataSource = dataSource;
            this.cmbAssitMode.SelectedValue = SettingValues.AssistPattern;
            // A stored pattern missing from the list leaves SelectedValue null, so the first entry
            // is chosen and OK's byte cast still has a value.
            if (cmbAssitMode.SelectedValue == null)
            {
                cmbAssitMode.SelectedIndex = 0;
            }

            // Follows the stored pattern rather than the combo selection; only 4 unlocks the level
            // combos.
            bool enableCustomize = SettingValues.AssistPattern == 4;

            List<EtubeTuple<int, string>> dataSource2 = new List<EtubeTuple<int, string>>();
            dataSource2.Add(EtubeTuple.Create(3, GetCommonText("AssistModeHigh")));
            dataSource2.Add(EtubeTuple.Create(2, GetCommonText("AssistModeMedium")));
            dataSource2.Add(EtubeTuple.Create(1, GetCommonText("AssistModeLow")));
            this.cmbBoost.ValueMember = "Item1";
            this.cmbBoost.DisplayMember = "Item2";
            this.cmbBoost.DataSource = dataSource2;
            // In a drop-down list, assigning Text selects the entry whose shown text matches, e.g.
            // the "AssistModeHigh" text selects value 3.
            this.cmbBoost.Text = SettingValues.boost.AssistModeLabel;
            // Outside the customize panel, an empty label falls back to the name.
            if (!this.FromCustomizePanel && string.IsNullOrEmpty(SettingValues.boost.AssistModeLabel))
            {
                this.cmbBoost.Text = SettingValues.boost.AssistModeName;
            }
            this.cmbBoost.Enabled = enableCustomize;

            List<EtubeTuple<int, string>> dataSource3 = new List<EtubeTuple<int, string>>();
            dataSource3.Add(EtubeTuple.Create(3, GetCommonText("AssistModeHigh")));
            dataSource3.Add(EtubeTuple.Create(2, GetCommonText("AssistModeMedium")));
            dataSource3.Add(EtubeTuple.Create(1, GetCommonText("AssistModeLow")));
            this.cmbTrail.ValueMember = "Item1";
            this.cmbTrail.DisplayMember = "Item2";
            this.cmbTrail.DataSource = dataSource3;
            this.cmbTrail.Text = SettingValues.trail.AssistModeLabel;
            if (!this.FromCustomizePanel && string.IsNullOrEmpty(SettingValues.trail.AssistModeLabel))
            {
                this.cmbTrail.Text = SettingValues.trail.AssistModeName;
            }
            this.cmbTrail.Enabled = enableCustomize;

            List<EtubeTuple<int, string>> dataSource4 = new List<EtubeTuple<int, string>>();
            // ECO offers a single entry with value 1.
            dataSource4.Add(EtubeTuple.Create(1, GetCommonText("AssistModeECO")));
            this.cmbEco.ValueMember = "Item1";
            this.cmbEco.DisplayMember = "Item2";
            this.cmbEco.DataSource = dataSource4;
            this.cmbEco.Text = SettingValues.eco.AssistModeLabel;
            if (!this.FromCustomizePanel && string.IsNullOrEmpty(SettingValues.eco.AssistModeLabel))
            {
                this.cmbEco.Text = SettingValues.eco.AssistModeName;
            }
            this.cmbEco.Enabled = enableCustomize;

            // Subscribed last so the selections made while loading do not replace the texts just
            // restored from SettingValues.
            this.cmbAssitMode.SelectedIndexReallyChanged += cmbAssitMode_SelectedIndexReallyChanged;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string boost = FromCustomizePanel ? SettingValues.boost.AssistModeLabel : SettingValues.boost.AssistModeName;
            string trail = FromCustomizePanel ? SettingValues.trail.AssistModeLabel : SettingValues.trail.AssistModeName;
            string eco = FromCustomizePanel ? SettingValues.eco.AssistModeLabel : SettingValues.eco.AssistModeName;
            // Uses the same label-or-name choice as loading, so a combo left untouched matches and
            // adds nothing.
            isEdited |= boost != this.cmbBoost.Text;
            isEdited |= trail != this.cmbTrail.Text;
            isEdited |= eco != this.cmbEco.Text;
            isEdited |= SettingValues.AssistPattern != (byte)this.cmbAssitMode.SelectedValue;

            // The written values are the selected Item1 ints (3, 2 or 1); setting DialogResult to
            // OK then closes the modal dialog.
            SettingValues.boost.setValue((int)this.cmbBoost.SelectedValue);
            SettingValues.trail.setValue((int)this.cmbTrail.SelectedValue);
            SettingValues.eco.setValue((int)this.cmbEco.SelectedValue);
            SettingValues.AssistPattern = (byte)this.cmbAssitMode.SelectedValue;
            this.DialogResult = DialogResult.OK;
        }

        private void cmbAssitMode_SelectedIndexReallyChanged(object sender, EventArgs e)
        {
            ComboBoxEx cmb = sender as ComboBoxEx;
            // Item1 of the pattern entries is a byte, so this unboxing cast matches.
            this.assistPattern = (byte)cmb.SelectedValue;
            bool enableCustomize = this.assistPattern == 4;
            this.cmbBoost.Enabled = enableCustomize;
            this.cmbTrail.Enabled = enableCustomize;
            this.cmbEco.Enabled = enableCustomize;

            // A new setting object built for the chosen pattern supplies the defaults; assigning
            // the texts reselects those levels and discards earlier edits in the level combos.
            DuAssistModeSettingData data = new DuAssistModeSettingData(assistPattern);
            this.cmbBoost.Text = FromCustomizePanel ? data.boost.AssistModeLabel : data.boost.AssistModeName;
            this.cmbTrail.Text = FromCustomizePanel ? data.trail.AssistModeLabel : data.trail.AssistModeName;
            this.cmbEco.Text = FromCustomizePanel ? data.eco.AssistModeLabel : data.eco.AssistModeName;
        }
    }
}
