/*
 * A LogButton that turns off the standard focus cues and instead draws a dark gray outline at
 * FocusRectangle, but only while the button has focus. The rectangle starts empty, so nothing is
 * drawn for focus until it is set.
 */
namespace Torvofen.EtubeCommons
{
    using System.Drawing;
    using System.Windows.Forms;

    public class FocusDrawImageButton : LogButton
    {
        private Rectangle focusRectangle = Rectangle.Empty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("フォーカスを描画する範囲を取得または設定します。")]
        [System.ComponentModel.DefaultValue("0, 0, 0, 0")]
        public Rectangle FocusRectangle
        {
            get
            {
                return this.focusRectangle;
            }

            set
            {
                this.focusRectangle = value;
            }
        }

        /// <summary>
        /// Returning false stops the base button from drawing its own dotted focus marker.
        /// </summary>
        protected override bool ShowFocusCues
        {
            get { return false; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The outline is drawn after the base paint, so it sits on top of the button image.
            base.OnPaint(e);

            if (this.Focused && !this.focusRectangle.IsEmpty)
            {
                using (Pen fp = new Pen(Brushes.DarkGray)) {
                    e.Graphics.DrawRectangle(fp, this.focusRectangle);
                }
            }
        }
    }
}
