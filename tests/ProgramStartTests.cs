using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.FirmwareUpdate;
using Xunit;
using static Torvofen.EtubeData.Constants;

namespace Etube.Tests
{
    /// <summary>
    /// The program's start and main window through EtubeProject.Main: the steps run on a WinForms
    /// timer inside Main's message loop and end with the window closed.
    /// </summary>
    public class ProgramStartTests
    {
        private static readonly Type Program = typeof(MainForm).Assembly.GetType("Torvofen.EtubeProject.EtubeProject");

        /// <summary>The folder of the program's exe as the build ships it (the test host runs from elsewhere).</summary>
        private static readonly string ProgramFolder = Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath);

        static ProgramStartTests()
        {
            // the required-files check looks beside Application.ExecutablePath, the test host here
            var paths = (string[])typeof(MainForm).Assembly.GetType("Torvofen.EtubeProject.Service.ApplicationFileCheckService")
                .GetField("requiredFilePaths", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            for (int i = 0; i < paths.Length; i++) paths[i] = Path.Combine(ProgramFolder, Path.GetFileName(paths[i]));
        }

        /// <summary>A fresh data folder, with the program's proxy setting pointed at a closed port of this machine.</summary>
        private static void NewDataFolder()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var data = typeof(ApplicationDataDirectory);
            data.GetProperty("BaseDirPath").SetValue(null, dir);
            data.GetProperty("ApplicationDataDirPath").SetValue(null, Path.Combine(dir, "E-tube Project"));
            data.GetProperty("FirmwareDirPath").SetValue(null, Path.Combine(dir, "E-tube Project", "FW"));
            data.GetProperty("BinaryLogDirPath").SetValue(null, Path.Combine(dir, "E-tube Project", "BinaryLog"));
            ApplicationDataDirectory.MakeDirectorys();
            SaveSettings(s =>
            {
                s.ProxySettings.Enabled = true;
                s.ProxySettings.ServerUrl = "http://127.0.0.1";
                s.ProxySettings.ServerPort = 9;
            });
        }

        private static void SaveSettings(Action<ApplicationSettingsData> change)
        {
            var operation = ApplicationSettingsDataOperation.GetInstance();
            operation.Load();
            change(operation.Data);
            operation.Save();
        }

        /// <summary>Runs Main; each step is polled on a timer until it returns true.</summary>
        private static void RunMain(params Func<bool>[] steps)
        {
            ApplicationCommons.CurrentBikeType = new BikeTypeWrapper();
            // no PC interface is plugged in
            Common.ConnectedDeviceProvider = () => new EtubeTuple<string, string>[0];
            int step = 0;
            Exception failure = null;
            var deadline = DateTime.Now.AddSeconds(60);
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                try
                {
                    if (step < steps.Length && steps[step]()) step++;
                    if (DateTime.Now > deadline) throw new TimeoutException("step " + step);
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                    timer.Stop();
                    Application.Exit();
                }
            };
            timer.Start();
            try
            {
                Program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            }
            finally
            {
                timer.Dispose();
                // the program runs once per process: its boot mutex and main window are let go here
                var mutex = Program.GetField("applicationBootMutex", BindingFlags.Static | BindingFlags.NonPublic);
                var bootMutex = (Mutex)mutex.GetValue(null);
                bootMutex.ReleaseMutex();
                bootMutex.Dispose();
                mutex.SetValue(null, null);
                typeof(MainFormManager).GetField("mainForm", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                MessageDialog.DefaultOwner = null;
                DialogBase.PseudoOwner = null;
                MainFormManager.CloseSplash();
            }
            if (failure != null) throw new Exception("failed at step " + step, failure);
            Assert.Equal(steps.Length, step);
        }

        private static MainForm Window => MainFormManager.MainForm;

        /// <summary>The open message box, or null.</summary>
        private static Form MessageBoxForm => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");

        private static string MessageText(Form box) => (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);

        /// <summary>Answers the open message box; false while none is open.</summary>
        private static bool Answer(DialogResult result)
        {
            var box = MessageBoxForm;
            if (box == null) return false;
            box.DialogResult = result;
            return true;
        }

        /// <summary>Clicks a menu item after the current timer tick, so a dialog it opens does not block the steps.</summary>
        private static bool Click(params string[] names)
        {
            var items = Window.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (var name in names)
            {
                item = (ToolStripMenuItem)items[name];
                items = item.DropDownItems;
            }
            Window.BeginInvoke(new Action(item.PerformClick));
            return true;
        }

