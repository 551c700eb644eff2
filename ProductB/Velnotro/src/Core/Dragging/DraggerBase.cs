using System.Windows;
using System.Windows.Input;
using Zalvedor.Core.Geo;
using Zalvedor.Core.Draw.Platform.Wpf;
using Zalvedor.Core.Draw;
using Zalvedor.Core.Draw.Projection;
using Zalvedor.Core.Geo.GeoPix;

namespace Velnotro.Core.Dragging;

/// <summary>
/// Base for a drag that captures the mouse on the map control, reports the dragged point through
/// AdjustDragPoint, and ends exactly once through CompleteDrag.
/// </summary>
public abstract class DraggerBase
{
    /// <summary>
    /// Projected cursor position when the drag began; SignificantDrag measures against it after
    /// re-transforming, so a pan or zoom since then changes the distance.
    /// </summary>
    private ProjectedPointD _firstPosition;
    private bool _didDragComplete;

    protected PixelPointF Offset { get; set; } = new(0, 0);

    protected DraggerBase(MapControl control)
    {
        Control = control;
        Panner = new(Control, Refresh);
        // Read the cursor at construction, so a dragger should be created while the pointer is
        // still where the drag started.
        var cursorInfo = control.GetCursorInfo(Mouse.GetPosition(control));
        _firstPosition = cursorInfo.ProjectedPoint;
    }
        
    protected bool SignificantDrag()
    {
        var curr = Control.GetCursorInfo(Mouse.GetPosition(Control)).PixelPoint;
        var orig = Transform.Transform(_firstPosition);
        // Squared pixel distance, so 4 means more than 2 pixels of movement; e.g. a 2,1 move gives
        // 5 and counts.
        return curr.SquaredDistanceTo(orig) > 4;
    }
        
    /// <summary>
    /// Call once the subclass is ready; Refresh runs first so the dragged item is placed before any
    /// input arrives.
    /// </summary>
    protected void HookIn()
    {
        Refresh();
        Control.LostMouseCapture += LostMouseCapture;
        Control.PreviewMouseMove += PreviewMouseMove;
        Control.MouseUp += MouseUp;
        Control.MouseDown += MouseDown;
        Control.KeyDown += KeyDown;
        Control.KeyUp += KeyUp;
        Control.MouseWheel += MouseWheel;
        Control.MouseDoubleClick += OnDoubleClick;
        Control.Focus();
        // Capturing last means a capture loss from the hooks above cannot cancel a drag that has
        // not been set up yet.
        Mouse.Capture(Control);
    }
        
    private void UnHook()
    {
        // Undoes everything HookIn did; capture is released last, and since LostMouseCapture is
        // already unhooked that release does not re-enter CompleteDrag.
        Mouse.OverrideCursor = null;
        Panner.Stop();
        Control.LostMouseCapture -= LostMouseCapture;
        Control.PreviewMouseMove -= PreviewMouseMove;
        Control.MouseUp -= MouseUp;
        Control.MouseDown -= MouseDown;
        Control.KeyDown -= KeyDown;
        Control.KeyUp -= KeyUp;
        Control.MouseWheel -= MouseWheel;
        Control.MouseDoubleClick -= OnDoubleClick;
        // This should be called when the dragging is complete.
        // This is probably not intended to be called before
        // dragging is done.
        Mouse.Capture(null);
    }

    protected MapControl Control { get; }
    protected IContext Context => Control.Context;
    protected Projector Projector => Context?.Projector;
    protected PixelTransform Transform => Context?.Transform;
    protected GeoViewInfo ViewInfo => Context?.ViewInfo;
    protected PushPanner Panner { get; }

    /// <summary>
    /// Sent when the drag completes.
    /// </summary>
    /// <param name="commit">True if the drag was intentional (i.e. mouse up without Esc or drag outside window), false if we just drop it.</param>
    protected abstract void OnCompleteDrag(bool commit);
    /// <summary>
    /// Receives the geodetic point where the dragged item should be, already corrected by Offset.
    /// </summary>
    protected abstract void AdjustDragPoint(SPoint cursor);

    private void LostMouseCapture(object sender, MouseEventArgs e)
    {
        // Losing capture, for instance to another window, drops the drag rather than committing
        // it.
        CompleteDrag(commit: false);
    }

    public void CompleteDrag(bool commit)
    {
        // Guards against a second completion, because Escape, mouse up and capture loss can each
        // arrive for the same drag.
        if (_didDragComplete)
            return;
        _didDragComplete = true;
        UnHook();
        OnCompleteDrag(commit);
    }

