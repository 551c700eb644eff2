using System;
using System.Collections.Generic;
using System.Linq;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Ucsx.Collections;
using Zalvedor.Nautical.Ucsx.Model;
using Zalvedor.Nautical.FrameworkExt.Extensions;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
	/// <summary>
	/// A segment of a route, described by their beginning and end points.
	/// </summary>
	public class RouteLineWant : Want
	{
		/// <summary>
		/// Starts empty and is grown by union over the route points and every corridor line end, so
		/// Filter's box encloses the whole corridor.
		/// </summary>
		private CylRect _boundingBox = CylRect.Empty;
		internal List<List<Tuple<SPoint, SPoint>>> CorridorLines { get; private set; } = new List<List<Tuple<SPoint, SPoint>>>();

		/// <summary>
		/// Initializes a new instance of the <see cref="Zalvedor.Nautical.Ucsx.Reconciliation.RouteLineWant"/> class.
		/// </summary>
		/// <param name="startWaypointId">Starting waypoint identifier.</param>
		/// <param name="endWaypointId">Ending waypoint identifier.</param>
		/// <param name="start">Lat,long in degrees of the starting waypoint..</param>
		/// <param name="end">Lat,long in degrees of the ending waypoint..</param>
		/// <param name="legType">Leg type.</param>
		/// <param name="corridorWidth">Corridor width.</param>
		public RouteLineWant(object startWaypointId, object endWaypointId, SPoint start, SPoint end, LineKind legType, Distance corridorWidth)
		{
			StartWaypointId = startWaypointId;
			EndWaypointId = endWaypointId;
			StartPosition = start;
			EndPosition = end;
			LegType = legType;

			if (LegType == LineKind.GreatCircle)
			{
				// Example: a 2000 m corridor samples the great circle every 500 m; any corridor
				// under 500 m uses a 125 m step rather than a quarter of its width.
				Distance step = corridorWidth / 4.0; // Density of waypoints flattened from the GC is the corridor / 4
				if (corridorWidth.ToMetres() < 500)  // Clamped to 125m minimum
				{
					step = Distance.FromMetres(125);
				}
				Lines = RhumbLineAlgorithms.FlattenGCtoRhumbLines(start, end, step);
			}
			else // Loxodrome always simple
			{
				Lines = new List<SPoint>(2);
				Lines.Add(start);
				Lines.Add(end);
			}
			// Order matters: the corridor is built from the split points and the bounding box from
			// both, so splitting must come first.
			SplitLinesAtDateLine();
			CorridorOfParallelLines(corridorWidth);
			CalculateBoundingBox();
		}

		/// <summary>
		/// Gets the starting waypoint identifier.
		/// </summary>
		public object StartWaypointId { get; private set; }

		/// <summary>
		/// Gets the ending waypoint identifier.
		/// </summary>
		public object EndWaypointId { get; private set; }

		/// <summary>
		/// Gets the starting lat,long in degrees.
		/// </summary>
		public SPoint StartPosition { get; private set; }

		/// <summary>
		/// Gets the ending lat,long in degrees.
		/// </summary>
		public SPoint EndPosition { get; private set; }

		/// <summary>
		/// Gets the leg type.
		/// </summary>
		public LineKind LegType { get; private set; }

		internal List<SPoint> Lines { get; private set; }

		void SplitLinesAtDateLine()
		{
			// Inserts at most one crossing point and then stops, so a polyline crossing the date
			// line more than once is split only at the first crossing.
			for (int i = 0 ; i < Lines.Count - 1 ; i++)
			{
				SPoint? ip = RhumbLineAlgorithms.DateLineCrossingPoint(Lines[i], Lines[i + 1]);
				if (ip != null)
				{
					Lines.Insert(i+1, ip.Value);
					return;
				}
			}
		}

		void CalculateBoundingBox()
		{
			foreach (var line in Lines)
			{
				_boundingBox = _boundingBox.Union(line);
			}

			foreach (var corridorSet in CorridorLines)
			{
				foreach (var line in corridorSet)
				{
					_boundingBox = _boundingBox.Union(line.Item1);
					_boundingBox = _boundingBox.Union(line.Item2);
				}
			}
		}

		void CorridorOfParallelLines(Distance corridorWidth)
		{
			// A zero width builds no corridor, so matching and sampling use the centre line alone.
			if (corridorWidth.Identical(Distance.Zero))
			{
				return;
			}

			foreach (var line in Lines.LinesFromCollectionOfPoints())
			{
				var corridor = new CorridorOfParallelLines(line.Item1, line.Item2, corridorWidth);
				// Legs whose corridor produced no lines add nothing, so CorridorLines can have
				// fewer entries than there are legs.
				if (corridor.Lines.Any())
				{
					CorridorLines.Add(corridor.Lines);
				}
			}
		}

		/// <inheritdoc/>
		public override bool DoesFiltering => true;

		/// <inheritdoc/>
		public override IEnumerable<ICell> Filter(SpatiallyIndexedCellCollection cells)
		{
			return cells.CellsIntersectingRect(_boundingBox);
		}

		/// <inheritdoc/>
		public override bool SatisfiedBy(ICell c)
		{
			// A cell matches if any centre leg or any corridor line lies in any exterior ring of
			// its coverage; holes are not considered.
			foreach (var coverage in c.Extent.Polygons)
			{
				var coverageExterior = coverage.Exterior;

				for (var i = 0 ; i < (Lines.Count - 1) ; i++)
				{
					var start = Lines[i];
					var end = Lines[i + 1];
					if (RhumbLineAlgorithms.LineInPolygon(ref start, ref end, coverageExterior))
					{
						return true;
					}
				}

				foreach (var line in CorridorLines.SelectMany(l => l))
				{
					var start = line.Item1;
					var end = line.Item2;
					if (RhumbLineAlgorithms.LineInPolygon(ref start, ref end, coverageExterior))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Produces a set of waypoints generated on a line with a given step between them.
		/// </summary>
		/// <returns>The running of points between start and end.</returns>
		/// <param name="step">Distance between the points returned.</param>
		public IEnumerable<SPoint> ToPoints(Distance step)
		{
			// Centre-line points come first, then corridor points; points on shared leg ends may
			// repeat.
			var pointsFromLines = Lines.LinesFromCollectionOfPoints()
									   .SelectMany(line => RhumbLineAlgorithms.RunOfPointsAlongLine(line.Item1, line.Item2,step));
			var pointsFromCorridor = CorridorLines.SelectMany(l => l)
												  .SelectMany(line => RhumbLineAlgorithms.RunOfPointsAlongLine(line.Item1, line.Item2, step));
			return pointsFromLines.Concat(pointsFromCorridor);
		}
	}
}