        /// <summary>Closes the main window and confirms the exit.</summary>
        private static Func<bool>[] CloseAndConfirm()
        {
            return new Func<bool>[] { () => { Window.BeginInvoke(new Action(Window.Close)); return true; }, () => Answer(DialogResult.Yes) };
        }

        [Fact]
        public void MainStartsOnTheBikeTypeSelectionAndOnTheViewOfASavedBikeType()
        {
            NewDataFolder();
            RunMain(new Func<bool>[]
            {
                () => Window != null && Window.Visible && Window.WizardControl.CurrentContent is BikeTypeSelectPanel,
            }.Concat(CloseAndConfirm()).ToArray());

            // a firmware update cut short by an exit leaves its bike type for the next start
            ApplicationCommons.CurrentBikeType = new BikeTypeWrapper(BikeType.EMTB);
            UpdatePanel.SaveRunningUpdate(DuE8000Unit.Spec);
            try
            {
                RunMain(new Func<bool>[]
                {
                    () => Window != null && Window.Visible,
                    () => Window.BikeWindow is EMTBBikeControl && !(Window.WizardControl.CurrentContent is BikeTypeSelectPanel),
                }.Concat(CloseAndConfirm()).ToArray());
            }
            finally
            {
                UpdatePanel.ClearRunningUpdate();
            }
            Assert.Equal(MainFormManager.BootType.AppStart, MainFormManager.MainFormBootType);
        }

        [Fact]
        public void AMissingRequiredFileEndsTheStartWithItsError()
        {
            NewDataFolder();
            var file = Path.Combine(ProgramFolder, "UpdateSettings.dat");
            File.Move(file, file + ".away");
            try
            {
                string message = null;
                RunMain(
                    () => { var box = MessageBoxForm; if (box != null) message = MessageText(box); return box != null; },
                    () => Answer(DialogResult.OK));
                foreach (var part in TextTableManager.GetCommonText("en", "RequiredFilesNotFound").Split(new[] { "{0}" }, StringSplitOptions.None))
                {
                    Assert.Contains(part, message);
                }
                Assert.Null(Window);
            }
            finally
            {
                File.Move(file + ".away", file);
            }
        }

        [Fact]
        public void ChoosingABikeTypeAndALanguageRestartsTheMainWindowWithThem()
        {
            NewDataFolder();
            MainForm first = null, second = null;
            RunMain(new Func<bool>[]
            {
                () => (first = Window) != null && Window.WizardControl.CurrentContent is BikeTypeSelectPanel
                    && Click("tsmiSettings", "tsmiLanguage", "tsmiFrench"),
                // a language chosen before any bike type restarts on the bike-type selection
                () => Window != first && Window.Visible && Window.WizardControl.CurrentContent is BikeTypeSelectPanel,
                () =>
                {
                    first = Window;
                    var panel = (BikeTypeSelectPanel)Window.WizardControl.CurrentContent;
                    panel.SelectedBikeType = BikeType.EMTB;
                    panel.RightButtonClickedHandler();
                    return true;
                },
                () => (second = Window) != first && Window.Visible,
                () =>
                {
                    Assert.True(first.IsDisposed);
                    Assert.Equal(MainFormManager.BootType.AfterBikeTypeChanged, MainFormManager.MainFormBootType);
                    Assert.Equal(BikeType.EMTB, ApplicationCommons.CurrentBikeType.BikeType);
                    Assert.IsType<EMTBBikeControl>(Window.BikeWindow);
                    return Click("tsmiSettings", "tsmiLanguage", "tsmiGerman");
                },
                () => Window != second && Window.Visible,
            }.Concat(CloseAndConfirm()).ToArray());

            Assert.Equal(MainFormManager.BootType.AfterLanguageChanged, MainFormManager.MainFormBootType);
            Assert.Equal("de", MainFormManager.MainFormCulture.Name);
            Assert.Equal(BikeType.EMTB, ApplicationCommons.CurrentBikeType.BikeType);
            ApplicationSettingsDataOperation.GetInstance().Load();
            Assert.Equal(Languages.German, ApplicationSettingsDataOperation.GetInstance().Data.Language);
        }

