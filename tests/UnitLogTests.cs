using System.IO;
using System.Linq;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.UnitLog;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// Unit logs (read, shown, saved, reported), through the wizard screens in a form, with the
    /// SM-PCE1 stand-in and its simulated units behind them.
    /// </summary>
    public class UnitLogTests
    {
        [Fact]
        public void UnitLogsOfTheEBikeAreReadShownSavedAndReported()
        {
            UnitTests.Connect(SimulatedBike.EBike(), BikeType.EMTB);
            using (var form = WizardHost.ShowWizard(out WizardPanel wizard))
            {
                StartUnitLog(wizard);
                var result = Assert.IsType<UnitLogResultPanel>(wizard.CurrentContent);
                // the battery behind the drive unit, from the stand-in's log memory
                var rows = WizardHost.Rows(result);
                Assert.Contains(new[] { "BT-E8010", "", "Charge cycles", "123 times" }, rows);
                Assert.Contains(new[] { "BT-E8010", "", "Remaining capacity", "80 mAh" }, rows);
                Assert.Contains(rows, r => r[0] == "SC-E8000" && r[2] == "Distance unit");

                string saved = WizardHost.TempFile(".txt"), report = WizardHost.TempFile(".pdf");
                WizardHost.AnswerFileDialog(saved);
                WizardHost.Button(result, "btnSave").PerformClick();
                Assert.Contains("BT-E8010\t\tCharge cycles\t123 times", File.ReadAllLines(saved));

                WizardHost.AnswerFileDialog(report);
                WizardHost.Button(result, "btnReport").PerformClick();
                var csv = File.ReadAllLines(report);
                Assert.Equal("Unit,Version,Item,Value", csv[0]);
                Assert.Contains("BT-E8010,,Charge cycles,123 times", csv);
                Assert.Equal(rows.Count + 1, csv.Length);
            }
        }

        [Fact]
        public void ASaveIntoAFolderThatDoesNotExistIsToldAndTheResultStays()
        {
            UnitTests.Connect(SimulatedBike.EBike(), BikeType.EMTB);
            using (var form = WizardHost.ShowWizard(out WizardPanel wizard))
            {
                StartUnitLog(wizard);
                var result = wizard.CurrentContent;
                var told = WizardHost.CloseMessageBoxes(form);
                WizardHost.AnswerFileDialog(Path.Combine(WizardHost.TempFile(""), "log.txt"));
                WizardHost.Button(result, "btnSave").PerformClick();
                Assert.Equal(new[] { "The log could not be saved." }, told);
                Assert.Same(result, wizard.CurrentContent);
            }
        }

        [Fact]
        public void AUnitThatDoesNotAnswerStopsTheReadAndIsNamed()
        {
            var ebike = UnitTests.Connect(SimulatedBike.EBike(), BikeType.EMTB);
            ebike[ScE8000Unit.Spec.ModelNo].Responds = false;
            using (var form = WizardHost.ShowWizard(out WizardPanel wizard))
            {
                StartUnitLog(wizard);
                var message = Assert.IsType<MessagePanel>(wizard.CurrentContent);
                Assert.True(message.IsErrorContent);
                Assert.StartsWith("SC-E8000 did not respond", message.Message);
            }
        }

        [Fact]
        public void AMissingDriveUnitIsListedAsNotConnected()
        {
            var bike = SimulatedBike.EBike();
            bike.Units.RemoveAt(0);
            bike.Units[0].Slot = 0;
            UnitTests.Connect(bike, BikeType.EMTB);
            using (var form = WizardHost.ShowWizard(out WizardPanel wizard))
            {
                StartUnitLog(wizard);
                var rows = WizardHost.Rows(Assert.IsType<UnitLogResultPanel>(wizard.CurrentContent));
                Assert.Equal(new[] { "Drive unit", "", "", "Not connected" }, rows.Last());
                Assert.DoesNotContain(rows, r => r[0] == "BT-E8010");
            }
        }

        /// <summary>What the homes' unit log button does, then waits for the read to end.</summary>
        private static void StartUnitLog(WizardPanel wizard)
        {
            var panel = new UnitLogReadingPanel();
            panel.NotConnectedUnits = new RequiredUnitManager().GetNonConnectedRequiredUnits();
            wizard.Next(panel);
            WizardHost.PumpUntil(() => !(wizard.CurrentContent is UnitLogReadingPanel));
        }
    }
}
