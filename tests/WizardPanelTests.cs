using System.Collections.Generic;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.WizardView;
using Xunit;

namespace Etube.Tests
{
    public class WizardPanelTests
    {
        /// <summary>A screen that records the wizard's calls and can refuse to be left.</summary>
        private class StepPanel : WizardContentPanel
        {
            public readonly List<string> Calls;
            public bool Refuse;

            public StepPanel(List<string> calls) { Calls = calls; }

            internal override void OnStart() { Calls.Add(Name + ".Start"); }
            internal override void OnStop() { Calls.Add(Name + ".Stop"); }
            internal override void OnRestart(WizardContentInfo info) { Calls.Add(Name + ".Restart:" + info.ContentID + ":" + info.Parameter); }
            internal override bool OnStopRequested(ContentMoveEventArgs e) { return !Refuse; }
        }

        private class Home : StepPanel { public Home(List<string> c) : base(c) { Name = "home"; } }
        private class First : StepPanel { public First(List<string> c) : base(c) { Name = "first"; } }
        private class Second : StepPanel { public Second(List<string> c) : base(c) { Name = "second"; } }

        [Fact]
        public void NextBackBackToAndBackHomeKeepTheStackAndCallTheScreensInOrder()
        {
            TextTableManager.Load("en");
            var calls = new List<string>();
            using (var wizard = new WizardPanel())
            {
                var home = new Home(calls);
                var first = new First(calls);
                var second = new Second(calls);
                wizard.Next(home);
                wizard.Next(first);
                wizard.Next(second);
                Assert.Same(second, wizard.CurrentContent);
                Assert.True(wizard.Contains(typeof(First).FullName));
                Assert.Equal(WizardContentPanel.Condition.Stopped, first.CurrentCondition);

                wizard.Back();
                Assert.Same(first, wizard.CurrentContent);
                Assert.True(second.IsDisposed);
                Assert.Equal(WizardContentPanel.Condition.Running, first.CurrentCondition);

                var third = new Second(calls);
                wizard.Next(third);
                wizard.BackTo(typeof(Home).FullName, "done");
                Assert.Same(home, wizard.CurrentContent);
                Assert.True(first.IsDisposed && third.IsDisposed);
                Assert.False(wizard.Contains(typeof(First).FullName));

                Assert.Equal(new[] {
                    "home.Start", "home.Stop", "first.Start", "first.Stop", "second.Start",
                    "second.Stop", "first.Restart:" + typeof(Second).FullName + ":",
                    "first.Stop", "second.Start",
                    "second.Stop", "home.Restart:" + typeof(Second).FullName + ":done" }, calls);

                // A screen that refuses to be left holds the move until it resumes it.
                var busy = new First(calls) { Refuse = true };
                wizard.Next(busy);
                wizard.BackHome();
                Assert.Same(busy, wizard.CurrentContent);
                Assert.True(wizard.IsInterruptingTransition);
                wizard.ResumeTransition();
                Assert.Same(home, wizard.CurrentContent);
                Assert.False(wizard.IsInterruptingTransition);
            }
        }

        [Fact]
        public void BackPassesOverAScreenOutOfTheBackStackWhichCanStillBeJumpedBackTo()
        {
            TextTableManager.Load("en");
            var calls = new List<string>();
            using (var wizard = new WizardPanel())
            {
                var home = new Home(calls);
                var reading = new First(calls) { EnabledBackStack = false };
                wizard.Next(home);
                wizard.Next(reading);
                wizard.Next(new Second(calls));
                Assert.True(wizard.Contains(typeof(First).FullName));
                wizard.BackTo(typeof(First).FullName);
                Assert.Same(reading, wizard.CurrentContent);

                wizard.Next(new Second(calls));
                wizard.Back();
                Assert.Same(home, wizard.CurrentContent);
                Assert.True(reading.IsDisposed);
            }
        }

        [Fact]
        public void TheButtonsFollowTheCurrentScreen()
        {
            TextTableManager.Load("en");
            using (var form = new Form())
            {
                var wizard = new WizardPanel();
                form.Controls.Add(wizard);
                form.Show();
                var message = new MessagePanel();
                bool centre = false;
                message.SetCenterButtonClickedHandler(() => centre = true);
                message.LeftButtonVisible = false;
                wizard.Next(message);
                message.SetRightButtonText("Write", "Write");
                message.RightButtonEnable = false;

                var buttons = wizard.Controls.Find("btnRight", true);
                Assert.Equal("Write", buttons[0].Text);
                Assert.False(buttons[0].Enabled);
                Assert.False(wizard.Controls.Find("btnLeft", true)[0].Visible);
                Assert.True(wizard.Controls.Find("btnCenter", true)[0].Visible);
                ((Button)wizard.Controls.Find("btnCenter", true)[0]).PerformClick();
                Assert.True(centre);
            }
        }
    }
}
