/*
 * Serialises Distance, Speed and SPoint with System.Text.Json in fixed units, so saved files do
 * not depend on how a value was built. Distance is written as a bare number of metres, Speed as a
 * bare number of knots, and SPoint as an object of degrees. AddCoreTypes adds the three private
 * converters to an options' converter list, and the serializer then calls each converter's Read
 * and Write for its type.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Zalvedor.Core.Geo.Json;

public static class CoreTypeConverters
{
    /// <summary>
    /// Adds the converters for the geographic types kept in saved files: positions as
    /// {"Lat": .., "Lon": ..} in degrees, distances in metres and speeds in knots.
    /// </summary>
    public static void AddCoreTypes(this IList<JsonConverter> converters)
    {
        converters.Add(new SPointConverter());
        converters.Add(new DistanceConverter());
        converters.Add(new SpeedConverter());
    }

    private sealed class SPointConverter : JsonConverter<SPoint>
    {
        public override SPoint Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // The serializer hands Read a reader positioned on the value's first token, which must
            // open an object.
            if (reader.TokenType != JsonTokenType.StartObject) throw new JsonException("Expected a position object");
            double? lat = null, lon = null;
            // Each pass starts on a property name, and the inner Read moves to its value; the loop
            // ends at the matching EndObject.
            while (reader.Read() && reader.TokenType != JsonTokenType.EndObject)
            {
                var name = reader.GetString();
                reader.Read();
                // A repeated Lat or Lon keeps the last value read.
                if (name == "Lat") lat = reader.GetDouble();
                else if (name == "Lon") lon = reader.GetDouble();
                else reader.Skip();
            }
            // Both coordinates are required, so a partial object fails instead of defaulting a
            // coordinate to 0.
            if (lat is null || lon is null) throw new JsonException("A position needs Lat and Lon");
            return SPoint.FromDegs(lat.Value, lon.Value);
        }

        public override void Write(Utf8JsonWriter writer, SPoint value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            writer.WriteNumber("Lat", value.GeodeticLatDegs);
            writer.WriteNumber("Lon", value.LonDegs);
            writer.WriteEndObject();
        }
    }

    private sealed class DistanceConverter : JsonConverter<Distance>
    {
        /// <summary>
        /// Expects a bare number token; a string or null token makes GetDouble throw.
        /// </summary>
        public override Distance Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
            Distance.FromMetres(reader.GetDouble());

        public override void Write(Utf8JsonWriter writer, Distance value, JsonSerializerOptions options) =>
            writer.WriteNumberValue(value.ToMetres());
    }

    private sealed class SpeedConverter : JsonConverter<Speed>
    {
        public override Speed Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
            Speed.FromKnots(reader.GetDouble());

        public override void Write(Utf8JsonWriter writer, Speed value, JsonSerializerOptions options) =>
            writer.WriteNumberValue(value.Value());
    }
}