        [Fact]
        public void SettingsSavedByTheSettingsDialogAreReadBackOnTheNextStart()
        {
            NewDataFolder();
            Form dialog = null;
            string[] outside = null;
            RunMain(new Func<bool>[]
            {
                () => Window != null && Window.Visible && Click("tsmiSettings", "tsmiApplicationSettings"),
                () => (dialog = Application.OpenForms.OfType<ApplicationSettingsForm>().FirstOrDefault()) != null && dialog.Visible,
                () =>
                {
                    outside = new[] { "btnOk", "txtPassword" }.Select(name => Control<Control>(dialog, name))
                        .Where(c => !dialog.RectangleToScreen(dialog.ClientRectangle).Contains(c.RectangleToScreen(c.ClientRectangle)))
                        .Select(c => c.Name).ToArray();
                    Control(dialog, "cbxAutoSetTimer").Checked = true;
                    Control(dialog, "cbxExitConfirmation").Checked = false;
                    Control<RadioButton>(dialog, "rdoCustomProxy").Checked = true;
                    Control<NumericUpDown>(dialog, "numServerPort").Value = 19;
                    Control<Button>(dialog, "btnOk").PerformClick();
                    return true;
                },
                () => dialog.IsDisposed || !dialog.Visible,
                () => { Window.Close(); return true; },
            });
            // the buttons and the proxy fields lie inside the dialog, where the mouse reaches them
            Assert.Empty(outside);

            // what the next start shows comes from the file, not from memory
            ApplicationSettingsDataOperation.GetInstance().Data.IsAutoSetTimer = false;
            RunMain(
                () => Window != null && Window.Visible && Click("tsmiSettings", "tsmiApplicationSettings"),
                () => (dialog = Application.OpenForms.OfType<ApplicationSettingsForm>().FirstOrDefault()) != null && dialog.Visible,
                () =>
                {
                    Assert.True(Control(dialog, "cbxAutoSetTimer").Checked);
                    Assert.False(Control(dialog, "cbxExitConfirmation").Checked);
                    Assert.Equal(19, Control<NumericUpDown>(dialog, "numServerPort").Value);
                    dialog.Close();
                    return true;
                },
                () => { Window.Close(); return true; });
        }

        [Fact]
        public void TheLogViewSavesTheCommunicationLogToAFile()
        {
            NewDataFolder();
            var target = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            Form dialog = null;
            RunMain(new Func<bool>[]
            {
                () => Window != null && Window.Visible,
                () =>
                {
                    Log.CommunicationLog("DU-E8000", "Reply received.");
                    Log.ApplicationLog("Not in the saved log.");
                    UserEnvironment.CurrentUser.PreviousWorkingDirectory = target;
                    return true;
                },
                () => File.Exists(LogManager.LogFilePath) && File.ReadAllText(LogManager.LogFilePath).Contains("Reply received.") && Click("tsmiFile", "tsmiSaveLog"),
                () => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.AcceptButton != null && f.GetType().Name != "MessageBoxForm")) != null,
                () => { dialog.AcceptButton.PerformClick(); return true; },
                () => Answer(DialogResult.OK),
            }.Concat(CloseAndConfirm()).ToArray());

            var saved = File.ReadAllText(Directory.GetFiles(target, "*.txt").Single());
            Assert.Contains("DU-E8000 : Reply received.", saved);
            Assert.DoesNotContain("Not in the saved log.", saved);
        }

        [Fact]
        public void AnExceptionLogEntryIsListedAndWrittenForSendingAndTheProgramGoesOn()
        {
            NewDataFolder();
            SaveSettings(s => s.SendingData = true);
            RunMain(new Func<bool>[]
            {
                () => Window != null && Window.Visible,
                () => { Log.ExceptionLog(new InvalidOperationException("Link broken.")); return true; },
                () => File.Exists(LogManager.LogFilePath) && File.ReadAllText(LogManager.LogFilePath).Contains("Link broken.")
                    && Directory.GetFiles(LogManager.SendingEncryptLogFolderPath).Any(f => Path.GetFileName(f) != "Sending.dat"),
                () => ((DataGridView)Window.LogControl.Controls.Find("dgwAll", true).Single()).Rows.Cast<DataGridViewRow>().Any(r => ((string)r.Cells[0].Value).Contains("Link broken.")),
            }.Concat(CloseAndConfirm()).ToArray());
        }

        [Fact]
        public void ExceptionLogEntriesInTheSameMillisecondAreEachWrittenForSending()
        {
            NewDataFolder();
            SaveSettings(s => s.SendingData = true);
            RunMain(new Func<bool>[]
            {
                () => Window != null && Window.Visible,
                // ten entries in a row: the sending files of several are named in the same millisecond
                () => { for (int i = 0; i < 10; i++) Log.ExceptionLog(new InvalidOperationException("Entry " + i + ".")); return true; },
                () => Directory.GetFiles(LogManager.SendingEncryptLogFolderPath).Count(f => Path.GetFileName(f) != "Sending.dat") == 10,
            }.Concat(CloseAndConfirm()).ToArray());
        }

        private static CheckBox Control(Form form, string name) => Control<CheckBox>(form, name);

        private static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();
    }
}
