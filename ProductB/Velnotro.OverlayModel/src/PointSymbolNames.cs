/*
 * Names of the symbols a chart point can be drawn with, each paired through a Description
 * attribute with a readable label.
 */
using System.ComponentModel;

namespace Velnotro.OverlayModel
{
    public enum PointSymbolNames
    {
        /// <summary>
        /// Labels differ from member names, so show them by reading the attribute, not ToString.
        /// </summary>
        [Description("Pin")]
        PointPin,

        [Description("Anchoring")]
        PointMooring,

        [Description("No anchoring")]
        PointNoMooring,

        [Description("Fish")]
        PointFish,

        [Description("Warning")]
        PointWarning,

        [Description("DR position")]
        PointDR,

        [Description("Estimated position")]
        PointEP,

        [Description("Fix")]
        PointFix,

        [Description("Waypoint")]
        PointWayPoint,

        [Description("Wind turbine")]
        PointWindTurbine,

        [Description("Dot")]
        Dot
    }
}
