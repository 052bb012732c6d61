using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.FirmwareUpdate;
using Torvofen.EtubeProject.WizardView.FirmwareWriting;
using Torvofen.EtubeProject.WizardView.LicenseAgreement;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// Firmware update and restoration through the program's screens in the main window's wizard,
    /// with the road set behind the SM-PCE1 stand-in and a newer RD-R9150 file in the catalogue.
    /// </summary>
    public class FirmwareUpdateTests
    {
        [Fact]
        public void UpdateScreenWritesTheNewerFileAndTheUnitReportsTheNewVersion()
        {
            byte[] image;
            var road = ConnectRoadWithNewerRd(out image);
            InMainWindow(wizard =>
            {
                var panel = new UpdatePanel();
                wizard.Next(panel);

                // only the unit with a newer file in the catalogue is offered
                var grid = (DataGridView)Find(panel, "grid");
                Assert.Equal(new object[] { RdR9150Unit.Spec.ModelNo }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                Click(wizard, "btnRight");
                PumpUntil(() => Find(wizard, "btnCenter").Visible);
            });

            Assert.Equal(image, road[RdR9150Unit.Spec.ModelNo].BootLoader.Memory.Values);
            Assert.Equal("4.2.0", UnitManager.Get(RdR9150Unit.Spec.ModelNo).Version.ToString());
            Assert.Null(ApplicationSettingsDataOperation.GetInstance().Data.GetTerminatedFirmwareUpdateInfo());
        }

        [Fact]
        public void WirelessUnitUpdateAlsoWritesItsChipImages()
        {
            TextTableManager.Load("en");
            var mtb = UnitTests.Connect(SimulatedBike.Mtb(), BikeType.MTB);
            ApplicationCommons.CurrentBikeType = new BikeTypeWrapper(BikeType.MTB);
            typeof(ApplicationDataDirectory).GetProperty("ApplicationDataDirPath").SetValue(null, ApplicationDataDirectory.FirmwareDirPath);
            // EW-WU111 takes EW-WU101's image; the chip's application, bootloader and soft device (FWID 0x00AF),
            // and the table that gives the soft devices' versions; the images end without a line break after their last record
            UnitTests.HoldFirmware(EwWu101Unit.Spec, 3);
            foreach (var name in new[] { "UPDATENRF-DI2-ap", "UPDATENRF-DI2-bt", "UPDATENRF-sd" })
            {
                File.WriteAllText(Path.Combine(ApplicationDataDirectory.FirmwareDirPath, name + ".4.3.0.hex"), ChipImage(name.EndsWith("sd") ? (byte)0xAF : (byte)0x43).TrimEnd());
            }
            using (var table = new EncryptedLogFileWriter(Path.Combine(ApplicationDataDirectory.FirmwareDirPath, "Key_UPDATENRF-sd.1.0.0.dat")))
            {
                table.Put("{\"fwid\":\"00A8\",\"version\":\"4.2.0\"}\r\n{\"fwid\":\"00AF\",\"version\":\"4.3.0\"}\r\n");
            }
            FirmwareFileManager.Reload();
            ((MultipleFirmwareWirelessChipUnit)UnitManager.Get(EwWu111Unit.Spec.ModelNo)).GetNrfChipVersion();

            InMainWindow(wizard =>
            {
                wizard.Next(new UpdatePanel());
                Click(wizard, "btnRight");
                PumpUntil(() => Find(wizard, "btnCenter").Visible);
            });

            var chip = mtb[EwWu111Unit.Spec.ModelNo].Chip;
            Assert.Equal(new byte[] { 0x43, 0, 0 }, chip.ApplicationVersion);
            Assert.Equal(new byte[] { 0x43, 0, 0 }, chip.BootLoaderVersion);
            Assert.Equal(new byte[] { 0xAF, 0 }, chip.SoftDeviceId);
            // listed again after the update, though the set has no master to ask
            Assert.Equal("4.3.0", UnitManager.Get(EwWu111Unit.Spec.ModelNo).Version.ToString());
        }

        [Fact]
        public void UnitLeftInItsBootloaderIsFoundAndRestored()
        {
            byte[] image;
            var road = ConnectRoadWithNewerRd(out image);
            var rd = road[RdR9150Unit.Spec.ModelNo];
            // an update cut short: the unit runs only its bootloader and the settings still hold the update
            rd.BootLoader.IsUpdateMode = true;
            var settings = ApplicationSettingsDataOperation.GetInstance().Data;
            settings.IsRunningFirmwareUpdateDetected = true;
            settings.FwUpdateInfo = new FirmwareWorkingSaveData { ModelNo = RdR9150Unit.Spec.ModelNo };

            InMainWindow(wizard =>
            {
                wizard.Next(new PrepareRestorationPanel { TerminatedFirmupInfo = settings.GetTerminatedFirmwareUpdateInfo() });
                Click(wizard, "btnRight");
                PumpUntil(() => wizard.CurrentContent is WritePanel && Find(wizard, "btnCenter").Visible);
            });

            Assert.False(rd.BootLoader.IsUpdateMode);
            Assert.Equal(image, rd.BootLoader.Memory.Values);
            Assert.Equal("4.2.0", EtubeDataLinksDccCommand.GetUnit(rd.Slot).Version.ToString());
            Assert.Null(settings.GetTerminatedFirmwareUpdateInfo());
        }

        [Fact]
        public void DecliningTheAgreementWritesNothing()
        {
            byte[] image;
            var road = ConnectRoadWithNewerRd(out image);
            var rd = UnitManager.Get(RdR9150Unit.Spec.ModelNo);
            InMainWindow(wizard =>
            {
                var consent = new ConsentPanel
                {
                    TransitionFrom = ConsentPanel.EnteredFrom.CompatibilityUpdateWarningPanel,
                    UpdateList = new[] { new FirmwareWorkingData { Unit = rd, UpdateFileSet = rd.UnitSpec.Firmware.GetNewestUpdateFileSet(false) } },
                };
                wizard.Next(consent);

                // the agreement opens from its link; "I do not agree" leaves Update unpressable
                WhenShown<LicenseAgreementDialog>(d =>
                {
                    ((RadioButton)Find(d, "rdoDisagree")).Checked = true;
                    ((Button)Find(d, "btnOk")).PerformClick();
                });
                var link = (LinkLabel)Find(consent, "lnkView_02");
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                Click(wizard, "btnRight");

                Assert.Same(consent, wizard.CurrentContent);
            });
            Assert.Empty(road[RdR9150Unit.Spec.ModelNo].BootLoader.Memory);
            Assert.Equal("4.1.0", EtubeDataLinksDccCommand.GetUnit(rd.SlotNo).Version.ToString());
        }

        /// <summary>Connects the road set and puts an RD-R9150 image of version 4.2.0 into the firmware catalogue.</summary>
        private static SimulatedBike ConnectRoadWithNewerRd(out byte[] image)
        {
            TextTableManager.Load("en");
            var road = UnitTests.Connect(SimulatedBike.Road(), BikeType.Road);
            ApplicationCommons.CurrentBikeType = new BikeTypeWrapper(BikeType.Road);
            // the settings the update screens save go to the test's data folder
            typeof(ApplicationDataDirectory).GetProperty("ApplicationDataDirPath").SetValue(null, ApplicationDataDirectory.FirmwareDirPath);
            image = UnitTests.HoldFirmware(RdR9150Unit.Spec, 2);
            FirmwareFileManager.Reload();
            return road;
        }

        /// <summary>An Intel hex image of a wireless chip holding first at 0x16 (the stand-in reads the version there).</summary>
        private static string ChipImage(byte first)
        {
            var data = new byte[112];
            data[0x16] = first;
            var hex = new StringBuilder();
            for (int offset = 0; offset < data.Length; offset += 16)
            {
                var record = new byte[] { 16, 0x10, (byte)offset, 0 }.Concat(data.Skip(offset).Take(16)).ToArray();
                hex.AppendFormat(":{0}{1:X2}\r\n", BitConverter.ToString(record).Replace("-", ""), (byte)-record.Sum(b => b));
            }
            return hex + ":00000001FF\r\n";
        }

        /// <summary>Runs the steps in the wizard of a new main window, let go afterwards as the program-start tests do.</summary>
        private static void InMainWindow(Action<WizardPanel> steps)
        {
            try
            {
                steps(WizardHost.ShowMainWindow().WizardControl);
            }
            finally
            {
                WizardHost.LetGoOfMainWindow();
            }
        }

        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }

        private static void Click(WizardPanel wizard, string button)
        {
            ((Button)Find(wizard, button)).PerformClick();
        }

        private static void PumpUntil(Func<bool> done)
        {
            for (int i = 0; i < 3000 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        /// <summary>Acts once on the first shown dialog of type T.</summary>
        private static void WhenShown<T>(Action<T> act) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }
    }
}
