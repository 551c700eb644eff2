/*
 * Names the three areas that standard template fields belong to.
 */
namespace Velnotro.RoutePlanTemplates
{
    public enum FieldArea
    {
        General,
        Waypoint,
        Route,
    }
}
