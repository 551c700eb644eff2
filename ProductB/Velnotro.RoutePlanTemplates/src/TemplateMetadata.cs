/*
 * Per-field metadata for the front, waypoint and back sub-templates, stored as JSON in a template
 * package.
 */
using System.Collections.Generic;

namespace Velnotro.RoutePlanTemplates;

public class TemplateMetadata
{
    public IEnumerable<FieldMetadata> FrontMetadata { get; set; }
    public IEnumerable<FieldMetadata> WaypointMetadata { get; set; }
    public IEnumerable<FieldMetadata> BackMetadata { get; set; }
}
