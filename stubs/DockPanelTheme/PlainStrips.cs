// Stand-in for the DockPanelSuite theme packages (ThemeVS20xx, not served here): plain tab strip,
// pane caption and auto-hide strip for PlainTheme.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Tabs in one row, as wide as their text; a tool window pane with one content shows no strip.
    /// </summary>
    internal class PlainDockPaneStrip : DockPaneStripBase
    {
        private const int Pad = 6;

        public PlainDockPaneStrip(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        protected override int MeasureHeight()
        {
            if (Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1) return 0;
            return Font.Height + Pad;
        }

        /// <summary>
        /// Does nothing, so tabs that run past the strip's width are never scrolled into view; the
        /// DockPanelSuite themes scroll the document tab row to show the active tab.
        /// </summary>
        protected override void EnsureTabVisible(IDockContent content) { }

        protected override int HitTest(Point point)
        {
            for (int i = 0; i < Tabs.Count; i++)
                if (GetTabBounds(Tabs[i]).Contains(point)) return i;
            return -1;
        }

        public override GraphicsPath GetOutline(int index)
        {
            var path = new GraphicsPath();
            Rectangle r = DockPane.RectangleToClient(RectangleToScreen(GetTabBounds(Tabs[index])));
            path.AddRectangle(r);
            return path;
        }

        /// <summary>
        /// Widths come from the text alone and are never shrunk to fit the strip, unlike the
        /// DockPanelSuite themes, which shrink tool window tabs.
        /// </summary>
        protected override Rectangle GetTabBounds(Tab tab)
        {
            int x = 0;
            using (Graphics g = CreateGraphics())
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    int w = (int) g.MeasureString(Tabs[i].Content.DockHandler.TabText ?? "", Font).Width + 2 * Pad;
                    if (Tabs[i] == tab) return new Rectangle(x, 0, w, Height);
                    x += w;
                }
            }
            return Rectangle.Empty;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Control);
            for (int i = 0; i < Tabs.Count; i++)
            {
                Rectangle r = GetTabBounds(Tabs[i]);
                bool active = Tabs[i].Content == DockPane.ActiveContent;
                e.Graphics.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.Control, r);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                TextRenderer.DrawText(e.Graphics, Tabs[i].Content.DockHandler.TabText, Font, r, SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }
    }

    /// <summary>
    /// The caption of a tool window pane: its title on the caption colour, no buttons.
    /// </summary>
    internal class PlainDockPaneCaption : DockPaneCaptionBase
    {
        public PlainDockPaneCaption(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        protected override int MeasureHeight()
        {
            return Font.Height + 6;
        }

        /// <summary>
        /// No close, auto-hide or options buttons are drawn, unlike the DockPanelSuite theme
        /// captions, so a pane cannot be closed or pinned from its caption here.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            bool active = DockPane.IsActivated;
            e.Graphics.Clear(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
            TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, ClientRectangle,
                active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }
    }

    /// <summary>
    /// The strips of auto-hidden windows along the panel's edges: one plain tab per content,
    /// written across the strip (top and bottom) or along it (left and right).
    /// </summary>
    internal class PlainAutoHideStrip : AutoHideStripBase
    {
        private const int Pad = 6;
        private static readonly DockState[] States =
            { DockState.DockTopAutoHide, DockState.DockBottomAutoHide, DockState.DockLeftAutoHide, DockState.DockRightAutoHide };

        public PlainAutoHideStrip(DockPanel panel) : base(panel)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        protected override int MeasureHeight()
        {
            return Font.Height + Pad;
        }

        /// <summary>
        /// The strip control spans the whole panel and relies on its window region to show only
        /// the edge bands; Mono's X11 windows ignore that region, so it stays behind the dock
        /// windows, which leave the bands free.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (Parent != null && Parent.Controls.GetChildIndex(this) != Parent.Controls.Count - 1) SendToBack();
        }

        protected override IDockContent HitTest(Point point)
        {
            foreach (DockState state in States)
                foreach (Pane pane in GetPanes(state))
                    for (int i = 0; i < pane.AutoHideTabs.Count; i++)
                        if (GetTabBounds(pane.AutoHideTabs[i]).Contains(point)) return pane.AutoHideTabs[i].Content;
            return null;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            foreach (DockState state in States)
            {
                Rectangle strip = GetTabStripRectangle(state);
                bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
                int pos = vertical ? strip.Top : strip.Left;
                foreach (Pane pane in GetPanes(state))
                    for (int i = 0; i < pane.AutoHideTabs.Count; i++)
                    {
                        Tab t = pane.AutoHideTabs[i];
                        int len = TextRenderer.MeasureText(t.Content.DockHandler.TabText ?? "", Font).Width + 2 * Pad;
                        if (t == tab)
                            return vertical ? new Rectangle(strip.Left, pos, strip.Width, len) : new Rectangle(pos, strip.Top, len, strip.Height);
                        pos += len;
                    }
            }
            return Rectangle.Empty;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Control);
            foreach (DockState state in States)
                foreach (Pane pane in GetPanes(state))
                    for (int i = 0; i < pane.AutoHideTabs.Count; i++)
                    {
                        Tab t = pane.AutoHideTabs[i];
                        Rectangle r = GetTabBounds(t);
                        e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                        string text = t.Content.DockHandler.TabText;
                        if (r.Height > r.Width)
                        {
                            // Written downwards along the strip.
                            e.Graphics.TranslateTransform(r.Right - 2, r.Y + Pad);
                            e.Graphics.RotateTransform(90);
                            e.Graphics.DrawString(text, Font, SystemBrushes.ControlText, 0, 0);
                            e.Graphics.ResetTransform();
                        }
                        else
                            TextRenderer.DrawText(e.Graphics, text, Font, r, SystemColors.ControlText,
                                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }
    }
}
