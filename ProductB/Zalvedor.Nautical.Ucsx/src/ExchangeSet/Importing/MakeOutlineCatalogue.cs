/*
 * Writes a version 3 XML catalogue for one provider from a PRODUCTS.TXT file, handed to
 * ProductsTxtReader in the constructor. Each cell is listed with a rectangular coverage and one or
 * two versions. Save builds the whole document in memory before writing it to the stream.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Importing
{
	public class MakeOutlineCatalogue
	{
		private ProductsTxtReader dot;
		private WeekNumber wk;
		private Guid provider;

		public MakeOutlineCatalogue(Guid provider, string productsTxtPath, WeekNumber wk)
		{
			dot = new ProductsTxtReader(productsTxtPath);
			this.wk = wk;
			this.provider = provider;
		}

		private string ToDateAsString()
		{
			// Formats with yyyyMMddTHHmmss and the invariant culture, so the output does not
			// depend on the machine's locale.
			return dot.Date.ToString("yyyyMMddTHHmmss", System.Globalization.CultureInfo.InvariantCulture);
		}

		public void Save(Stream stream)
		{
			var xmlCatalog = new XElement("Catalog",
				new XAttribute("Version", 3),
				new XElement("Update",
					new XElement("To", ToDateAsString()),
					new XElement("Week", wk),
					new XElement("Outline")),
				new XElement("Provider",
					new XElement("Id", provider),
					new XElement("Name", Providers.ProviderName(provider)),
					new XElement("Description", string.Empty),
					new XElement("Encrypted", true)),
				CellsXElement());

			xmlCatalog.Save(stream);
		}

		private XElement CellsXElement()
		{
			var xe = new XElement("Cells");
			foreach (var cell in dot.Cells)
			{
				// Suppressed mirrors IsWithdrawn, the same flag written into each version.
				xe.Add(new XElement("Cell",
					new XElement("Name", cell.cellName),
					new XElement("Suppressed", cell.IsWithdrawn),
					new XElement("Coverages", new XElement("Coverage", new XElement("Vertices", VerticesFromCell(cell)))),
					VersionsXElement(cell)));
			}

			return xe;
		}

		/// <summary>
		/// Always writes a base version whose update number is baseCellUpdateNum, or 0 when that is
		/// blank, and whose application date equals its issue date. A second, non-base version is
		/// added only when latestUpdateNum is non-blank and differs from the base number as a
		/// string. A blank base with latest 5 gives versions 0 and 5; a blank base with latest 0
		/// gives one version.
		/// </summary>
		private XElement VersionsXElement(ProductsTxtReaderCell cell)
		{
			var latestWriteNumberNotGreaterThanBase =
				UpdateNumberToWriteForBase(cell).Equals(cell.latestUpdateNum) ||
				string.IsNullOrWhiteSpace(cell.latestUpdateNum);

			var versionsElement = new XElement("Versions");
			versionsElement.Add(new XElement("Version",
				new XElement("Edition", cell.baseCellEd),
				new XElement("UpdateNo", UpdateNumberToWriteForBase(cell)),
				new XElement("IsBase", true),
				new XElement("IsWithdrawal", cell.IsWithdrawn),
				new XElement("IssueDate", cell.baseCellIssueDate),
				new XElement("ApplicationDate", cell.baseCellIssueDate)));

			if (!latestWriteNumberNotGreaterThanBase)
			{
				versionsElement.Add(new XElement("Version",
					new XElement("Edition", cell.baseCellEd),
					new XElement("UpdateNo", cell.latestUpdateNum),
					new XElement("IsBase", false),
					new XElement("IsWithdrawal", cell.IsWithdrawn),
					new XElement("IssueDate", cell.issueDateLatestUpdate)));
			}

			return versionsElement;
		}

		private string UpdateNumberToWriteForBase(ProductsTxtReaderCell cell)
		{
			if (string.IsNullOrWhiteSpace(cell.baseCellUpdateNum))
			{
				return "0";
			}

			return cell.baseCellUpdateNum;
		}

		/// <summary>
		/// Emits lat,lon pairs and repeats the first corner to close the ring; nlat 51, slat 50,
		/// wlon -1 and elon 0 give 51,-1 51,0 50,0 50,-1 51,-1.
		/// </summary>
		private string VerticesFromCell(ProductsTxtReaderCell cell)
		{
			//N/W N/E S/E S/W N/W
			return cell.nlat + "," + cell.wlon + " " +
				cell.nlat + "," + cell.elon + " " +
				cell.slat + "," + cell.elon + " " +
				cell.slat + "," + cell.wlon + " " +
				cell.nlat + "," + cell.wlon;
		}
	}
}
