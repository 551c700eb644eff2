/*
 * Carries the name of the selected route template, marked with the RouteTemplate setting
 * attribute.
 */
using Velnotro.Settings;


namespace Velnotro.RoutePlanTemplates;

[Setting("RouteTemplate")]
public class RoutePlanTemplateOptions
{
    public string SelectedRouteTemplate { get; set; }
}
