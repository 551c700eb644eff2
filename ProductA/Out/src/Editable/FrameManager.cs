using System.Drawing;
using System.Drawing.Printing;

namespace Out.Editable
{
    /// <summary>
    /// Places the charts of a graph sheet on one printed page: the page of the formatting options
    /// (size, orientation, margins, all in points) less its margins is the full frame, which is cut
    /// into halves and into a grid of frames.
    /// </summary>
    public class FrameManager
    {
        public IFormatOptions Formatting { get; set; }

        /// <summary>
        /// The printable area of the page.
        /// </summary>
        public Rectangle FullFrame
        {
            get
            {
                int width = Formatting.PageType == PaperKind.A4 ? 595 : 612;
                int height = Formatting.PageType == PaperKind.A4 ? 842 : Formatting.PageType == PaperKind.Legal ? 1008 : 792;
                if (!Formatting.PortraitOrientation)
                {
                    int swap = width;
                    width = height;
                    height = swap;
                }

                return new Rectangle(Formatting.Left, Formatting.Top, width - Formatting.Left - Formatting.Right, height - Formatting.Top - Formatting.Bottom);
            }
        }

        public Rectangle TopFrame
        {
            get { return GraphFrameN(1, 1); }
        }

        public Rectangle BottomFrame
        {
            get { return GraphFrameN(2, 1); }
        }

        // The total is drawn across the top half, urban and rural side by side below it.
        public Rectangle TotalFrame
        {
            get { return TopFrame; }
        }

        public Rectangle UrbanFrame
        {
            get { return GraphFrame21; }
        }

        public Rectangle RuralFrame
        {
            get { return GraphFrame22; }
        }

        public Rectangle GraphFrame11
        {
            get { return GraphFrameN(1, 2); }
        }

        public Rectangle GraphFrame21
        {
            get { return GraphFrameN(3, 2); }
        }

        public Rectangle GraphFrame22
        {
            get { return GraphFrameN(4, 2); }
        }

        /// <summary>
        /// Frame n (from 1, row by row) of a grid with the given number of columns and rows half
        /// the page high; frames past the second row go on below the page.
        /// </summary>
        public Rectangle GraphFrameN(int n, int columns)
        {
            Rectangle full = FullFrame;
            int width = full.Width / columns;
            int height = full.Height / 2;
            int row = (n - 1) / columns;
            int column = (n - 1) % columns;
            return new Rectangle(full.Left + column * width, full.Top + row * height, width, height);
        }
    }
}
