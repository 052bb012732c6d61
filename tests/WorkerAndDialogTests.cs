using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;
using Xunit;

namespace Etube.Tests
{
    public class WorkerAndDialogTests
    {
        [Fact]
        public void WorkerRunsToCompletionWithProgressAndStopsOnCancel()
        {
            using (var receiver = new Control())
            {
                receiver.CreateControl();
                var progress = new List<object>();
                WorkerEventArgs completed = null;
                var worker = new Worker(receiver, (s, e) =>
                {
                    var w = (Worker)s;
                    for (int i = 1; i <= 3; i++) w.ReportProgress(i);
                    e.Result = (int)e.Argument * 2;
                });
                worker.ProgressChanged += (s, e) => progress.Add(e.State);
                worker.Completed += (s, e) => completed = e;
                worker.Start(21);
                worker.WaitStopping(true);
                PumpUntil(() => worker.IsCompleted);

                Assert.Equal(new object[] { 1, 2, 3 }, progress);
                Assert.Equal(42, completed.Result);
                Assert.True(worker.IsCompleted);

                var endless = new Worker(receiver, (s, e) =>
                {
                    while (!((Worker)s).IsWorkCanceling) Thread.Sleep(5);
                    e.Canceled = true;
                });
                WorkerEventArgs stopped = null;
                endless.Completed += (s, e) => stopped = e;
                endless.Start();
                Thread.Sleep(50);
                Assert.True(endless.IsWorking);
                endless.Cancel();
                PumpUntil(() => stopped != null);

                Assert.False(endless.IsWorking);
                Assert.True(stopped.Canceled);

                // shut down without form events on the receiver's thread, whose Completed the
                // worker then waits to run there: a watchdog ends a wait that blocks it
                var tester = Thread.CurrentThread;
                using (new System.Threading.Timer(_ => tester.Interrupt(), null, 10000, Timeout.Infinite))
                {
                    endless.Start();
                    Thread.Sleep(50);
                    endless.ShutDown(true, false);
                }
                PumpUntil(() => endless.IsCompleted);
                Assert.True(endless.IsCompleted);
            }
        }

        [Fact]
        public void DateTimeInputDialogReturnsTheEnteredDateAndTime()
        {
            TextTableManager.Load("en");
            var entered = new DateTime(2024, 5, 6, 7, 8, 9);
            using (var dialog = new DateTimeInputDialog())
            {
                dialog.Shown += (s, e) =>
                {
                    var controls = AllControls(dialog).ToList();
                    controls.OfType<DateTimePicker>().Single().Value = entered;
                    controls.OfType<LogButton>().Single(b => b.Name == "btnOk").PerformClick();
                };
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal(entered, dialog.DateTime);
            }
        }

        [Fact]
        public void TheRidingCharacteristicDialogShowsItsButtonsInsideItself()
        {
            TextTableManager.Load("en");
            using (var dialog = new DuAssistModeDialog
            {
                Spec = DuE8000Unit.Spec,
                Version = CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistPattern,
                SettingValues = new DuAssistModeSettingData(DuE8000Unit.Spec),
                FromCustomizePanel = true,
            })
            {
                bool inside = false;
                dialog.Shown += (s, e) =>
                {
                    var ok = AllControls(dialog).OfType<LogButton>().Single(b => b.Name == "btnOK");
                    inside = dialog.RectangleToScreen(dialog.ClientRectangle).Contains(ok.RectangleToScreen(ok.ClientRectangle));
                    ok.PerformClick();
                };
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.True(inside);
            }
        }

        // The worker is marked stopped before Completed is invoked on the UI thread.
        private static void PumpUntil(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var d in AllControls(c)) yield return d;
            }
        }
    }
}
