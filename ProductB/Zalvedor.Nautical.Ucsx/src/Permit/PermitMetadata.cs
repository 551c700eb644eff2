using System;
using System.Xml.Linq;
using System.IO;

namespace Zalvedor.Nautical.Ucsx.Permit
{
	/// <summary>
	/// A user permit record.
	///
	/// Permits are used as account identifiers, allowing servers to keep track of what a user is entitled to. Accessing
	/// the server using a permit allows downloading cells. The first time the server (or ServerDataPresenter) gets an
	/// unknown user permit, it adds it to a new record and can then find out what the user permit is entitled to.
	/// </summary>
	public class PermitMetadata
	{
		/// <summary>
		/// The permit itself (ie, a GUID)
		/// </summary>
		public string UserPermit { get; set; }

		/// <summary>
		/// The last time this permit was updated (ie, cells were downloaded by it).
		/// </summary>
		public DateTime UpdateDate { get; set; }

		/// <summary>
		/// The last time this permit had its cell entitlements changed by changing service.
		/// </summary>
		/// <remarks>Because the update date is the same thing on UTC, and the modified date a valid date and time,
		/// this property can be used as a value to set the env-entitlements.xml file's modified date to.
		/// It can thus tell a user device whether it's worth updating the list of what their entitlements are, or
		/// not.</remarks>
		public DateTime ModifiedDate { get; set; }

		/// <summary>
		/// An optional name for the permit.
		/// </summary>
		public string NiceName { get; set; }

		/// <summary>
		/// A hash of the userpermit, if the publisher wishes to list entitlements without permit GUIDs.
		/// </summary>
		public string PermitHash { get; set; }

		/// <summary>
		/// Reads PermitMetaData information from the given stream.
		/// </summary>
		/// <returns>The xml.</returns>
		/// <param name="stream">Stream.</param>
		public static PermitMetadata ReadXml(Stream stream) => PermitMetadata.ReadXml(XElement.Load(stream));

		/// <summary>
		/// Reads PermitMetaData information from the given string.
		/// </summary>
		/// <returns>The xml.</returns>
		/// <param name="xml">XML.</param>
		public static PermitMetadata ReadXml(string xml) => PermitMetadata.ReadXml(XElement.Parse(xml));

		/// <summary>
		/// Reads PermitMetaData information from the given URI.
		/// </summary>
		/// <returns>The xml.</returns>
		/// <param name="uri">URI.</param>
		public static PermitMetadata ReadXml(Uri uri) => PermitMetadata.ReadXml(XElement.Load(uri.AbsoluteUri));

		/// <summary>
		/// Reads PermitMetaData information from the given XML element.
		/// </summary>
		/// <returns>The xml.</returns>
		/// <param name="el">El.</param>
		public static PermitMetadata ReadXml(XElement el)
		{
			// userPermit, updateDate, modifiedDate and niceName are required; a missing one
			// throws. Dates are normalised to UTC; a missing permitHash reads back as an empty
			// string.
			return new PermitMetadata()
			{
				UserPermit = el.Attribute("userPermit").Value,
				UpdateDate = ((DateTimeOffset)el.Attribute("updateDate")).UtcDateTime,
				ModifiedDate = ((DateTimeOffset)el.Attribute("modifiedDate")).UtcDateTime,
				NiceName = el.Attribute("niceName").Value,
				PermitHash = el.Attribute("permitHash")?.Value ?? ""
			};
		}

		/// <summary>
		/// Gets the XML representation of this permit metadata.
		/// </summary>
		/// <returns>The XML.</returns>
		public XElement GetXml()
		{
			// Null names and hashes are written as empty attributes so ReadXml finds every
			// attribute it requires; a null UserPermit adds no attribute, which ReadXml then
			// rejects.
			return new XElement("PermitMetadata",
								new XAttribute("userPermit", UserPermit),
								new XAttribute("modifiedDate", ModifiedDate),
								new XAttribute("updateDate", UpdateDate),
								new XAttribute("niceName", NiceName ?? ""),
								new XAttribute("permitHash", PermitHash ?? ""));
		}
	}
}
