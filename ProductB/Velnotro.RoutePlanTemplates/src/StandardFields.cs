/*
 * Defines the fixed string keys for the standard fields a route plan template can refer to, and
 * builds one lookup from each key to a StandardField when the type is first used.
 * CreateStandardFields registers each key with a display name and a FieldArea, and numbers the
 * fields from zero in call order. GetAll exposes the registered fields and GetById finds one by
 * its key. A key property that is never passed to CreateField exists as a string, but GetById
 * returns null for it.
 */
using System.Collections.Generic;

namespace Velnotro.RoutePlanTemplates;

public static class StandardFields
{
    /// <summary>
    /// Each key is an area name, a dot, then a field name, and the prefix matches the FieldArea the
    /// key is registered under.
    /// </summary>
    public static string VesselName { get { return "General.VesselName"; } }
    public static string ImoNumber { get { return "General.ImoNumber"; } }
    public static string DistributorLogo { get { return "General.DistributorLogo"; } }

    /// <summary>
    /// The string value, not the property name, is the key; GeneratedDateTime maps to
    /// General.ReportGeneratedDateTime.
    /// </summary>
    public static string GeneratedDateTime { get { return "General.ReportGeneratedDateTime"; } }

    public static string RouteName { get { return "Route.RouteName"; } }
    public static string RouteComment { get { return "Route.RouteComment"; } }
    public static string RouteDepartureDateTime { get { return "Route.DepartureDateTime"; } }
    public static string RouteDepartureDate { get { return "Route.DepartureDate"; } }
    public static string RouteDepartureTime { get { return "Route.DepartureTime"; } }
    public static string RouteETA { get { return "Route.RouteETA"; } }
    public static string RouteETADate { get { return "Route.RouteETADate"; } }
    public static string RouteETATime { get { return "Route.RouteETATime"; } }
    public static string RouteScheduledDuration { get { return "Route.ScheduledDuration"; } }
    public static string RouteLength { get { return "Route.RouteLength"; } }
    public static string DeparturePort { get { return "Route.DeparturePort"; } }
    public static string ArrivalPort { get { return "Route.ArrivalPort"; } }
    public static string AENPOnRoute { get { return "Route.AENPOnRoute"; } }

    public static string WPName { get { return "Waypoint.WaypointName"; } }
    public static string WPComment { get { return "Waypoint.WaypointComment"; } }
    public static string WPLatitude { get { return "Waypoint.Latitude"; } }
    public static string WPLongitude { get { return "Waypoint.Longitude"; } }
    public static string WPLatitudeDeg { get { return "Waypoint.LatitudeDeg"; } }
    public static string WPLongitudeDeg { get { return "Waypoint.LongitudeDeg"; } }
    public static string WPEta { get { return "Waypoint.WaypointETA"; } }
    /// <summary>
    /// Length and distance keys end in NM, matching their display names in nautical miles.
    /// </summary>
    public static string WPLegLength { get { return "Waypoint.NextLegLengthNM"; } }
    public static string WPDistanceToEnd { get { return "Waypoint.DistanceToEndOfRouteNM"; } }
    public static string WPDistanceFromStart { get { return "Waypoint.DistanceFromStartOfRouteNM"; } }
    public static string WPCourseToNext { get { return "Waypoint.CourseToNextWaypoint"; } }
    public static string WPPlannedSpeed { get { return "Waypoint.NextLegPlannedSpeed"; } }
    public static string WPLegIntersections { get { return "Waypoint.NextLegZoneIntersections"; } }



    /// <summary>
    /// Builds the key-to-field map: 30 fields in all, 4 General, 13 Route and 13 Waypoint, with ids
    /// 0 to 29.
    /// </summary>
    private static Dictionary<string, StandardField> CreateStandardFields()
    {
        Dictionary<string, StandardField> fields = new();

        // The local function captures this counter, and the post-increment gives the first field
        // id 0.
        int id = 0;

        void CreateField(string fieldName, string friendlyName, FieldArea area)
        {
            // Dictionary.Add throws on a duplicate key, which would fail the whole type's static
            // initialization.
            fields.Add(fieldName, new StandardField(id++, friendlyName, fieldName, area));
        }

        CreateField(VesselName, "Vessel name", FieldArea.General);
        CreateField(ImoNumber, "IMO number", FieldArea.General);
        // Ids follow call order, not declaration order: GeneratedDateTime gets 2 and
        // DistributorLogo gets 3, so reordering these calls renumbers the fields.
        CreateField(GeneratedDateTime, "Report generated date/time", FieldArea.General);
        CreateField(DistributorLogo, "Distributor Logo", FieldArea.General);

        CreateField(RouteName, "Route name", FieldArea.Route);
        CreateField(RouteComment, "Route comment", FieldArea.Route);
        CreateField(RouteDepartureDateTime, "Departure date/time", FieldArea.Route);
        CreateField(RouteDepartureDate, "Departure date", FieldArea.Route);
        CreateField(RouteDepartureTime, "Departure time", FieldArea.Route);
        CreateField(RouteETA, "Route ETA date/time", FieldArea.Route);
        CreateField(RouteETADate, "Route ETA date", FieldArea.Route);
        CreateField(RouteETATime, "Route ETA time", FieldArea.Route);
        CreateField(RouteScheduledDuration, "Scheduled duration", FieldArea.Route);
        CreateField(RouteLength, "Route length", FieldArea.Route);
        CreateField(DeparturePort, "Departure port", FieldArea.Route);
        CreateField(ArrivalPort, "Arrival port", FieldArea.Route);
        CreateField(AENPOnRoute, "AENP on route", FieldArea.Route);

        CreateField(WPName, "Waypoint name", FieldArea.Waypoint);
        CreateField(WPComment, "Waypoint comment", FieldArea.Waypoint);
        CreateField(WPLatitude, "Latitude (D°M‘S“)", FieldArea.Waypoint);
        CreateField(WPLongitude, "Longitude (D°M‘S“)", FieldArea.Waypoint);
        CreateField(WPLatitudeDeg, "Latitude (D.ddd)", FieldArea.Waypoint);
        CreateField(WPLongitudeDeg, "Longitude (D.ddd)", FieldArea.Waypoint);
        CreateField(WPEta, "Waypoint ETA", FieldArea.Waypoint);
        CreateField(WPLegLength, "Next leg length (nm)", FieldArea.Waypoint);
        CreateField(WPDistanceToEnd, "Distance to end of route (nm)", FieldArea.Waypoint);
        CreateField(WPDistanceFromStart, "Distance from start of route (nm)", FieldArea.Waypoint);
        CreateField(WPCourseToNext, "Course to next waypoint", FieldArea.Waypoint);
        CreateField(WPPlannedSpeed, "Next leg planned speed", FieldArea.Waypoint);
        CreateField(WPLegIntersections, "Next leg zone intersections", FieldArea.Waypoint);

        return fields;
    }
    /// <summary>
    /// Filled once by the static initializer and never modified afterwards.
    /// </summary>
    private static Dictionary<string, StandardField> _fields = CreateStandardFields();

    /// <summary>
    /// Returns the dictionary's value collection itself rather than a copy.
    /// </summary>
    public static IEnumerable<StandardField> GetAll()
    {
        return _fields.Values;
    }

    /// <summary>
    /// Takes the string key, such as "Route.RouteName", not the numeric id. Returns null for an
    /// unknown key, and TryGetValue throws on a null key.
    /// </summary>
    public static StandardField GetById(string id)
    {
        return _fields.TryGetValue(id, out StandardField ret) ? ret : null;
    }
}