    protected virtual void MouseWheel(object sender, MouseWheelEventArgs ea)
    {
        var pp = Control.GetCursorInfo(ea).PixelPoint;
        // Stop auto-panning before zooming so a timer tick does not pan with a delta worked out
        // for the old view.
        Panner.Stop();
        Control.PerformScroll(pp._x, pp._y, ea.Delta);
        Refresh();
    }

    protected virtual void MouseDown(object sender, MouseButtonEventArgs e)
    {
        // Swallow presses so the map does not start its own interaction while a drag is in
        // progress.
        e.Handled = true;
    }

    protected virtual void MouseUp(object sender, MouseButtonEventArgs e)
    {
        if (e.ChangedButton == MouseButton.Right && e.RightButton == MouseButtonState.Released)
        {
            // Right mouse up means cancel.
            CompleteDrag(commit: false);
            e.Handled = true;
            return;
        }
        if (e.ChangedButton == MouseButton.Left && Mouse.LeftButton == MouseButtonState.Released)
        {
            // Left mouse up means commit.
            CompleteDrag(commit: true);
            e.Handled = true;
            return;
        }
    }

    protected virtual void KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            CompleteDrag(commit: false);
        }
    }

    protected virtual void KeyUp(object sender, KeyEventArgs e)
    {
    }

    protected virtual void PreviewMouseMove(object sender, MouseEventArgs e)
    {
        // Marked handled so the map's own move handling does not also pan or hover during the
        // drag.
        e.Handled = true;

        var mapControl = sender as MapControl;
        CursorInfo cursorInfo = mapControl.GetCursorInfo(e);
        var corrected = OffsetGeographicPoint(cursorInfo);
        if (corrected != null)
            AdjustDragPoint(corrected.Value);

        Panner.MouseMove(cursorInfo);
    }

    protected SPoint? OffsetGeographicPoint(CursorInfo ce)
    {
        // A cursor with no geodetic point gives no drag position, and the item stays where it was.
        if (ce.GeodeticPoint == null)
            return null;
        // Subtract the fixed screen offset, then go back through pixel and projected space to get
        // a geographic point.
        var pp = ce.PixelPoint - Offset;
        var pj = Transform.Untransform(pp);
        return Projector.Unproject(pj);
    }

    /// <summary>
    /// Sets Offset so the item keeps its screen distance from the cursor; e.g. cursor at 110,60 and
    /// item centre at 100,50 gives an offset of 10,10.
    /// </summary>
    protected void InitialiseOffset(SPoint center_of_dragged_thing)
    {
        var cursorInfo = Control.GetCursorInfo(Mouse.GetPosition(Control));
        var cursorPointOnTheMap = Projector.Project(center_of_dragged_thing);
        var cursorOnScreen = Transform.Transform(cursorPointOnTheMap);
        // The way to think of this is as follows:
        // - We want the thing being dragged always to show up just under the cursor, not on top of the cursor.
        // - We want the thing being dragged to move exactly as much as the cursor does to maintain that.
        // - Therefore, the position of the thing is simply the position of the cursor, plus some fixed offset.
        // - That correction should be calculated at the beginning of drag, and then not changed. And changed whenever
        // - the view pans/zooms.
        Offset = new (Transform.Transform(Projector.Wrap(cursorInfo.ProjectedPoint))._x - cursorOnScreen._x, Transform.Transform(Projector.Wrap(cursorInfo.ProjectedPoint))._y - cursorOnScreen._y);
    }

    /// <summary>
    /// Repositions the item from the current cursor; PushPanner calls this after each pan step so
    /// the item follows the moving view.
    /// </summary>
    protected void Refresh()
    {
        var cursor = Mouse.GetPosition(Control); 
        var cursorInfo = Control.GetCursorInfo(cursor);
        var corrected = OffsetGeographicPoint(cursorInfo);
        if (corrected != null)
            AdjustDragPoint(corrected.Value);
    }

    protected SPoint? CurrentCursorPosition()
    {
        var cursor = Mouse.GetPosition(Control);
        return Control.GetCursorInfo(cursor).GeodeticPoint;
    }

    protected bool CursorOnView()
    {
        var cursor = Mouse.GetPosition(Control);
        var point = Control.GetCursorInfo(cursor).PixelPoint;
        var size = ViewInfo.ViewSize;
        // Edges are inclusive, matching the bounds test in PushPanner.MouseMove.
        return point._x >= 0 && point._x <= size.Width && point._y >= 0 && point._y <= size.Height;
    }

    protected virtual void OnDoubleClick(object sender, MouseButtonEventArgs e)
    {
    }
}
