namespace Torvofen.EtubeCommons
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// A button that writes an operation log line when it is clicked.
    /// </summary>
    public class LogButton : Button
    {
        /// <summary>
        /// Format of the log line; {0} is the button text without mnemonics. Empty writes nothing.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(null)]
        public string OnClickLogTextFormat { get; set; }

        protected override void OnClick(EventArgs e)
        {
            if (!String.IsNullOrEmpty(this.OnClickLogTextFormat))
            {
                Log.OperationLog(this, string.Format(this.OnClickLogTextFormat, EtubeCommon.SanitizeControlText(this.Text)));
            }
            base.OnClick(e);
        }
    }
}
