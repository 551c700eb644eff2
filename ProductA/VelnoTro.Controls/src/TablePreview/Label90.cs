using System.Drawing;
using System.Windows.Forms;

namespace TablePreview
{
    /// <summary>
    /// A label whose text is drawn turned by 90 degrees, read from bottom to top, for the narrow
    /// row-header columns of the table preview.
    /// </summary>
    public class Label90 : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            using (var brush = new SolidBrush(ForeColor))
            {
                e.Graphics.TranslateTransform(0, Height);
                e.Graphics.RotateTransform(-90);
                var format = new StringFormat
                                 {
                                     Alignment = StringAlignment.Center,
                                     LineAlignment = StringAlignment.Center
                                 };
                e.Graphics.DrawString(Text, Font, brush, new RectangleF(0, 0, Height, Width), format);
            }
        }
    }
}
