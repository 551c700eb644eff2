using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zalvedor.Core.Draw.Projection;
using Zalvedor.Core.Geo.GeoPix;

namespace Zalvedor.Core.Draw.Platform.Wpf;

/// <summary>
/// A chart view: a Mercator view of the world centred on a projected point at a scale in pixels
/// per projected metre, which pans and zooms and tells where the cursor is. The chart renderer
/// that draws into it is not in the repo; this control draws nothing itself.
/// </summary>
public class MapControl : Control, IContext
{
    /// <summary>
    /// Metres on the screen per pixel (96 pixels to the inch).
    /// </summary>
    private const double ScreenMetresPerPixel = 0.0254 / 96;

    private ProjectedPointD _centre;
    private double _pixelsPerProjectedUnit = 1.0 / 1000;

    public MapControl()
    {
        Focusable = true;
    }

    public IContext Context => this;

    public Projector Projector { get; } = new Projector();

    public PixelTransform Transform =>
        new PixelTransform(new ProjectedPointD(_centre.X - ActualWidth / 2 / _pixelsPerProjectedUnit,
                                               _centre.Y + ActualHeight / 2 / _pixelsPerProjectedUnit),
                           _pixelsPerProjectedUnit);

    /// <summary>
    /// The nominal scale is that at the centre's latitude, where a projected metre is cos(lat)
    /// metres on the ground.
    /// </summary>
    public GeoViewInfo ViewInfo
    {
        get
        {
            var lat = Projector.Unproject(_centre).GeodeticLatDegs * Math.PI / 180;
            var groundMetresPerPixel = Math.Cos(lat) / _pixelsPerProjectedUnit;
            return new GeoViewInfo(new PixelSizeF((float)ActualWidth, (float)ActualHeight),
                                   (long)Math.Round(groundMetresPerPixel / ScreenMetresPerPixel));
        }
    }

    public CursorInfo GetCursorInfo(MouseEventArgs e) => GetCursorInfo(e.GetPosition(this));

    /// <summary>
    /// Outside the Mercator band of ±85° latitude the cursor has no geodetic point.
    /// </summary>
    public CursorInfo GetCursorInfo(Point position)
    {
        var pixel = new PixelPointF((float)position.X, (float)position.Y);
        var projected = Transform.Untransform(pixel);
        var geodetic = Projector.Unproject(projected);
        return new CursorInfo(pixel, projected, Math.Abs(geodetic.GeodeticLatDegs) <= 85 ? geodetic : null);
    }

    /// <summary>
    /// Moves the view by a number of pixels: positive x shows more to the east, positive y more
    /// to the south.
    /// </summary>
    public void PanBy(float dx, float dy)
    {
        _centre = Projector.Wrap(new ProjectedPointD(_centre.X + dx / _pixelsPerProjectedUnit,
                                                     _centre.Y - dy / _pixelsPerProjectedUnit));
    }

    /// <summary>
    /// Zooms about the pixel (x, y), which keeps its place on the chart: a wheel notch (120) up
    /// zooms in by a quarter.
    /// </summary>
    public void PerformScroll(float x, float y, int delta)
    {
        var before = Transform.Untransform(new PixelPointF(x, y));
        _pixelsPerProjectedUnit *= Math.Pow(1.25, delta / 120.0);
        var after = Transform.Untransform(new PixelPointF(x, y));
        _centre = Projector.Wrap(new ProjectedPointD(_centre.X + before.X - after.X, _centre.Y + before.Y - after.Y));
    }
}
