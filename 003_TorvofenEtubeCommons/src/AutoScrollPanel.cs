using System.Drawing;
using System.Windows.Forms;

namespace Torvofen.EtubeCommons
{
    public class AutoScrollPanel : DoubleBufferedPanel
    {
        // auto scroll when the focus control gets the focus
        // only when true
        bool _autoScrollControlIntoView = false;
        public bool AutoScrollControlIntoView
        {
            get { return _autoScrollControlIntoView; }
            set { _autoScrollControlIntoView = value; }
        }


        protected override System.Drawing.Point ScrollToControl(System.Windows.Forms.Control activeControl)
        {
            // Returning the current location prevents the panel from
            // scrolling to the active control when the panel loses and regains focus
            if (AutoScrollControlIntoView)
            {
                return base.ScrollToControl(activeControl);
            }
            else
            {
                // Returning the negated current scroll offsets keeps the panel where it is, so
                // regaining focus does not jump to the active control.
                return new System.Drawing.Point(-this.HorizontalScroll.Value, -this.VerticalScroll.Value);
            }
        }

        /// <summary>
        /// This hides the base method so that an explicit request still scrolls even while
        /// automatic scrolling is off.
        /// </summary>
        public void ScrollControlIntoView(Control activeControl)
        {
            bool lValue = AutoScrollControlIntoView;
            try
            {
                AutoScrollControlIntoView = true;
                base.ScrollControlIntoView(activeControl);
            }
            finally
            {
                // The previous setting is restored in finally, so an exception while scrolling
                // cannot leave automatic scrolling switched on.
                AutoScrollControlIntoView = lValue;
            }
        }
    }
}
