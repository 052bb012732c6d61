using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.ConnectionCheck;
using Torvofen.EtubeProject.WizardView.FailureDiagnosis;
using Torvofen.EtubeProject.WizardView.Preset;
using Torvofen.EtubeProject.WizardView.UnusualSequences;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// Connection, connection check, error check and the recovery sequences, through the main window
    /// and its wizard with the SM-PCE1 stand-in on the seams. Each test lets its main window go.
    /// </summary>
    public class ConnectionTests : IDisposable
    {
        public void Dispose()
        {
            WizardHost.LetGoOfMainWindow();
        }

        [Fact]
        public void TheMainWindowRecognisesBothSetsAndTheBikeViewListsTheirUnits()
        {
            foreach (var set in new[] { (SimulatedBike.EBike(), BikeType.EMTB, new[] { "BT-E8010", "DU-E8000", "SC-E8000" }), (SimulatedBike.Road(), BikeType.Road, new[] { "BT-DN110", "RD-R9150", "FD-R9150" }) })
            {
                var form = Start(set.Item1, set.Item2);

                // the e-bike's battery behind its drive unit is listed too, as the connection check lists it
                Assert.Equal(set.Item1.Units.Select(u => u.Spec.ModelNo).Union(set.Item3).OrderBy(m => m), UnitManager.ConnectedUnitList.Select(u => u.UnitSpec.ModelNo).OrderBy(m => m));
                Assert.Same(set.Item1.Units[0].Spec, UnitManager.Master.UnitSpec);
                // the bike view draws the units it has pictures for (switches and levers of these models have none)
                Assert.Subset(new HashSet<string>(form.BikeWindow.UnitImageInfos.Select(i => i.Unit.UnitSpec.ModelNo)), new HashSet<string>(set.Item3));
            }
        }

        [Fact]
        public void TheConnectionCheckReportsTheRequiredJunctionTheRoadSetLacks()
        {
            var form = Start(SimulatedBike.Road(), BikeType.Road);

            var panel = Open(form, new UnitRecognitionPanel());

            // a road bike with derailleurs needs a junction (EW or SC); the set has none
            var missing = UnitManager.NotDetectedUnitList.Single(u => u.UnitSpec.Category == UnitCategory.SC);
            Assert.Contains(missing.UnitSpec.ModelNo + ": not detected", MessageOf(panel));
            panel.RightButtonClickedHandler();
            Assert.IsType<UnitCategorySelectionPanel>(form.WizardControl.CurrentContent);
        }

        [Fact]
        public void TheHomesConnectionCheckReportsTheUnitsOfAnotherBikeType()
        {
            // the road set behind a main window whose bike type is E8000
            var form = Start(SimulatedBike.Road(), BikeType.EMTB);

            var panel = CheckConnection(form);

            Assert.Contains("BT-DN110: cannot be used", MessageOf(panel));
            Assert.Contains("DU (Drive unit): 0/1", MessageOf(panel));
            Assert.Equal("Retry", panel.RightButtonText);
        }

        [Fact]
        public void TheDi2AdapterBikeTypesConnectionCheckPassesASystemWithNoFault()
        {
            var form = Start(SimulatedBike.Adapter(), BikeType.OtherEBike);

            // the table proposes the adapter (not the drive unit); the system behind it reports no fault bit
            Assert.StartsWith("All the connected units were recognized.", MessageOf(CheckConnection(form)));
        }

        [Fact]
        public void TheHomesConnectionCheckOpensTheLinkTheRecoverySequenceClosed()
        {
            var form = Start(SimulatedBike.EBike(), BikeType.EMTB);
            // the recovery sequence's Finish closes the link
            EtubeDataLinksPort.Close(form.CloseChargeDialog);

            var panel = CheckConnection(form);

            Assert.StartsWith("All the connected units were recognized.", MessageOf(panel));
        }

        [Fact]
        public void AUnitTheConnectionCheckFindsInItsBootloaderIsRestoredAndCheckedOnItsOwn()
        {
            var road = SimulatedBike.Road();
            // an update cut short left the rear derailleur in its bootloader; the program holds its firmware
            var derailleur = road[RdR9150Unit.Spec.ModelNo];
            derailleur.BootLoader.IsUpdateMode = true;
            var form = Start(road, BikeType.Road);
            UnitTests.HoldFirmware(RdR9150Unit.Spec, 1);
            FirmwareFileManager.Reload();

            var check = CheckConnection(form);
            Assert.Contains("RD-R9150 runs only its bootloader", MessageOf(check));
            check.RightButtonClickedHandler();

            // the one-by-one check: the group of the unit, then its firmware is restored and the unit recognised again
            var retry = Assert.IsType<UnitSingleRetrySelectPanel>(form.WizardControl.CurrentContent);
            All(retry).OfType<RadioButton>().Single(r => (ChartGroupName)r.Tag == ChartGroupName.RSHIFT).Checked = true;
            retry.RightButtonClickedHandler();
            Pump(() => form.WizardControl.CurrentContent is DiagnosisRecognizedUnitInquiryPanel);
            var inquiry = Assert.IsType<DiagnosisRecognizedUnitInquiryPanel>(form.WizardControl.CurrentContent);
            Assert.False(derailleur.BootLoader.IsUpdateMode);
            inquiry.TopLeftButton.PerformClick();
            Pump(() => form.WizardControl.CurrentContent is DiagnosisPanel);
            var result = (DiagnosisPanel)form.WizardControl.CurrentContent;
            Assert.Equal("No problem was found in RD.", MessageOf(result));
            result.RightButtonClickedHandler();
            Assert.Equal("No problem was found.", MessageOf(result));
        }

        [Fact]
        public void PresetsCreateNewOnE8000ListsTheUnitsOfTheEBikeCategories()
        {
            var form = Start(SimulatedBike.EBike(), BikeType.EMTB);

            WizardHost.Button(form.WizardControl.CurrentContent, "btnPreset").PerformClick();
            WizardHost.Button(form.WizardControl.CurrentContent, "btnNew").PerformClick();

            // the units of the categories the connection check offers for this bike type
            var tree = All(Assert.IsType<UnitSelectionPanel>(form.WizardControl.CurrentContent)).OfType<TreeView>().Single();
            var units = tree.Nodes.Cast<TreeNode>().ToDictionary(n => (UnitCategory)n.Tag, n => n.Nodes.Cast<TreeNode>().Select(u => u.Text));
            Assert.Contains("DU-E8000", units[UnitCategory.DU]);
            Assert.Contains("SC-E8000", units[UnitCategory.SC]);
        }

        [Fact]
        public void TheErrorCheckReportsTheDriveUnitWhoseTestFailsAndPassesTheOthers()
        {
            var ebike = SimulatedBike.EBike();
            ebike[DuE8000Unit.Spec.ModelNo].FailingTests.Add(3);
            // the stand-in reports the battery as supplying power, as an e-bike's battery does
            var form = Start(ebike, BikeType.EMTB, stub => stub.PowerStatus = 1);

            var results = RunErrorCheck(form);

            Assert.IsType<DiagnosisErrCompletePanel>(form.WizardControl.CurrentContent);
            Assert.Equal("Test 3: problem", results["DU-E8000"]);
            Assert.Equal("Normal", results["SC-E8000"]);
            Assert.Equal("Normal", results["SW-E8000-L for Assist"]);

            // Next checks the failed unit on its own; Stop goes home and closes the screens on the way
            form.WizardControl.CurrentContent.RightButtonClickedHandler();
            var single = Assert.IsType<SingleDiagnosisPanel>(form.WizardControl.CurrentContent);
            Assert.Equal("Connect only DU-E8000 to the PC interface. Then click Next.", single.Message);
            single.CenterButtonClickedHandler();
        }

        [Fact]
        public void TheErrorCheckOfTheDriveUnitStopsTheBattery()
        {
            var ebike = SimulatedBike.EBike();
            var form = Start(ebike, BikeType.EMTB, stub => stub.PowerStatus = 1);

            RunErrorCheck(form);

            Assert.IsType<DiagnosisNormalCompletePanel>(form.WizardControl.CurrentContent);
            // DCC_CMD_MBT_PWS_STAT_SET (0x26, 0x08) with 0: discharge stopped
            Assert.Equal(new byte[] { 0 }, ebike[DuE8000Unit.Spec.ModelNo].Settings[0x2608]);
        }

        [Fact]
        public void UnitsThatStopAnsweringInPcConnectModeLeadToTheRecoverySequence()
        {
            var ebike = SimulatedBike.EBike();
            var form = Start(ebike, BikeType.EMTB, stub => stub.PowerStatus = 1);
            // the units behind the PC interface no longer answer, so their PC connect mode cannot be ended
            ebike.Units.ForEach(u => u.Responds = false);
            try
            {
                form.WizardControl.Next(new UnitRecognitionPanel());
                Pump(() => form.WizardControl.CurrentContent is PcConnectModeNoResponseSequencePanel);

                Assert.IsType<PcConnectModeNoResponseSequencePanel>(form.WizardControl.CurrentContent);
                Assert.NotEmpty(UnitManager.PcConnectionEndFailedUnitList);
            }
            finally
            {
                ebike.Units.ForEach(u => u.Responds = true);
            }
        }

        [Fact]
        public void TheChargeDialogClosesWithOkOnceThePcInterfaceAnswersAgain()
        {
            SmPce1Stub pce = null;
            Start(SimulatedBike.EBike(), BikeType.EMTB, stub => pce = stub);
            pce.Responds = false;
            bool answered = false;
            var result = ChargeResult.Error;
            Thread dialogThread = null;
            using (var answer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // once the dialog is up the PC interface answers again; the dialog notes the thread it closes on
                answer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<ChargeProgressDialog>().FirstOrDefault(d => d.Visible);
                    if (dialog == null) return;
                    answer.Stop();
                    dialog.FormClosed += (_, __) => dialogThread = Thread.CurrentThread;
                    pce.Responds = true;
                };
                answer.Start();
                // the recovery checks the run mode on its worker thread; the dialog is shown on the main window's thread
                var recovery = new Thread(() => answered = EtubeDataLinksMain.Instance.CheckSMPCE1RunMode(out int powerInfo, out result, "", false)) { IsBackground = true };
                recovery.Start();
                WizardHost.PumpUntil(() => !recovery.IsAlive);
            }

            Assert.Same(Thread.CurrentThread, dialogThread);
            Assert.True(answered);
            Assert.Equal(ChargeResult.OK, result);
        }

        /// <summary>The home's connection check, then Next to the error check; returns the result column by model.</summary>
        private static Dictionary<string, string> RunErrorCheck(MainForm form)
        {
            var panel = CheckConnection(form);
            panel.RightButtonClickedHandler();
            Pump(() => form.WizardControl.CurrentContent is DiagnosisNormalCompletePanel || form.WizardControl.CurrentContent is DiagnosisErrCompletePanel);
            var grid = All(form.WizardControl.CurrentContent).OfType<DataGridView>().Single();
            return grid.Rows.Cast<DataGridViewRow>().ToDictionary(r => (string)r.Cells[0].Value, r => (string)r.Cells[2].Value);
        }

        /// <summary>The home's connection check with the categories it proposes; returns the check once it shows its result.</summary>
        private static UnitRecognitionPanel CheckConnection(MainForm form)
        {
            WizardHost.Button(form.WizardControl.CurrentContent, "btnConnectionCheck").PerformClick();
            var selection = Assert.IsType<UnitCategorySelectionPanel>(form.WizardControl.CurrentContent);
            // Next asks to check the drive unit with the battery (Yes)
            WithDialogsClosed(selection.RightButtonClickedHandler);
            var panel = Assert.IsType<UnitRecognitionPanel>(form.WizardControl.CurrentContent);
            Pump(() => panel.CenterButtonVisible);
            return panel;
        }

        /// <summary>
        /// Puts the stand-in on the seams, shows the main window unless it is shown (it connects at
        /// start-up) and lets the main window connect to the stand-in.
        /// </summary>
        private static MainForm Start(SimulatedBike bike, BikeType bikeType, Action<SmPce1Stub> setUp = null)
        {
            TextTableManager.Load("en");
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            typeof(ApplicationDataDirectory).GetProperty("FirmwareDirPath").SetValue(null, dir);
            FirmwareFileManager.Reload();
            var stub = bike.Attach(new SmPce1Stub());
            setUp?.Invoke(stub);
            Common.ConnectedDeviceProvider = () => new[] { EtubeTuple.Create(@"USB\VID_1E44&PID_71F4&REV_0100", "COM7") };
            EtubeDataLinksMain.Instance.DataLinksMain.PortFactory = name => stub;
            ApplicationCommons.CurrentBikeType = new BikeTypeWrapper(bikeType);
            // the program's UI thread culture (xunit may run each test on another thread)
            ApplicationCommons.SetCurrentThreadCulture();
            WithDialogsClosed(() =>
            {
                if (!MainFormManager.ExistsMainForm)
                {
                    WizardHost.ShowMainWindow();
                    // the wizard's first screen stays below the tests' screens (the bike type's home once the homes join)
                    if (MainFormManager.MainForm.WizardControl.CurrentContent == null)
                    {
                        MainFormManager.MainForm.WizardControl.Next(new WizardContentPanel());
                    }
                }
                MainFormManager.MainForm.ConnectedConfirmationProcessing(null);
            });
            return MainFormManager.MainForm;
        }

        /// <summary>Opens a screen and pumps until its background work has shown a result.</summary>
        private static T Open<T>(MainForm form, T panel) where T : WizardContentPanel
        {
            form.WizardControl.Next(panel);
            Pump(() => panel.CenterButtonVisible || form.WizardControl.CurrentContent != panel);
            return panel;
        }

        private static void Pump(Func<bool> done)
        {
            WithDialogsClosed(() =>
            {
                for (int i = 0; i < 3000 && !done(); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            });
        }

        /// <summary>Modal dialogs that open meanwhile (messages, the charge dialog) are closed.</summary>
        private static void WithDialogsClosed(Action action)
        {
            using (var closer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                closer.Tick += (s, e) =>
                {
                    // a question is answered Yes
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.DialogResult = f.GetType().Name == "MessageBoxForm" ? DialogResult.Yes : DialogResult.Cancel;
                };
                closer.Start();
                action();
            }
        }

        private static string MessageOf(Control panel)
        {
            return All(panel).OfType<Label>().First(l => l.Name == "lblMessage").Text;
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var d in All(c)) yield return d;
            }
        }
    }
}
