/*
 * Builds the serializer settings. Output is indented, get-only properties such as Type are
 * skipped, and enums are written as names like "Warning" rather than numbers.
 */
using Zalvedor.Core.Geo.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Velnotro.OverlayModel.Serialization
{
	public static class JsonOptions
	{
		public static JsonSerializerOptions SerializerOptions()
		{
			var options = new JsonSerializerOptions();
			options.WriteIndented = true;
			options.IgnoreReadOnlyProperties = true;
			options.Converters.AddCoreTypes();
			options.Converters.Add(new JsonStringEnumConverter());
			return options;
		}
	}
}
