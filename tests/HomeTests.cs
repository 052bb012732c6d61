using System;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.Customize;
using Torvofen.EtubeProject.WizardView.FirmwareUpdate;
using Torvofen.EtubeProject.WizardView.OperationCounter;
using Torvofen.EtubeProject.WizardView.Preset;
using Torvofen.EtubeProject.WizardView.UnitLog;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// The main window opens the home of its bike type, and each home button opens its screen.
    /// </summary>
    public class HomeTests : IDisposable
    {
        public void Dispose()
        {
            WizardHost.LetGoOfMainWindow();
            MainFormManager.MainFormBootType = MainFormManager.BootType.AppStart;
        }

        [Fact]
        public void TheHomeOfTheBikeTypeOpensTheScreenOfEachButton()
        {
            var ebike = Home<EMTBWizardHome>(SimulatedBike.EBike(), BikeType.EMTB);
            Opens<CustomizeMenuPanel>(ebike, "btnCustomize");
            Opens<UnitLogReadingPanel>(ebike, "btnUnitLog");
            Opens<PresetMenuPanel>(ebike, "btnPreset");
            Opens<UpdatePanel>(ebike, "btnFirmwareUpdate");
            WizardHost.LetGoOfMainWindow();

            // one unit alone, in the first slot, is the single-unit bike type; its left button starts the main window again on the bike-type selection
            var display = SimulatedBike.EBike()[ScE8000Unit.Spec.ModelNo];
            display.Slot = 0;
            var single = Home<SingleUnitWizardHome>(new SimulatedBike { Units = { display } }, BikeType.Single);
            Opens<UnitLogReadingPanel>(single, "btnUnitLog");
            single.LeftButtonClickedHandler();
            WizardHost.PumpUntil(() => MainFormManager.MainForm?.WizardControl.CurrentContent is BikeTypeSelectPanel);
            Assert.IsType<BikeTypeSelectPanel>(MainFormManager.MainForm.WizardControl.CurrentContent);
        }

        private static T Home<T>(SimulatedBike bike, BikeType bikeType) where T : WizardHomeBase
        {
            UnitTests.Connect(bike, bikeType);
            ApplicationCommons.CurrentBikeType = new BikeTypeWrapper(bikeType);
            var home = Assert.IsType<T>(WizardHost.ShowMainWindow().WizardControl.CurrentContent);
            Assert.True(home.Visible);
            return home;
        }

        private static void Opens<T>(WizardHomeBase home, string button) where T : WizardContentPanel
        {
            var wizard = home.WizardControl;
            var target = WizardHost.Button(home, button);
            Assert.True(target.Enabled, button);
            target.PerformClick();
            Assert.IsType<T>(wizard.CurrentContent);
            // a screen still at work holds the move until its work ends
            wizard.BackHome();
            WizardHost.PumpUntil(() => wizard.CurrentContent == home);
            Assert.Same(home, wizard.CurrentContent);
        }
    }
}
