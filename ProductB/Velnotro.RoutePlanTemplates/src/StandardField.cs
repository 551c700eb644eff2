/*
 * Record describing a standard field by numeric ID, display name, field name and area.
 */
namespace Velnotro.RoutePlanTemplates;

public record StandardField(int ID, string FriendlyName, string FieldName, FieldArea Area);
