/*
 * Presents an XmlManifest from an exchange set as an ICellVersion, looking up its cell by name in
 * the given catalogue when constructed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Importing
{
	public class ImportedCellVersion : ICellVersion
	{
		private XmlManifest _manx;
		private Model.ICell _cell;

		public ImportedCellVersion(Catalogue sourceCat, XmlManifest manx)
		{
			_manx = manx;
			// Null when the catalogue has no cell with this name; nothing here checks for that.
			_cell = sourceCat.GetCell(manx.CellName);
		}

		public Model.ICell Cell
		{
			get { return _cell; }
		}

		public CellVersionNumber VersionNumber
		{
			get { return _manx.VersionNumber; }
		}

		public bool IsBase
		{
			get { return _manx.IsBase; }
		}

		public bool IsWithdrawal
		{
			// A manifest with no withdrawal value counts as not withdrawn.
			get { return _manx.IsWithdrawal ?? false; }
		}

		public IReadOnlyList<CellFormat> Formats
		{
			get
			{
				// Reads the sizes of all manifest files again on each access, and a missing file
				// makes FileInfo.Length throw. All sizes are summed into one format named default.
				var totalFileSize = _manx.Files.Select(s => new FileInfo(s)).Sum(fi => fi.Length);
				return new List<CellFormat>
				{
					new CellFormat("default", totalFileSize)
				}.AsReadOnly();
			}
		}

		public DateTime? IssueDate
		{
			get { return _manx.ISDT; }
		}

		public DateTime? ApplicationDate
		{
			get { return _manx.UADT; }
		}
	}
}
