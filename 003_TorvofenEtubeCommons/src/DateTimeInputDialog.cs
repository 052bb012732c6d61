/*
 * Lets the user pick a date and time, starting from whatever the DateTime property holds when the
 * dialog loads. On load, the handler fills the captions with localized texts and gives the picker
 * a format built from the UI language. It then copies the stored value into the picker. Pressing
 * OK copies the picker's value back into the property, so callers set DateTime before showing the
 * dialog and read it after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// Date and time input dialog class.
    /// </summary>
    public partial class DateTimeInputDialog : DialogBase
    {
        /// <summary>
        /// Date and time.
        /// </summary>
        private System.DateTime dateTime;

        /// <summary>
        /// Initialize.Date and time input dialog class.
        /// </summary>
        public DateTimeInputDialog()
        {
            InitializeComponent();

            // Seeds the value with the current local time, so a caller that never sets DateTime
            // gets "now" in the picker.
            DateTime = System.DateTime.Now;
        }

        /// <summary>
        /// Get and set date and time.
        /// </summary>
        public DateTime DateTime
        {
            get { return this.dateTime; }
            set { this.dateTime = value; }
        }


        /// <summary>
        /// Dialog load process.
        /// </summary>
        /// <param name="sender">Event issuer.</param>
        /// <param name="e">event argument.</param>
        private void DoLoad(object sender, EventArgs e)
        {
            Text = GetLocalText(":Text");
            lblTime.Text = GetLocalText(lblTime.Name);
            btnOk.Text = GetCommonText("OK");
            btnCancel.Text = GetCommonText("Cancel");

            // The format is applied before the value is assigned, so the first value the picker
            // shows is already in the chosen pattern.
            SetDateTimeFormat();
            dateTimePicker.Value = this.dateTime;
            // Shrinks the window to its minimum size, whatever size it had before loading.
            Size = this.MinimumSize;
        }

        /// <summary>
        /// Set date and time format.
        /// </summary>
        private void SetDateTimeFormat()
        {
            try
            {
                // Only the language part of the UI culture is used, so de-AT and de-CH both end up
                // with the de-DE patterns.
                string LanguageCode = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                DateTimeFormatInfo Format = GetDateTimeFormat(LanguageCode);
                // Combines the long date and long time patterns with a space between them, so the
                // picker shows the full date and the seconds.
                this.dateTimePicker.CustomFormat = Format.LongDatePattern + " " + Format.LongTimePattern;
                dateTimePicker.Format = DateTimePickerFormat.Custom;
            }
            catch (Exception e) // If get culture information failed, use invariant culture information.
            {
                Log.ExceptionLog(e);
                // Fixed fallback pattern, used whenever reading the culture or its patterns
                // throws.
                this.dateTimePicker.CustomFormat = "yyyy/MM/dd HH:mm:ss";
                dateTimePicker.Format = DateTimePickerFormat.Custom;
            }
        }

        /// <summary>
        /// Get date and time format.
        /// </summary>
        /// <param name="languageCode">Language code.</param>
        /// <returns>Date and time format.</returns>
        private static DateTimeFormatInfo GetDateTimeFormat(string languageCode)
        {
            string CountryCultureName = GetCountryCultureName(languageCode);

            try
            {
                // An unknown culture name throws here and falls back to the invariant date and
                // time format.
                CultureInfo Culture = CultureInfo.GetCultureInfo(CountryCultureName);
                return Culture.DateTimeFormat;
            }
            catch
            {
                return DateTimeFormatInfo.InvariantInfo;
            }
        }

        /// <summary>
        /// Get Country Culture name.
        /// </summary>
        /// <param name="languageCode">Language code.</param>
        /// <returns>Country Culture name.</returns>
        private static string GetCountryCultureName(string languageCode)
        {
            switch (languageCode)
            {
                // English maps to British conventions, so English UIs get day-before-month long
                // dates.
                case "en": return "en-GB";
                case "fr": return "fr-FR";
                case "de": return "de-DE";
                case "it": return "it-IT";
                case "nl": return "nl-NL";
                case "es": return "es-ES";
                case "ja": return "ja-JP";
                case "zh": return "zh-CN";
            }

            // Any language not listed above gets the invariant culture's name, which resolves to
            // invariant patterns.
            return CultureInfo.InvariantCulture.Name;
        }

        /// <summary>
        /// OK Button processing.
        /// </summary>
        /// <param name="sender">Event issuer.</param>
        /// <param name="e">Event argument.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only OK copies the picker value back; otherwise DateTime keeps the value it had
            // before the dialog was shown.
            DateTime = dateTimePicker.Value;
        }

    }
}
