using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.Customize;
using Torvofen.EtubeProject.WizardView.Preset;
using Torvofen.EtubeProject.WizardView.SwitchCustomize;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// Customize: the home's customize menu through the wizard screens, writing to the
    /// simulated units behind the SM-PCE1 stand-in.
    /// </summary>
    public class CustomizeTests
    {
        [Fact]
        public void SwitchFunctionChangedOnTheScreensIsWrittenReadBackAndRecorded()
        {
            UnitTests.Connect(SimulatedBike.Road(), BikeType.Road);
            var dataDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            typeof(ApplicationDataDirectory).GetProperty("ApplicationDataDirPath").SetValue(null, dataDir);
            SelectableSettingItem item;
            SelectableSettingItem.SelectionItem other;
            using (var form = ShowWizard(out WizardPanel wizard))
            {
                Click(wizard, "btnSwitch");
                Click(wizard, "btnSwitchSetting");
                var panel = WaitFor<SettingCustomizePanel>(wizard);

                // choose another function for the first button of the right lever on the grid
                var uwd = panel.WorkingDataSet.Single(d => d.TargetUnitSpec == StR9150RUnit.Spec);
                item = (SelectableSettingItem)uwd.Settings.First();
                other = item.Selections.First(s => s.Value != item.SelectedItem.Value);
                var grid = Find<DataGridView>(panel, "grdSetting");
                grid.Rows.Cast<DataGridViewRow>().Single(r => r.Tag == item).Cells[2].Value = other.Text;
                Assert.Equal(other.Value, item.SelectedItem.Value);

                panel.RightButtonClickedHandler();
                var done = WaitFor<MessagePanel>(wizard);
                Assert.False(done.IsErrorContent);
            }

            var again = (SwitchFunctionalUnit)Unit.From(UnitManager.Get(StR9150RUnit.Spec.ModelNo).SlotNo, StR9150RUnit.Spec.ModelNo);
            Assert.True(again.LoadSwitchCondition());
            Assert.Equal(other.Value, again.Buttons.Single(b => b.ButtonType.GetKeyName() == item.Name).ConditionValue.ToString());
            Assert.NotEmpty(Directory.GetFiles(UnitDataManager.UnitDataFolderPath, "*.json"));

            // the switch type screen offers a shift switch the change to assist
            var ebike = SimulatedBike.EBike();
            ebike.Units.Remove(ebike[SwE8000LUnit.Spec.ModelNo]);
            ebike.Units.Add(new SimulatedUnit(2, SwE6010LSUnit.Spec, new byte[] { 4, 1, 0, 0 }, 0x120004));
            UnitTests.Connect(ebike, BikeType.EMTB);
            using (var form = ShowWizard(out WizardPanel wizard))
            {
                Click(wizard, "btnSwitch");
                Click(wizard, "btnSwitchType");
                var panel = WaitFor<SwitchTypeCustomizePanel>(wizard);
                Assert.True(Find<Button>(panel, "btnChangeToAssist").Visible);
                Assert.False(Find<Button>(panel, "btnChangeToShift").Visible);
            }
        }

        [Fact]
        public void SuspensionSwitchPositionIsWrittenThroughTheSwitchAndSuspensionScreens()
        {
            var road = SimulatedBike.Road();
            // firmware before CTD: the switch takes one front/rear point per command
            road.Units.Add(new SimulatedUnit(5, SwRl70Unit.Spec, new byte[] { 2, 0, 0, 0 }, 0x110006));
            UnitTests.Connect(road, BikeType.MTB);
            using (var form = ShowWizard(out WizardPanel wizard))
            {
                Click(wizard, "btnSwitch");
                Click(wizard, "btnSusSwitch");
                Assert.IsType<SwitchPositionInquiryPanel>(wizard.CurrentContent);
                wizard.CurrentContent.RightButtonClickedHandler();
                var panel = WaitFor<SettingCustomizePanel>(wizard);

                var front = (SelectableSettingItem)panel.WorkingDataSet.Single().Settings.Single(s => s.Name == SusSwitchSettingHelper.ParamKeys.Position1Front);
                front.SettingValue = ((byte)0xFE).ToString();
                panel.RightButtonClickedHandler();
                WaitFor<SwitchCustomizeCompletePanel>(wizard);
            }

            var again = (SwRl70Unit)Unit.From(5, SwRl70Unit.Spec.ModelNo);
            Assert.True(again.LoadSetting());
            Assert.Equal(0xFE, again.Setting.Positions[0].FrontCondition);

            // an MTB with a shift switch for the suspension and no suspension position switch
            var mtb = SimulatedBike.Mtb();
            mtb.Units.Remove(mtb[SwRl71Unit.Spec.ModelNo]);
            mtb.Units.Add(new SimulatedUnit(3, SwM9050LUnit.Spec, new byte[] { 4, 1, 0, 0 }, 0x130006));
            mtb.Units.Add(new SimulatedUnit(5, BtDn110Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x130007));
            UnitTests.Connect(mtb, BikeType.MTB);
            using (var form = ShowWizard(out WizardPanel wizard))
            {
                Click(wizard, "btnSwitch");
                Click(wizard, "btnSusSwitch");
                WaitFor<SwitchSusSettingLoadPanel>(wizard);
            }
        }

        [Fact]
        public void UnitSettingsShowWhatTheUnitsHoldAndWriteTheChangesThroughTheHelpers()
        {
            UnitTests.Connect(SimulatedBike.EBike(), BikeType.EMTB);
            var du = UnitManager.Get(DuE8000Unit.Spec.ModelNo);
            var sc = UnitManager.Get(ScE8000Unit.Spec.ModelNo);
            using (var form = ShowWizard(out WizardPanel wizard))
            {
                var panel = OpenUnitSettings(wizard);
                var language = (SelectableSettingItem)panel.WorkingDataSet.Single(d => d.TargetUnit == sc).Settings.Single(s => s.Name == "Language");
                var grid = Find<DataGridView>(panel, "grdSetting");
                grid.Rows.Cast<DataGridViewRow>().Single(r => r.Tag == language).Cells[2].Value = TextTableManager.GetCommonText("German");
                var assist = (DuAssistModeSettingData)panel.WorkingDataSet.Single(d => d.TargetUnit == du).Settings.Single().SettingValue;
                assist.AssistPattern = 4;
                assist.eco.setValue(50, 20, 400);

                panel.RightButtonClickedHandler();
                Assert.False(WaitFor<MessagePanel>(wizard).IsErrorContent);

                Assert.True(SCUnitDataLink.GetDisplayLanguage(sc.SlotNo, out byte displayLanguage));
                Assert.Equal(2, displayLanguage);
                Assert.True(DUUnitDataLink.GetAssistPattern(du.SlotNo, out byte pattern));
                Assert.Equal(4, pattern);
                Assert.True(DUUnitDataLink.GetAssistModeOutput(du.SlotNo, 1, out ushort ratio, out ushort torque, out ushort limit));
                Assert.Equal(new[] { 50, 20, 400 }, new[] { (int)ratio, torque, limit });

                // opened again, the screen shows what the units now hold
                wizard.Next(new CustomizeMenuPanel());
                panel = OpenUnitSettings(wizard);
                Assert.Equal("2", panel.WorkingDataSet.Single(d => d.TargetUnit == sc).Settings.Single(s => s.Name == "Language").SettingValue);
                Assert.Equal(4, ((DuAssistModeSettingData)panel.WorkingDataSet.Single(d => d.TargetUnit == du).Settings.Single().SettingValue).AssistPattern);
            }
        }

        /// <summary>Clicks Unit settings on the customize menu and waits until the screen has read the units.</summary>
        private static SettingCustomizePanel OpenUnitSettings(WizardPanel wizard)
        {
            Click(wizard, "btnUnitSetting");
            var panel = Assert.IsType<SettingCustomizePanel>(wizard.CurrentContent);
            var grid = Find<DataGridView>(panel, "grdSetting");
            WizardHost.PumpUntil(() => grid.Rows.Count > 0);
            return panel;
        }

        /// <summary>The customize menu as the home's customize button opens it, in a wizard on a shown form.</summary>
        private static Form ShowWizard(out WizardPanel wizard)
        {
            TextTableManager.Load("en");
            var form = new Form { Width = 400, Height = 500 };
            wizard = new WizardPanel { Dock = DockStyle.Fill };
            form.Controls.Add(wizard);
            form.Show();
            MnemonicControl.SetTargetForm(form);
            wizard.Next(new CustomizeMenuPanel());
            return form;
        }

        private static void Click(WizardPanel wizard, string buttonName)
        {
            var button = Find<Button>(wizard.CurrentContent, buttonName);
            Assert.True(button.Enabled, buttonName);
            button.PerformClick();
        }

        private static T WaitFor<T>(WizardPanel wizard) where T : WizardContentPanel
        {
            for (int i = 0; i < 1000 && !(wizard.CurrentContent is T); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return Assert.IsType<T>(wizard.CurrentContent);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
