/*
 * Draws a check box glyph on top of a normal column header. The glyph is centred vertically and
 * shifted off the horizontal centre by half the width of the header text: to the left normally,
 * and to the right when the right-to-left flag is set. Both the flag and the glyph state are plain
 * settable properties, and each repaint draws whatever state was assigned last.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace DSContainer.Browser
{
    class DataGridViewCheckBoxColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        private bool _rightToLeftLayout;
        public bool rightToLeftLayout
        {
            get { return _rightToLeftLayout; }
            set { _rightToLeftLayout = value; }
        }

        private CheckBoxState _chBoxState;

        public CheckBoxState checkBoxState
        {
            get { return _chBoxState; }
            set { _chBoxState = value; }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            // The glyph is always measured in its unchecked state, and that size positions the box
            // whatever its current state.
            Size s = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            int textWidth = TextRenderer.MeasureText((string)Value, cellStyle.Font).Width;

            Point point = new Point();
            
            // Example: a cell at X=0 with width 100, a 13-pixel glyph and 40-pixel text gives
            // 0+50-6+20=64 here, or 0+50-6-20=24 left-to-right, using integer halves.
            if (_rightToLeftLayout)
                point.X = cellBounds.Location.X + cellBounds.Width / 2 - s.Width / 2 + textWidth/2;
            else
                point.X = cellBounds.Location.X + cellBounds.Width / 2 - s.Width / 2 - textWidth/2;

            point.Y = cellBounds.Location.Y + cellBounds.Height / 2 - s.Height / 2;

            CheckBoxRenderer.DrawCheckBox(graphics, point, _chBoxState);
        }
    }
}
