/*
 * A DataGridView checkbox cell that can be shown read-only: while Enabled is false it paints its
 * own background, border and greyed checkbox, and drops mouse and keyboard input instead of
 * passing it to the base cell. While Enabled is true, every paint and input call goes straight to
 * DataGridViewCheckBoxCell. The flag is per cell and starts true. Setting it does not repaint the
 * cell by itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Torvofen.EtubeCommons.Gui
{
    public class DataGridViewDisabledStateRendererCheckBoxCell : DataGridViewCheckBoxCell
    {
        /// <summary>
        /// Backing field for Enabled, set to true by the constructor.
        /// </summary>
        private Boolean _enabled;

        public DataGridViewDisabledStateRendererCheckBoxCell()
        {
            this.Enabled = true;
        }

        #region Properties

        public Boolean Enabled
        {
            get { return this._enabled;  }
            set { this._enabled = value; }
        }

        #endregion

        /// <summary>
        /// When disabled, this replaces the whole base paint, so paintParts is ignored and
        /// background, border and glyph are always drawn.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, Object value, Object formattedValue, String errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            if (this.Enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue,
                    errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            else
            {
               using (SolidBrush backgroundBrush = new SolidBrush(cellStyle.BackColor))
                {
                    // Selected disabled cells are filled with the selection color, so row
                    // highlighting stays visible.
                    if ((elementState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                    {
                        graphics.FillRectangle(new SolidBrush(cellStyle.SelectionBackColor), cellBounds);
                    }
                    else
                    {
                        graphics.FillRectangle(backgroundBrush, cellBounds);
                    }
                }

                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

                // An empty content area leaves only the background and border drawn, with no
                // checkbox.
                Rectangle contentBounds = GetContentBounds(graphics, cellStyle, rowIndex);
                if (contentBounds == Rectangle.Empty)
                {
                    return;
                }

                // The glyph is placed inside the cell minus its border widths, so borders do not
                // shift the centering.
                Rectangle checkBoxArea = cellBounds;
                Rectangle checkBoxBorders = BorderWidths(advancedBorderStyle);
                checkBoxArea.X += checkBoxBorders.X;
                checkBoxArea.Y += checkBoxBorders.Y;
                checkBoxArea.Height -= checkBoxBorders.Height;
                checkBoxArea.Width -= checkBoxBorders.Width;

                // Centers the glyph by offsetting 7 pixels from the middle, e.g. an area at (0,0)
                // of 100x20 gives the point (43,3).
                Point p = new Point(checkBoxArea.X + (checkBoxArea.Width / 2) - 7,
                    checkBoxArea.Y + (checkBoxArea.Height / 2) - 7);

                // Reads the cell's Value property, not the value parameter; null or any
                // non-Boolean value draws the unchecked glyph.
                if (Value is Boolean && (Boolean)Value == true)
                {
                    CheckBoxRenderer.DrawCheckBox(graphics, p, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled);
                }
                else
                {
                    CheckBoxRenderer.DrawCheckBox(graphics, p, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
                }

                return;
            }
        }

        #region Overrides

        /// <summary>
        /// This and the handlers below forward to the base only while enabled, so a disabled cell
        /// cannot be toggled by click, double click or key.
        /// </summary>
        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
            if (this.Enabled)
            {
                base.OnContentClick(e);
            }

            return;
        }

        protected override void OnContentDoubleClick(DataGridViewCellEventArgs e)
        {
            if (this.Enabled)
            {
                base.OnContentDoubleClick(e);
            }

            return;
        }

        protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
        {
            if (this.Enabled)
            {
                base.OnKeyDown(e, rowIndex);
            }

            return;
        }

        protected override void OnKeyUp(KeyEventArgs e, int rowIndex)
        {
            if (this.Enabled)
            {
                base.OnKeyUp(e, rowIndex);
            }

            return;
        }

        /// <summary>
        /// Leaving a disabled cell skips the base handler, so none of the base leave handling runs
        /// for it.
        /// </summary>
        protected override void OnLeave(int rowIndex, bool throughMouseClick)
        {
            if (this.Enabled)
            {
                base.OnLeave(rowIndex, throughMouseClick);
            }

            return;
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (this.Enabled)
            {
                base.OnMouseDown(e);
            }

            return;
        }

        /// <summary>
        /// Mouse leave and move are dropped while disabled, so the base cell does not update its
        /// hover state.
        /// </summary>
        protected override void OnMouseLeave(int rowIndex)
        {
            if (this.Enabled)
            {
                base.OnMouseLeave(rowIndex);
            }

            return;
        }

        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            if (this.Enabled)
            {
                base.OnMouseMove(e);
            }

            return;
        }

        /// <summary>
        /// Dropping mouse up as well as mouse down keeps a disabled cell from finishing a press
        /// that the base cell never saw start.
        /// </summary>
        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            if (this.Enabled)
            {
                base.OnMouseUp(e);
            }

            return;
        }


        #endregion
    }


}
