using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ucsx.Permit
{
	/// <summary>
	/// Holds a collection of permit metadata.
	/// </summary>
	public class PermitDirectory
	{
		/// <summary>
		/// The last time the list of permits was retrieved from the download service.
		/// </summary>
		public DateTime LastUpdate { get; set; }

		/// <summary>
		/// List of permits.
		/// </summary>
		public List<PermitMetadata> Permits { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="PermitDirectory"/> class.
		/// </summary>
		public PermitDirectory()
		{
			Permits = new List<PermitMetadata>();
		}

		/// <summary>
		/// Reads permit directory information from the given stream.
		/// </summary>
		/// <returns>The xml.</returns>
		/// <param name="stream">Stream.</param>
		public static PermitDirectory ReadXml(System.IO.Stream stream) => PermitDirectory.ReadXml(XElement.Load(stream));

		/// <summary>
		/// Reads permit directory information from the given string.
		/// </summary>
		/// <returns>The xml.</returns>
		/// <param name="xml">XML.</param>
		public static PermitDirectory ReadXml(string xml) => PermitDirectory.ReadXml(XElement.Parse(xml));

		/// <summary>
		/// Reads permit directory information from the given URI.
		/// </summary>
		/// <returns>The xml.</returns>
		/// <param name="uri">URI.</param>
		public static PermitDirectory ReadXml(Uri uri) => PermitDirectory.ReadXml(XElement.Load(uri.AbsoluteUri));

		/// <summary>
		/// Reads permit directory information from the given XML element.
		/// </summary>
		/// <returns>The xml.</returns>
		/// <param name="el">El.</param>
		public static PermitDirectory ReadXml(XElement el)
		{
			// Casting the attribute throws FormatException on bad text and ArgumentNullException
			// when lastUpdate is absent; elements without PermitMetadata children give an empty
			// list.
			return new PermitDirectory()
			{
				LastUpdate = (DateTime)el.Attribute("lastUpdate"),
				Permits = el.Elements("PermitMetadata").Select(p => PermitMetadata.ReadXml(p)).ToList()
			};
		}

		/// <summary>
		/// Gets the XML representation of this permit directory.
		/// </summary>
		/// <returns>The XML.</returns>
		public XElement GetXml()
		{
			// LastUpdate is written in XmlConvert's round-trip form, so its DateTimeKind carries
			// through.
			return new XElement("PermitDirectory",
								new XAttribute("lastUpdate", LastUpdate),
								Permits.Select(p => p.GetXml()));
		}
	}
}
