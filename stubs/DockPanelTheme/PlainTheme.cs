// Stand-in for the DockPanelSuite theme packages (ThemeVS20xx, not served here): DockPanelSuite 3.1.1
// refuses to show anything until DockPanel.Theme is set. This is the smallest working theme: plain
// tabs, captions and auto-hide strips drawn with system colours, plain drag indicators.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// A plain theme: sets every factory of the extender that DockPanelSuite leaves empty.
    /// </summary>
    public class PlainTheme : ThemeBase
    {
        public PlainTheme()
        {
            Skin = new DockPanelSkin();
            ColorPalette = new DockPanelColorPalette(new PlainPaletteFactory());
            PaintingService = new PlainPaintingService();
            ToolStripRenderer = new ToolStripProfessionalRenderer();
            Measures.SplitterSize = 4;
            Measures.AutoHideSplitterSize = 4;
            Extender.DockPaneCaptionFactory = new Factory();
            Extender.DockPaneStripFactory = new Factory();
            Extender.AutoHideStripFactory = new Factory();
            Extender.AutoHideWindowFactory = new Factory();
            Extender.DockWindowFactory = new Factory();
            Extender.DockPaneSplitterControlFactory = new Factory();
            Extender.WindowSplitterControlFactory = new Factory();
            Extender.DockOutlineFactory = new Factory();
            Extender.DockIndicatorFactory = new Factory();
            Extender.PaneIndicatorFactory = new Factory();
            Extender.PanelIndicatorFactory = new Factory();
        }

        private class Factory : DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockPaneStripFactory,
            DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
            DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IDockOutlineFactory,
            DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory
        {
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new PlainDockPaneCaption(pane); }
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new PlainDockPaneStrip(pane); }
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new PlainAutoHideStrip(panel); }
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new DockPanel.AutoHideWindowControl(panel); }
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) { return new PlainDockWindow(dockPanel, dockState); }
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
            public SplitterBase CreateSplitterControl(ISplitterHost host) { return new SplitterBase(); }
            public DockOutlineBase CreateDockOutline() { return new PlainDockOutline(); }
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) { return new DockPanel.DockDragHandler.DockIndicator(dockDragHandler); }
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return new PlainPaneIndicator(); }
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return new PlainPanelIndicator(style); }
        }

        private class PlainDockWindow : DockWindow
        {
            public PlainDockWindow(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        private class PlainPaletteFactory : IPaletteFactory
        {
            public void Initialize(DockPanelColorPalette palette)
            {
                palette.MainWindowActive.Background = SystemColors.Control;
                palette.TabSelectedActive.Background = SystemColors.Window;
                palette.TabSelectedActive.Text = SystemColors.ControlText;
                palette.TabUnselected.Background = SystemColors.Control;
                palette.TabUnselected.Text = SystemColors.ControlText;
                palette.ToolWindowCaptionActive.Background = SystemColors.ActiveCaption;
                palette.ToolWindowCaptionActive.Text = SystemColors.ActiveCaptionText;
                palette.ToolWindowCaptionInactive.Background = SystemColors.InactiveCaption;
                palette.ToolWindowCaptionInactive.Text = SystemColors.InactiveCaptionText;
                palette.AutoHideStripDefault.Background = SystemColors.Control;
                palette.AutoHideStripDefault.Text = SystemColors.ControlText;
                palette.ToolWindowBorder = SystemColors.ControlDark;
            }
        }

        private class PlainPaintingService : IPaintingService
        {
            private readonly Dictionary<string, Pen> _pens = new Dictionary<string, Pen>();
            private readonly Dictionary<Color, SolidBrush> _brushes = new Dictionary<Color, SolidBrush>();

            public Pen GetPen(Color color, int thickness)
            {
                string key = color.ToArgb() + "/" + thickness;
                Pen pen;
                if (!_pens.TryGetValue(key, out pen)) _pens[key] = pen = new Pen(color, thickness);
                return pen;
            }

            public SolidBrush GetBrush(Color color)
            {
                SolidBrush brush;
                if (!_brushes.TryGetValue(color, out brush)) _brushes[color] = brush = new SolidBrush(color);
                return brush;
            }

            public void CleanUp()
            {
                foreach (var p in _pens.Values) p.Dispose();
                foreach (var b in _brushes.Values) b.Dispose();
                _pens.Clear();
                _brushes.Clear();
            }
        }
    }
}
