using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject;
using Torvofen.EtubeProject.Models.WebApi;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.Customize;
using Torvofen.EtubeProject.WizardView.Preset;
using Torvofen.EtubeProject.WizardView.SwitchCustomize;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// Presets through the preset screens in a wizard, with the e-bike set behind the SM-PCE1 stand-in.
    /// </summary>
    public class PresetTests : IDisposable
    {
        public void Dispose()
        {
            WizardHost.LetGoOfMainWindow();
        }

        private const string Thresholds = "{{\"FunctionBorder\":\"\",\"PresetBorder\":[{{\"ModelNo\":\"DU-E8000\",\"Lower\":\"{0}\",\"Confirm\":\"4.0.0\"}},{{\"ModelNo\":\"SC-E8000\",\"Lower\":\"4.0.0\",\"Confirm\":\"4.0.0\"}}]}}";

        [Fact]
        public void SettingsAreReadSavedToAFileLoadedBackAndWrittenToTheUnits()
        {
            var bike = SimulatedBike.EBike();
            using (var form = Start(bike, "4.0.0"))
            {
                var wizard = form.WizardControl;
                Assert.True(DUUnitDataLink.SetTireCircumference(UnitManager.Master.SlotNo, 2100));
                Assert.True(SCUnitDataLink.SetDisplayDistanceUnit(UnitManager.Get(UnitCategory.SC).SlotNo, 1));
                Assert.True(DUUnitDataLink.SetMountingAngle(UnitManager.Master.SlotNo, -5));

                Click(wizard, "btnRead");
                var complete = WaitFor<UnitReadCompletePanel>(wizard);
                Assert.Equal("2100", Value(WorkingData.PresetData, "DU-E8000", "TireCircumference"));
                Assert.Equal("1", Value(WorkingData.PresetData, "SC-E8000", "DistanceUnit"));
                Assert.Equal("-5", Value(WorkingData.PresetData, "DU-E8000", "MountingAngle"));

                string path = Path.Combine(PresetCommons.PresetFolderPath, "bike.xml");
                form.Controls.Find("txtComment", true)[0].Text = "shop bike";
                var messages = WizardHost.CloseMessageBoxes(form);
                complete.SavePresetFile(path);
                Assert.Equal(1, messages.Count);
                var loaded = PresetCommons.LoadPresetFile(path);
                Assert.Equal("shop bike", loaded.Comment);
                Assert.Equal(WorkingData.PresetData.UnitSettings.SelectMany(u => u.Value.Select(v => u.Key.ModelNo + v.Name + v.Value)),
                    loaded.UnitSettings.SelectMany(u => u.Value.Select(v => u.Key.ModelNo + v.Name + v.Value)));

                // the read ends the PC link and clears the unit list; the write recognises the units again
                Assert.Empty(UnitManager.ConnectedUnitList);
                WorkingData.OriginalPresetData.UnitSettings[DuE8000Unit.Spec] = new List<SettingValue> { new SettingValue("TireCircumference", "2000") };
                PresetCommons.SavePresetFile(path, WorkingData.OriginalPresetData);
                complete.CenterButtonClickedHandler();
                ((PresetMenuPanel)wizard.CurrentContent).LoadPresetFile(path);
                Click(wizard, "btnRight");
                var result = WaitFor<MessagePanel>(wizard);
                Assert.False(result.IsErrorContent);
                Assert.True(DUUnitDataLink.GetTireCircumference(UnitManager.Master.SlotNo, out ushort tire));
                Assert.Equal(2000, tire);
            }
        }

        [Fact]
        public void CreateNewTakesATickedAssistSwitchAndSaysTheSettingsWereCreated()
        {
            using (var form = Start(SimulatedBike.EBike(), "4.0.0"))
            {
                var wizard = form.WizardControl;
                Click(wizard, "btnNew");
                var tree = (TreeView)form.Controls.Find("treeUnit", true).Single();
                tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "SW-E6000 for Assist").Checked = true;
                Click(wizard, "btnRight");
                Click(wizard, "btnRight");
                WaitFor<UnitReadCompletePanel>(wizard);
                Assert.StartsWith("The settings were created.", wizard.CurrentContent.Controls.Find("lblMessage", true).Single().Text);
                Assert.Equal(new[] { "SW-E6000 for Assist" }, WorkingData.PresetData.UnitSettings.Keys.Select(k => k.ModelNo));
            }
        }

        [Fact]
        public void AnMtbPresetToWriteWithoutAShiftLeverGoesOnFromTheSwitchPositionScreen()
        {
            using (var form = WizardHost.ShowWizard(out WizardPanel wizard))
            {
                ApplicationCommons.CurrentBikeType = new BikeTypeWrapper(BikeType.MTB);
                WorkingData.PresetData = new PresetData();
                foreach (var spec in new[] { FdM9050Unit.Spec, RdM9050GSUnit.Spec, SwRl70Unit.Spec })
                {
                    WorkingData.PresetData.UnitSettings[spec] = new List<SettingValue>();
                }
                wizard.Next(new SwitchPositionInquiryPanel(false, null, true, true, string.Empty));
                wizard.CurrentContent.RightButtonClickedHandler();
                Assert.IsType<SettingCustomizePanel>(wizard.CurrentContent);
            }
        }

        [Fact]
        public void ReadSettingsChangedOnTheSettingsScreenAreKeptAndSaved()
        {
            using (var form = Start(SimulatedBike.EBike(), "4.0.0"))
            {
                var wizard = form.WizardControl;
                Assert.True(DUUnitDataLink.SetTireCircumference(UnitManager.Master.SlotNo, 2100));
                Assert.True(DUUnitDataLink.SetAssistPattern(UnitManager.Master.SlotNo, 4));
                Click(wizard, "btnRead");
                var complete = WaitFor<UnitReadCompletePanel>(wizard);

                // the settings screen starts from the values read: the drive unit's riding characteristic among them
                Click(wizard, "btnEdit");
                var panel = WaitFor<SettingCustomizePanel>(wizard);
                var assist = panel.WorkingDataSet.Single(d => d.TargetUnitSpec == DuE8000Unit.Spec).Settings.Single();
                Assert.Equal(4, ((DuAssistModeSettingData)assist.SettingValue).AssistPattern);
                var language = panel.WorkingDataSet.Single(d => d.TargetUnitSpec == ScE8000Unit.Spec).Settings.Single(s => s.Name == "Language");
                var grid = (DataGridView)panel.Controls.Find("grdSetting", true).Single();
                grid.Rows.Cast<DataGridViewRow>().Single(r => r.Tag == language).Cells[2].Value = TextTableManager.GetCommonText("German");

                // Next goes back to the read settings, changed, and they are saved with the change
                panel.RightButtonClickedHandler();
                Assert.Same(complete, WaitFor<UnitReadCompletePanel>(wizard));
                string path = Path.Combine(PresetCommons.PresetFolderPath, "changed.xml");
                WizardHost.CloseMessageBoxes(form);
                complete.SavePresetFile(path);
                var saved = PresetCommons.LoadPresetFile(path);
                Assert.Equal("2", Value(saved, "SC-E8000", "Language"));
                Assert.Equal("4", Value(saved, "DU-E8000", "RidingCharacteristic"));
                Assert.Equal("2100", Value(saved, "DU-E8000", "TireCircumference"));
            }
        }

        [Fact]
        public void AWriteIsRefusedForAFileThatIsNoPresetAMissingUnitOrAThresholdTheUnitIsBelow()
        {
            var bike = SimulatedBike.EBike();
            using (var form = Start(bike, "4.2.0"))
            {
                var wizard = form.WizardControl;
                var menu = (PresetMenuPanel)wizard.CurrentContent;
                byte slot = UnitManager.Master.SlotNo;
                Assert.True(DUUnitDataLink.SetTireCircumference(slot, 2000));

                string notPreset = Path.Combine(PresetCommons.PresetFolderPath, "other.xml");
                File.WriteAllText(notPreset, "<Settings />");
                var messages = WizardHost.CloseMessageBoxes(form);
                menu.LoadPresetFile(notPreset);
                Assert.Same(menu, wizard.CurrentContent);
                Assert.Equal(TextTableManager.GetText(typeof(PresetMenuPanel).FullName, "Msg1"), messages.Single());

                // a unit of the preset that is not connected
                string path = Path.Combine(PresetCommons.PresetFolderPath, "bike.xml");
                var preset = new PresetData();
                preset.UnitSettings[DuE8000Unit.Spec] = new List<SettingValue> { new SettingValue("TireCircumference", "2100") };
                preset.UnitSettings[RdR9150Unit.Spec] = new List<SettingValue>();
                PresetCommons.SavePresetFile(path, preset);
                menu.LoadPresetFile(path);
                Click(wizard, "btnRight");
                Assert.Contains("RD-R9150", WaitFor<MessagePanel>(wizard).Message);

                // the drive unit's firmware 4.1.0 is below the preset threshold 4.2.0, and so is the newest firmware held
                preset.UnitSettings.Remove(RdR9150Unit.Spec);
                PresetCommons.SavePresetFile(path, preset);
                ((MessagePanel)wizard.CurrentContent).CenterButtonClickedHandler();
                menu.LoadPresetFile(path);
                Click(wizard, "btnRight");
                Assert.IsType<VersionCheckInfoPanel>(wizard.CurrentContent);
                Assert.True(DUUnitDataLink.GetTireCircumference(slot, out ushort tire));
                Assert.Equal(2000, tire);
            }
        }

        /// <summary>Connects the set and shows the preset menu in a wizard, with the given drive-unit threshold.</summary>
        private static MainForm Start(SimulatedBike bike, string duThreshold)
        {
            TextTableManager.Load("en");
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            typeof(ApplicationDataDirectory).GetProperty("ApplicationDataDirPath").SetValue(null, dir);
            File.WriteAllText(FirmwareThreshold.FilePath, string.Format(Thresholds, duThreshold));
            Connect(bike);

            // the main window as the program shows it, connected to the set, with the preset menu in its wizard
            ApplicationCommons.CurrentBikeType = new BikeTypeWrapper(BikeType.EMTB);
            var form = WizardHost.ShowMainWindow();
            form.WizardControl.Next(new PresetMenuPanel(false));
            return form;
        }

        /// <summary>Connects the e-bike set; the firmware the program holds for its preset units is their own 4.1.0.</summary>
        private static void Connect(SimulatedBike bike)
        {
            UnitTests.Connect(bike, BikeType.EMTB);
            UnitTests.HoldFirmware(DuE8000Unit.Spec, 1);
            UnitTests.HoldFirmware(ScE8000Unit.Spec, 1);
            FirmwareFileManager.Reload();
        }

        private static string Value(PresetData preset, string modelNo, string name)
        {
            return preset.UnitSettings.Single(u => u.Key.ModelNo == modelNo).Value.Single(v => v.Name == name).Value;
        }

        private static void Click(WizardPanel wizard, string name)
        {
            ((Button)wizard.Controls.Find(name, true).First(c => c.Visible)).PerformClick();
        }

        /// <summary>Waits, handling the window messages, until the wizard shows a screen of type T.</summary>
        private static T WaitFor<T>(WizardPanel wizard) where T : WizardContentPanel
        {
            for (int i = 0; i < 1000 && !(wizard.CurrentContent is T); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return Assert.IsType<T>(wizard.CurrentContent);
        }
    }
}
