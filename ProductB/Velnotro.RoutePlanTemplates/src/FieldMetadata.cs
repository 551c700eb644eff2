/*
 * Pairs a field name with a display label and optional header.
 */
using System;

namespace Velnotro.RoutePlanTemplates
{
    [Serializable]
    public record FieldMetadata(string FieldName, string Label, string? FieldHeader = null)
    {
        public static string CustomFieldPrefix = "Custom.";
        /// <summary>
        /// Cuts by prefix length without checking it, e.g. "Custom.Region" gives "Region".
        /// </summary>
        public string FriendlyFieldName => FieldName.Substring(CustomFieldPrefix.Length);
    }
}
