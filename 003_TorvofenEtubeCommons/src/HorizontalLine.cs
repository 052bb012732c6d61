/*
 * A Label repurposed as a horizontal rule. Its colour comes from BackColor and its thickness from
 * Height, defaulting to black and 1 pixel. The Text setter discards every value and is hidden from
 * editor completion, so the control never shows text.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Torvofen.EtubeCommons
{
    public class HorizontalLine : Label
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            set { }
        }

        public HorizontalLine()
        {
            this.BackColor = Color.Black;
            this.Height = 1;
        }

        public HorizontalLine(Color color, int lineWidth)
        {
            this.BackColor = color;
            this.Height = lineWidth;
        }

        protected override void OnPaint(PaintEventArgs pea)
        {
            base.OnPaint(pea);
            // Only the top border is drawn, solid, in BackColor and as thick as Height; the left,
            // right and bottom widths are zero.
            ControlPaint.DrawBorder(pea.Graphics, this.ClientRectangle, Color.Transparent, 0, //left            
             ButtonBorderStyle.None, //left            
             this.BackColor, this.Height, //top            
             ButtonBorderStyle.Solid, //top            
             Color.Transparent, 0, //right            
             ButtonBorderStyle.None, //right            
             Color.Transparent, 0, //bottom            
             ButtonBorderStyle.None); //bottom
        }
    }

}
