// Stand-in for the DockPanelSuite theme packages (ThemeVS20xx, not served here): the drag-and-drop
// helpers of PlainTheme, drawn as plain boxes.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// The cross shown over a pane while dragging: five boxes for left, top, right, bottom and fill.
    /// </summary>
    internal class PlainPaneIndicator : PictureBox, DockPanel.IPaneIndicator
    {
        private const int Cell = 24;
        private DockStyle _status = DockStyle.None;

        public PlainPaneIndicator()
        {
            Size = new Size(3 * Cell, 3 * Cell);
            Region = new Region(DisplayingGraphicsPath);
        }

        private static Rectangle CellOf(DockStyle style)
        {
            switch (style)
            {
                case DockStyle.Left: return new Rectangle(0, Cell, Cell, Cell);
                case DockStyle.Top: return new Rectangle(Cell, 0, Cell, Cell);
                case DockStyle.Right: return new Rectangle(2 * Cell, Cell, Cell, Cell);
                case DockStyle.Bottom: return new Rectangle(Cell, 2 * Cell, Cell, Cell);
                default: return new Rectangle(Cell, Cell, Cell, Cell);
            }
        }

        private static readonly DockStyle[] Styles = { DockStyle.Left, DockStyle.Top, DockStyle.Right, DockStyle.Bottom, DockStyle.Fill };

        public GraphicsPath DisplayingGraphicsPath
        {
            get
            {
                var path = new GraphicsPath();
                foreach (DockStyle s in Styles) path.AddRectangle(CellOf(s));
                return path;
            }
        }

        public DockStyle HitTest(Point pt)
        {
            if (!Visible) return DockStyle.None;
            Point p = PointToClient(pt);
            foreach (DockStyle s in Styles)
                if (CellOf(s).Contains(p)) return s;
            return DockStyle.None;
        }

        public DockStyle Status
        {
            get { return _status; }
            set { _status = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (DockStyle s in Styles)
            {
                Rectangle r = CellOf(s);
                e.Graphics.FillRectangle(s == _status ? SystemBrushes.Highlight : SystemBrushes.Control, r);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }
    }

    /// <summary>
    /// A box at one edge of the panel while dragging: docks the content to that edge.
    /// </summary>
    internal class PlainPanelIndicator : PictureBox, DockPanel.IPanelIndicator
    {
        private readonly DockStyle _style;
        private DockStyle _status = DockStyle.None;

        public PlainPanelIndicator(DockStyle style)
        {
            _style = style;
            Size = new Size(24, 24);
        }

        public DockStyle HitTest(Point pt)
        {
            return Visible && ClientRectangle.Contains(PointToClient(pt)) ? _style : DockStyle.None;
        }

        public DockStyle Status
        {
            get { return _status; }
            set { _status = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(_status == _style ? SystemBrushes.Highlight : SystemBrushes.Control, ClientRectangle);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }
    }

    /// <summary>
    /// Shows no outline while dragging; the content docks where it is dropped.
    /// </summary>
    internal class PlainDockOutline : DockOutlineBase
    {
        protected override void OnShow() { }

        protected override void OnClose() { }
    }
}
