/*
 * Pans the map automatically while the cursor stays within 100 pixels of a view edge. MouseMove
 * decides whether a 100 ms timer runs and works out the step to use. Each tick pans by that step
 * and then calls the supplied readjust callback.
 */
using System;
using System.Windows.Threading;
using Zalvedor.Core.Draw.Platform.Wpf;
using Zalvedor.Core.Draw;
using Zalvedor.Core.Geo.GeoPix;

namespace Velnotro.Core.Dragging
{
	public class PushPanner
	{
		private Action _adjust;
		private MapControl _control;
		private DispatcherTimer _timer;
		private PixelSizeF _delta;
		/// <summary>
		/// Width in pixels of the edge band that triggers panning.
		/// </summary>
		private const int thresh = 100;
		/// <summary>
		/// Halves the distance into the band to get the pan step for each tick.
		/// </summary>
		private const float ChilloutFactor = 0.5f;

		public PushPanner(MapControl control, Action readjust)
		{
			_control = control;
			_delta = new(0,0);
			_adjust = readjust;
			_timer = new DispatcherTimer
			{
				IsEnabled = false, 
				Interval = TimeSpan.FromMilliseconds(100),
			};
			_timer.Tick += Scroll;
		}

		private void Scroll(object sender, EventArgs e)
		{
			// The step stays fixed between ticks until the next mouse move recalculates it.
			_control.PanBy(_delta._width, _delta._height);
			_adjust.Invoke();
		}

		internal void MouseMove(CursorInfo ce)
		{
			var pp = ce.PixelPoint;
			var viewSize = _control.ViewInfo.ViewSize;
			// Leaving the view stops panning, as does moving back out of the edge band.
			if (pp._x < 0 || pp._x > viewSize.Width || pp._y < 0 || pp._y > viewSize.Height)
			{
				_timer.Stop();
				return;
			}
			if (NearEdge(pp))
			{
				_delta = CalcDelta(pp);
				_timer.Start();
			}
			else
			{
				_timer.Stop();
			}
		}

		public void Stop()
		{
			_timer.Stop();
		}

		private bool NearEdge(PixelPointF pp)
		{
			if (pp._y < thresh) return true;
			if (pp._x < thresh) return true;
			var viewSize = _control.ViewInfo.ViewSize;
			var x_edge = viewSize.Width - thresh;
			if (pp._x > x_edge) return true;

			var y_edge = viewSize.Height - thresh;
			if (pp._y > y_edge) return true;
			return false;
		}

		/// <summary>
		/// The step grows the deeper the cursor is in the band; x_1 and x_2 test the vertical
		/// coordinate and set y. In an 800×600 view at (30, 300), x = -(100 - 30) = -70, halved to
		/// -35, and y = 0. In a corner both parts are set.
		/// </summary>
		private PixelSizeF CalcDelta(PixelPointF pp)
		{
			var viewSize = _control.ViewInfo.ViewSize;
			var y_edge = viewSize.Height - thresh;
			var x_edge = viewSize.Width - thresh;
			
			var x_1 = pp._y < thresh;
			var x_2 = pp._y > y_edge;
			var y_1 = pp._x < thresh;
			var y_2 = pp._x > x_edge;

			float y = 0;
			if (x_1) y = -(float)(thresh - pp._y);
			if (x_2) y = (float)(pp._y - y_edge);

			float x = 0;
			if (y_1) x = -(float)(thresh - pp._x);
			if (y_2) x = (float)(pp._x - x_edge);

			return new (x * ChilloutFactor, y * ChilloutFactor);
		}
	}
}
