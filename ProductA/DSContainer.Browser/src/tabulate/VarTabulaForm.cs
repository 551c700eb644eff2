/*
 * Modal dialog whose whole client area is a frequency grid. Both Show overloads set a localized
 * title from the first table's variable name, load the tables into the grid and open the form
 * modally. The overload with a size limit first sizes the form to the grid plus the window frame,
 * each dimension clamped to that limit.
 */
using System.Windows.Forms;
using VelnoTro.Local;
using Browser.Properties;

namespace tabulate
{
    public class VarTabulaForm : Form
    {
        readonly VariableFrequencyGrid _freqGrid;

        public VarTabulaForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            MinimumSize = new System.Drawing.Size(400, 300);
            Size = new System.Drawing.Size(640, 480);

            _freqGrid = new VariableFrequencyGrid {                
                RightToLeft = RightToLeft.Inherit,
                Parent = this,
                Dock = DockStyle.Fill,

                Name = "freqGrid",
                TabIndex = 5,
            };
            Icon = Resources.chart_bar;
        }

        /// <summary>
        /// This only delegates to the base property; sealing it keeps the assignment in the
        /// constructor from reaching any further override.
        /// </summary>
        public sealed override System.Drawing.Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        private void Setup(FreqTable[] t)
        {
            string winTitleFormat = TEXT.GetInterface("TABU_FORM", "WinTitle");
            // Only the first table names the window, so the array needs at least one element or
            // indexing throws.
            Text = string.Format(winTitleFormat, t[0].VariableName);
            _freqGrid.DisplayFrequenciesTable(t);
        }

        public void Show(FreqTable[] t)
        {
            Setup(t);
            ShowDialog();
        }

        public void Show(FreqTable[] t, System.Drawing.Size maxSize)
        {
            Setup(t);

            // Height is the grid's own height plus the caption and top and bottom 3D borders, so
            // the grid fits without scrolling when the limit allows.
            int height = _freqGrid.GridHeight + SystemInformation.CaptionHeight + 2 * SystemInformation.Border3DSize.Height;
            Height = height <= maxSize.Height ? height : maxSize.Height;

            const int PADDING = 2 * 50;
            const int WIDTH_CHART = 200;

            // Example: two tables give 200*2+300+100 = 800 pixels, before clamping to
            // maxSize.Width.
            int width = WIDTH_CHART * t.Length + 300 + PADDING;

            Width = width <= maxSize.Width ? width : maxSize.Width;

            ShowDialog();    
        }

    }
}
