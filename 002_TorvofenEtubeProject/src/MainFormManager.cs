/*
 * Keeps one main window and an optional splash window in static fields, and lets the main window
 * be torn down and rebuilt on request. CreateMainForm takes the application culture, makes sure
 * its text table is loaded, picks the default text language, and builds the form. It then
 * subscribes to the form's reboot request and makes the form the owner of dialogs and of any open
 * splash. MainFormRebootRequest closes the current form and runs CreateMainForm again with a new
 * boot type, keeping MainFormRebooting true while it does so.
 */
using System;
using System.Windows.Forms;
using Torvofen;
using Torvofen.EtubeCommons;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Torvofen.EtubeProject
{
	public class MainFormManager
	{
		/// <summary>
		/// The reboot handler assigns the value carried by the form's request to MainFormBootType
		/// before the form is created again.
		/// </summary>
		public enum BootType
		{
			AppStart,
			BikeTypeSelect,
			AfterBikeTypeChanged,
			AfterLanguageChanged,
		}

		public delegate void CultureChangeRequestEventHandler();

		private static SplashForm splashForm = null;

		private static MainForm mainForm = null;

		/// <summary>
		/// CreateMainForm never assigns this, so callers must set MainFormBootType before the first
		/// creation.
		/// </summary>
		private static BootType mainFormBootType;

		/// <summary>
		/// Copied from the application culture on each creation, so a culture change takes effect
		/// only after the form is rebuilt.
		/// </summary>
		private static CultureInfo mainFormCulture = null;

		private static int mainFormRebootCount = 0;

		private static bool mainFormRebooting = false;

		public static MainForm MainForm
		{
            get
            {
                return MainFormManager.mainForm;
            }
        }

        public static bool ExistsMainForm
        {
            get
            {
                return !(MainFormManager.mainForm == null);
            }
        }

        public static MainFormManager.BootType MainFormBootType
        {
            get => mainFormBootType;
            set => mainFormBootType = value;
        }

        public static CultureInfo MainFormCulture
        {
            get
            {
                return MainFormManager.mainFormCulture;
            }
        }

        /// <summary>
        /// Before the first CreateMainForm call no culture is stored yet, so the application
        /// language name is returned instead.
        /// </summary>
        public static string MainFormLanguageName
        {
            get
            {
                if (MainFormManager.mainFormCulture != null)
                {
                    return MainFormManager.mainFormCulture.TwoLetterISOLanguageName;
                }
                return ApplicationCommons.ApplicationLanguageName;
            }
        }

        public static int MainFormRebootCount
        {
            get
            {
                return MainFormManager.mainFormRebootCount;
            }
        }

        public static bool MainFormRebooting
        {
            get
            {
                return MainFormManager.mainFormRebooting;
            }
        }

        /// <summary>
        /// Returns false and changes nothing when a main form already exists; otherwise returns
        /// true after building and wiring the new one.
        /// </summary>
        public static bool CreateMainForm()
        {
            bool result;
            if (MainFormManager.ExistsMainForm)
            {
                result = false;
            }
            else
            {
                MainFormManager.mainFormCulture = ApplicationCommons.ApplicationCulture;
                string twoLetterISOLanguageName = MainFormManager.mainFormCulture.TwoLetterISOLanguageName;
                // Each language's text table is loaded at most once, which keeps rebuilds after a
                // language change cheap.
                if (!TextTableManager.IsAlreadyLoaded(twoLetterISOLanguageName))
                {
                    TextTableManager.Load(twoLetterISOLanguageName);
                }
                // A Language setting of 65535 switches the default to the maximum-width table, and
                // 65534 switches it to the key id table; any other value uses the culture's own
                // table.
                if ((int)ApplicationSettingsDataOperation.GetInstance().Data.Language == 65535)
                {
                    TextTableManager.LoadMaximumWidthTable();
                    TextTableManager.DefaultLanguageName = "maximum-width";
                }
                else if ((int)ApplicationSettingsDataOperation.GetInstance().Data.Language == 65534)
                {
                    TextTableManager.LoadTextKeyIdTable();
                    TextTableManager.DefaultLanguageName = "id";
                }
                else
                {
                    // A language without a text table is shown in English, as the boot error messages are.
                    TextTableManager.DefaultLanguageName = TextTableManager.GetTextTable(twoLetterISOLanguageName).Any() ? twoLetterISOLanguageName : "en";
                }
                // Runs before the form is constructed, so the construction happens under the new
                // culture.
                ApplicationCommons.SetCurrentThreadCulture();
                MainFormManager.mainForm = new MainForm();
                MainFormManager.mainForm.MainFormRebootRequest += new MainForm.MainFormRebootRequestEventHandler(MainFormManager.MainFormRebootRequest);
                DialogBase.PseudoOwner = MainFormManager.mainForm;
                MessageDialog.DefaultOwner = MainFormManager.mainForm;
                // A splash shown before the main form existed becomes owned by it, which keeps it
                // tied to the main window.
                if (MainFormManager.splashForm != null)
                {
                    MainFormManager.mainForm.AddOwnedForm(MainFormManager.splashForm);
                }
                result = true;
            }
            return result;
        }

		public static bool CloseMainForm()
		{
			bool result;
			if (!MainFormManager.ExistsMainForm)
			{
				result = false;
			}
			else
			{
				// Close can be cancelled by the form's closing handlers; in that case it is not
				// disposed, the fields stay set, and false is returned.
				MainFormManager.mainForm.Close();
				if (MainFormManager.mainForm.IsDisposed)
				{
					MainFormManager.mainForm = null;
					DialogBase.PseudoOwner = null;
					MessageDialog.DefaultOwner = null;
					result = true;
				}
				else
				{
					result = false;
				}
			}
			return result;
		}

        public static void ShowSplash()
        {
            if (MainFormManager.splashForm == null)
            {
                MainFormManager.splashForm = new SplashForm();
                MainFormManager.splashForm.ShowInTaskbar = false;               
                MainFormManager.splashForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                MainFormManager.splashForm.Show();
                // Lets the splash paint before the caller goes on with blocking startup work.
                Application.DoEvents();
            }
        }

        public static void CloseSplash()
        {
            if (MainFormManager.splashForm != null)
            {
                // The splash is detached first so the main form keeps no owned reference to a
                // closed form.
                if (MainFormManager.mainForm != null && MainFormManager.mainForm.OwnedForms.Contains<System.Windows.Forms.Form>(MainFormManager.splashForm))
                {
                    MainFormManager.mainForm.RemoveOwnedForm(MainFormManager.splashForm);
                }
                MainFormManager.splashForm.Close();
                MainFormManager.splashForm = null;
            }
        }

        private static void MainFormRebootRequest(MainFormManager.BootType nextBootType)
        {
            // MainFormRebooting stays true across the whole close-and-recreate sequence, so other
            // code can tell this close apart from a normal one.
            MainFormManager.mainFormRebooting = true;
            // If the close is cancelled, the old form remains and the boot type is left unchanged.
            if (MainFormManager.CloseMainForm())
            {
                MainFormManager.MainFormBootType = nextBootType;
                MainFormManager.CreateMainForm();
                // CreateMainForm only constructs the form, so the replacement must be shown here.
                MainFormManager.mainForm.Show();
                MainFormManager.mainFormRebooting = false;
            }
            else
            {
                MainFormManager.mainFormRebooting = false;
            }
        }
	}
}
