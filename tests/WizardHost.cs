using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject;
using Torvofen.EtubeProject.WizardView;

namespace Etube.Tests
{
    /// <summary>
    /// Hosts wizard screens in a form for the tests and works their controls and dialogs.
    /// </summary>
    internal static class WizardHost
    {
        /// <summary>A form with a wizard whose home is a plain message screen.</summary>
        internal static Form ShowWizard(out WizardPanel wizard)
        {
            TextTableManager.Load("en");
            var form = new Form { Size = new System.Drawing.Size(400, 460) };
            wizard = new WizardPanel { Dock = DockStyle.Fill };
            form.Controls.Add(wizard);
            form.Show();
            wizard.Next(new MessagePanel());
            return form;
        }

        internal static List<string[]> Rows(Control panel)
        {
            return All(panel).OfType<ListView>().Single().Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
        }

        internal static LogButton Button(Control parent, string name)
        {
            return All(parent).OfType<LogButton>().Single(b => b.Name == name);
        }

        internal static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        internal static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
        }

        /// <summary>Types the file name into the next save dialog and presses Save.</summary>
        internal static void AnswerFileDialog(string fileName)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                {
                    return;
                }
                timer.Dispose();
                All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                dialog.AcceptButton.PerformClick();
            };
            timer.Start();
        }

        /// <summary>Shows the program's main window and pumps until its start-up connection (a call it posts to itself when shown) has run.</summary>
        internal static MainForm ShowMainWindow()
        {
            MainFormManager.CreateMainForm();
            var window = MainFormManager.MainForm;
            window.Show();
            bool connected = false;
            window.BeginInvoke(new Action(() => connected = true));
            PumpUntil(() => connected);
            return window;
        }

        /// <summary>Lets the main window go as the program-start tests do: its log control cleaned as closing does (it no longer takes log entries), disposed, no longer the program's main window nor the dialogs' owner.</summary>
        internal static void LetGoOfMainWindow()
        {
            try
            {
                MainFormManager.MainForm?.LogControl.Clean(true);
            }
            finally
            {
                // let go of the window also when cleaning it fails, so the next test starts with a new one
                MainFormManager.MainForm?.Dispose();
                typeof(MainFormManager).GetField("mainForm", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                MessageDialog.DefaultOwner = null;
                DialogBase.PseudoOwner = null;
            }
        }

        /// <summary>Until the form is closed, closes every message box as it is shown and keeps its text.</summary>
        internal static List<string> CloseMessageBoxes(Form form)
        {
            var messages = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            form.Disposed += (s, e) => timer.Dispose();
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            return messages;
        }

        internal static void PumpUntil(Func<bool> done)
        {
            for (int i = 0; i < 3000 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
