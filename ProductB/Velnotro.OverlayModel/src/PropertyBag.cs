/*
 * A string-to-string map of named properties. Its typed readers return fixed defaults for missing
 * or empty values, while text that is present but won't convert still throws. A bag can be filled
 * from an XML element's attributes or from a dictionary, and PropertyBagConverter stores it in
 * JSON as a flat object of string members.
 */
using Zalvedor.Core.Geo;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Xml.Linq;

namespace Velnotro.OverlayModel
{
	[JsonConverter(typeof(PropertyBagConverter))]
	public class PropertyBag
	{
		Dictionary<string, string> Bag = new Dictionary<string, string>();

		public PropertyBag()
		{
            
		}

		/// <summary>
		/// A null element leaves the bag empty; otherwise each attribute's XName text becomes a
		/// key.
		/// </summary>
		public PropertyBag(XElement propsElem)
		{
            if (propsElem != null)
            {
	            Bag = propsElem.Attributes().ToDictionary(att => att.Name.ToString(), att => att.Value);
            }
		}

		/// <summary>
		/// Keeps the given dictionary itself, so later changes to that dictionary show up in the
		/// bag.
		/// </summary>
		public PropertyBag(Dictionary<string, string> bag)
		{
			Bag = bag;
		}

		public bool HasProperty(string propertyName)
		{
			return Bag.ContainsKey(propertyName);
		}

		public string Value(string propertyName)
		{
			Bag.TryGetValue(propertyName, out var val);
			return val;
		}

		/// <summary>
		/// Missing or empty gives false. Otherwise Convert.ToBoolean accepts "True" or "false" in
		/// any letter case and throws FormatException for text such as "yes".
		/// </summary>
		public bool ValueAsBool(string propertyName)
		{
            if (!Bag.TryGetValue(propertyName, out var val))
		    {
			    return false;
		    }

		    if (string.IsNullOrEmpty(val))
				return false;

		    return Convert.ToBoolean(val);
		}

		/// <summary>
		/// Missing or empty gives NaN. Parsing uses the invariant culture, so "2.5" reads as 2.5
		/// whatever the machine's locale.
		/// </summary>
		public double ValueAsDouble(string propertyName)
		{
            if (!Bag.TryGetValue(propertyName, out var val))
		    {
			    return double.NaN;
		    }

		    if (string.IsNullOrEmpty(val))
				return double.NaN;

		    return Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Missing or empty gives int.MaxValue; "12" gives 12, and non-numeric text throws
		/// FormatException.
		/// </summary>
		public int ValueAsInt(string propertyName)
		{
            if (!Bag.TryGetValue(propertyName, out var val))
		    {
			    return int.MaxValue;
		    }

		    if (string.IsNullOrEmpty(val))
				return int.MaxValue;

		    return Convert.ToInt32(val, System.Globalization.CultureInfo.InvariantCulture);
		}

        public void Remove(string propertyname)
        {
            Bag.Remove(propertyname);
        }

		/// <summary>
		/// A missing or empty property passes NaN metres on to Distance.FromMetres.
		/// </summary>
		public Distance ValueAsDistance(string propertyName)
		{
			return Distance.FromMetres(ValueAsDouble(propertyName));
		}

		public void SetValue(string propertyName, string value)
		{
            Bag[propertyName] = value;
		}

        /// <summary>
        /// Copies each entry into a new dictionary, so adding or removing keys on the clone leaves
        /// this bag unchanged.
        /// </summary>
        public PropertyBag Clone()
        {
            PropertyBag clone = new PropertyBag();

            foreach(var kvp in Bag)
            {
                clone.SetValue(kvp.Key, kvp.Value);
            }

            return clone;
        }
	} 


    public class PropertyBagConverter : JsonConverter<PropertyBag>
    {
        public override PropertyBag Read(	
            ref Utf8JsonReader reader,
            Type typeToConvert,
            JsonSerializerOptions options)
        {
            var bag = JsonSerializer.Deserialize<Dictionary<string, string>>(ref reader, options);

            return new PropertyBag(bag);
        }

        public override void Write(
            Utf8JsonWriter writer,
            PropertyBag value,
            JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            // Reads the private field by the name "Bag". If that field is renamed, GetField
            // returns null and writing fails.
            var bag = typeof(PropertyBag).GetField("Bag", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(value) as Dictionary<string, string>;

            foreach(var kvp in bag)
            {
                writer.WriteString(kvp.Key, kvp.Value);
            }

            writer.WriteEndObject();
        }
    }
}
