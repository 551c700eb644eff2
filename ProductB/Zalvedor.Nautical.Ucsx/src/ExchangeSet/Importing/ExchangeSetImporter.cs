/*
 * Reads the CATALOG.031 of each exchange set on the import media and turns each cell file record
 * into an XmlManifest, grouped by the directory that holds it. Auxiliary files are then attached
 * to those manifests, each cell's ordered manifests go to the IImporter, and every outcome is
 * written to the ImportRecord. RunImport sets the order: DiscoverManxes must fill _manxes before
 * CopyFiles reads it, and supplement files are stored only after copying. Auxiliary files that
 * match no manifest collect in _orphanedAuxes and are logged once at the end. Cancellation is
 * checked between records and between cell groups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Zalvedor.Iso8211;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Model;
using Zalvedor.Nautical.Ucsx.Store;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Importing
{
	public class ExchangeSetImporter
	{
		private readonly MediaInfo _importMedia;
		private readonly Catalogue _ucsCatalogue;
		private readonly SupplementsStore _supplementsStore;
		private readonly IProgress<ExchangeSetImportProgress> _progressMonitor;
		private readonly CancellationToken _cancellationToken;
		private ImportRecord _record;
		/// <summary>
		/// Manifests keyed by the full directory path of their cell file; one directory can hold
		/// several cell files with different extensions. Rebuilt by DiscoverManxes and read by
		/// AddAuxFiles and CopyFiles.
		/// </summary>
		private Dictionary<string, List<XmlManifest>> _manxes;
		/// <summary>
		/// Auxiliary files with no matching manifest, keyed by directory and filled across all
		/// exchange sets; RunImport logs them under a single UnknownCell entry.
		/// </summary>
		private Dictionary<string, List<XmlManifest.AuxData>> _orphanedAuxes;
		private IImporter _cache;

		public ExchangeSetImporter(
			MediaInfo importMedia,
			Catalogue ucsCatalogue,
			SupplementsStore supplementsStore,
			IProgress<ExchangeSetImportProgress> progressMonitor,
			CancellationToken cancellationToken,
			ImportRecord record,
			IImporter cache)
		{
			_cancellationToken = cancellationToken;
			_progressMonitor = progressMonitor;
			_importMedia = importMedia;
			_orphanedAuxes = new Dictionary<string, List<XmlManifest.AuxData>>();
			_ucsCatalogue = ucsCatalogue;
			_supplementsStore = supplementsStore;
			_record = record;
			_cache = cache;
		}

		/// <summary>
		/// The property is settable and every factory method is virtual, so a derived factory can
		/// change the exceptions this importer throws.
		/// </summary>
		public ExchangeSetImportExceptionFactory ExceptionFactory { get; set; } =
			new ExchangeSetImportExceptionFactory();

		/// <summary>
		/// Only OperationCanceledException is caught here, to report the Cancelled state;
		/// FormatException, IO and catalogue errors propagate with no progress report.
		/// </summary>
		public void RunImport()
		{
			if (_ucsCatalogue == null)
			{
				throw ExceptionFactory.NoUcsCatalogue();
			}

			var ucsCatalogueWeek = _ucsCatalogue.WeekNumber;
			var importMediaWeek = _importMedia.WeekNumber;
			// This check runs before DiscoverManxes, so an outdated catalogue produces no progress
			// reports and no log lines.
			if (ucsCatalogueWeek.IsBefore(importMediaWeek))
			{
				throw ExceptionFactory.OutdatedCatalogue(ucsCatalogueWeek, importMediaWeek);
			}

			try
			{
				DiscoverManxes();
				CopyFiles();

				UpdateSupplementFiles();

				if (_orphanedAuxes.Any())
				{
					// The orphans go into one placeholder manifest with an empty directory, so
					// they appear as a single ignored entry in the log.
					var unknownCell = new XmlManifest("", "UnknownCell");
					foreach (var auxes in _orphanedAuxes.Values)
					{
						unknownCell.Auxes.AddRange(auxes);
					}

					_record.LogManx(unknownCell, ImportRecord.ImportStatus.IgnoredAsNotInUcsCatalog);
				}
			}
			catch (OperationCanceledException)
			{
				// Reports the number of versions imported so far, then rethrows so the caller
				// still sees the cancellation.
				ReportProgress(ExchangeSetImportProgress.BuildState.Cancelled, _record.ImportCount);
				throw;
			}
		}

		private void DiscoverManxes()
		{
			ReportProgress(ExchangeSetImportProgress.BuildState.DiscoveringFiles);
			_manxes = new Dictionary<string, List<XmlManifest>>();
			foreach (var exchangeSet in _importMedia.ExchangeSets)
			{
				_cancellationToken.ThrowIfCancellationRequested();
				var catalog = ReadCat031(exchangeSet.EncRootPath);

				// OrderBy puts false before true, so BIN records come first and every cell
				// manifest from this catalogue exists before its auxiliary files look for it.
				foreach (var rec in catalog.GetCatalogueEntries().OrderBy(key => !string.Equals(key.IMPL, "BIN", StringComparison.CurrentCultureIgnoreCase)))
				{
					_cancellationToken.ThrowIfCancellationRequested();
					if (!RecordIsCellFile(rec))
					{
						continue;
					}
					
					if (string.Equals(rec.IMPL, "BIN", StringComparison.InvariantCultureIgnoreCase))
					{	
						AddCellToManxes(rec, exchangeSet);
					}
					else
					{
						AddAuxFiles(rec, exchangeSet);
					}
				}
			}
		}
		
		/// <summary>
		/// Builds one manifest per BIN record. A record whose directory is blank, or whose resolved
		/// path falls outside the exchange set root, is dropped without being logged.
		/// </summary>
		private void AddCellToManxes(Catalog031Record rec, ExchangeSetInfo exch)
		{
			var fileInfo = new FileInfo(Path.Combine(exch.EncRootPath, rec.FILE));
			var cellDir = fileInfo.DirectoryName;
			if (string.IsNullOrWhiteSpace(cellDir) || !IsWithinRoot(exch.EncRootPath, fileInfo.FullName))
			{
				return;
			}
			
			var editionNumber = EditionFromPath(fileInfo);
			var editionNumberFromComt = GetEDTN(rec.COMT);
			CrossReferenceEditionNumbers(editionNumberFromComt, editionNumber, fileInfo.DirectoryName);
			
			// CountryCode takes the first two characters of the file name, so a shorter name makes
			// Substring throw. IsWithdrawal is set when the COMT edition is 0, the same case in
			// which CrossReferenceEditionNumbers skips its check.
			var manx = new XmlManifest(fileInfo.DirectoryName, fileInfo.Name)
			{
				CountryCode = fileInfo.Name.Substring(0, 2),
				CellFileExtension = fileInfo.Extension,
				CRC = rec.CRCS,
				EDTN = editionNumber,
				UPDN = GetUPDN(rec.COMT),
				UADT = GetUADT(rec.COMT),
				ISDT = GetISDT(rec.COMT),
				IMPL = rec.IMPL,
				LFIL = rec.LFIL,
				NLAT = rec.NLAT.Value,
				SLAT = rec.SLAT.Value,
				ELON = rec.ELON.Value,
				WLON = rec.WLON.Value,
				IsWithdrawal = editionNumberFromComt == 0
			};
			
			// Grouping is by directory, not by cell name; CopyFiles later merges directories that
			// share a cell name.
			if (!_manxes.ContainsKey(cellDir))
			{
				_manxes.Add(cellDir, new List<XmlManifest> {manx});
			}
			else
			{
				_manxes[cellDir].Add(manx);
			}
		}

		/// <summary>
		/// Walks up from the file's directory until it reaches a directory whose parent has the
		/// cell file's name, compared without case, and parses that directory's name as the
		/// edition. For ENC_ROOT\GB\GB100001\3\1\GB100001.001 the walk stops at 3, whose parent is
		/// GB100001, and returns 3. Returns -1 when no ancestor matches; a non-numeric matched name
		/// makes int.Parse throw.
		/// </summary>
		internal static int EditionFromPath(FileInfo cellFile)
		{
			var cellName = Path.GetFileNameWithoutExtension(cellFile.Name);
			var dir = cellFile.Directory;
			while (dir != null && dir.Parent != null &&
			       !dir.Parent.Name.Equals(cellName, StringComparison.InvariantCultureIgnoreCase))
			{
				dir = dir.Parent;
			}
			
			if (dir == null || dir.Parent == null)
			{
				return -1;
			}
			
			return (int.Parse(dir.Name));
		}

		/// <summary>
		/// Throws only when both editions are known and differ. A COMT edition of 0 or a path
		/// edition of -1 skips the check.
		/// </summary>
		private void CrossReferenceEditionNumbers(int edtnFromCOMT, int edtnFromPath, string cellPath)
		{
			if (edtnFromCOMT == 0)
			{
				return;
			}

			if (edtnFromPath == -1)
			{
				return;
			}
			
			if (edtnFromCOMT != edtnFromPath)
			{
				throw new FormatException(
					$"Edition number suggested by path {cellPath} does not match that COMT in CATALOG.031 which suggests {edtnFromCOMT}");
			}
		}

		/// <summary>
		/// Attaches a non-BIN record to the manifests in its own directory. The cell name is the
		/// last 8-character segment of that directory; if the catalogue has no such cell, the file
		/// is dropped rather than orphaned.
		/// </summary>
		private void AddAuxFiles(Catalog031Record rec, ExchangeSetInfo exInfo)
		{
			var fileInfo = new FileInfo(Path.Combine(exInfo.EncRootPath, rec.FILE));
			var auxName = fileInfo.DirectoryName;
			if (string.IsNullOrWhiteSpace(auxName) || !IsWithinRoot(exInfo.EncRootPath, fileInfo.FullName))
			{
				return;
			}

			var shouldCheckCell = auxName.Split('\\').LastOrDefault(dir => dir.Length == 8);
			var cell = _ucsCatalogue.GetCell(shouldCheckCell);
			if (cell == null)
			{
				return;
			}

			var auxData = new XmlManifest.AuxData
			{
				CRC = rec.CRCS, 
				FileName = fileInfo.Name,
				IMPL = rec.IMPL
			};

			if (_manxes.ContainsKey(auxName))
			{
				var manxs = _manxes[auxName];
				var auxExtension = auxData.FileName.Split('.').Last();
				// A numeric extension such as 001 belongs to the cell file with the same
				// extension: a CellFileExtension of .001 splits into an empty string and 001, and
				// its last part matches. With no match the file becomes an orphan.
				if (auxExtension.ToCharArray().All(char.IsNumber))
				{
					var manx = manxs.FirstOrDefault(m =>
						m.CellFileExtension.Split('.').LastOrDefault() == auxExtension);
					if (manx != null)
					{
						manx.Auxes.Add(auxData);
					}
					else
					{
						AddOrphan(auxName, auxData);
					}
				}
				else
				{
					// A non-numeric extension such as TXT is shared by every manifest in the
					// directory.
					foreach (var m in manxs)
					{
						m.Auxes.Add(auxData);
					}
				}
			}
			else
			{
				// A directory with no BIN record sends all of its files to the orphans.
				AddOrphan(auxName, auxData);
			}
		}

		/// <summary>
		/// Makes the root a full path ending in a separator before the prefix test, so a root of
		/// C:\ENC_ROOT accepts C:\ENC_ROOT\GB\x but not C:\ENC_ROOT2\x. An empty root means the
		/// current directory, and case is ignored.
		/// </summary>
		private static bool IsWithinRoot(string rootPath, string fullPath)
		{
			var basePath = Path.GetFullPath(string.IsNullOrEmpty(rootPath) ? "." : rootPath);
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
			{
				basePath += Path.DirectorySeparatorChar;
			}

			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		private void AddOrphan(string key, XmlManifest.AuxData aux)
		{
			if (!_orphanedAuxes.ContainsKey(key))
			{
				_orphanedAuxes.Add(key, new List<XmlManifest.AuxData> {aux});
			}
			else
			{
				_orphanedAuxes[key].Add(aux);
			}
		}

		/// <summary>
		/// The cancellation check sits outside the try, so it is not rewrapped. Any failure inside
		/// the try, including the NoCatalog031 exception, reaches callers as InvalidCatalog031 with
		/// the original exception as inner.
		/// </summary>
		private Catalog031Reader ReadCat031(string pathToEncRoot)
		{
			_cancellationToken.ThrowIfCancellationRequested();
			try
			{
				var pathToCat031 = Path.Combine(pathToEncRoot, "CATALOG.031");
				if (!new FileInfo(pathToCat031).Exists)
				{
					throw ExceptionFactory.NoCatalog031(pathToCat031);
				}

				// The file stream and the ISO 8211 reader are both disposed when the method
				// returns, and the Catalog031Reader is queried only after that.
				using (var stream = new FileStream(pathToCat031, FileMode.Open, FileAccess.Read))
				using (var reader = new Iso8211Reader(stream))
				{
					return new Catalog031Reader(reader);
				}
			}
			catch (Exception x)
			{
				throw ExceptionFactory.InvalidCatalog031(pathToEncRoot, x);
			}
		}

		/// <summary>
		/// Excludes only the catalogue itself and README.TXT, so every other record passes, whether
		/// BIN or auxiliary.
		/// </summary>
		private static bool RecordIsCellFile(Catalog031Record rec)
		{
			return !string.Equals(rec.FILE, "CATALOG.031", StringComparison.InvariantCultureIgnoreCase) &&
			       !string.Equals(rec.FILE, "README.TXT", StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Needs _manxes filled by DiscoverManxes. Writes the log header through InitLog, then
		/// imports one cell at a time.
		/// </summary>
		private void CopyFiles()
		{
			_cancellationToken.ThrowIfCancellationRequested();

			if (_cache == null)
			{
				throw ExceptionFactory.NoChartHoldings();
			}

			var filesDone = 0;
			// The total counts manifests only, not auxiliary files, and filesDone advances by
			// whole cell groups: groups of 3 and 1 manifests report 3 of 4, then 4 of 4.
			var filesTotal = _manxes.SelectMany(m => m.Value).Count();
			ReportProgress(ExchangeSetImportProgress.BuildState.CopyingFiles, 0, filesTotal);

			_record.InitLog(_importMedia);
			// Each list holds at least one manifest, so First always has a value. Lists from
			// different directories with the same cell name fall into one group.
			var groupedByCellName = _manxes.Values.GroupBy(listOfManx => listOfManx.First().CellName);

			foreach (var listOfLists in groupedByCellName)
			{
				_cancellationToken.ThrowIfCancellationRequested();

				var lst = new List<XmlManifest>();
				foreach (var list in listOfLists)
				{
					lst.AddRange(list);
				}

				// Each cell's manifests reach the importer as a single batch sorted by
				// VersionNumber.
				var manxes = lst.OrderBy(m => m.VersionNumber).ToList();
				Interlocked.Add(ref filesDone, manxes.Count);
				var cellName = listOfLists.Key;
				var cell = _ucsCatalogue.GetCell(cellName);
				// A cell missing from the catalogue is logged as ignored, one entry per manifest,
				// and never reaches the importer.
				if (cell == null)
				{
					foreach (var manx in manxes)
					{
						_record.LogManx(manx, ImportRecord.ImportStatus.IgnoredAsNotInUcsCatalog);
					}
				}
				else
				{
					_cache.Import(cell, manxes, _ucsCatalogue, _record);
				}

                ReportProgress(ExchangeSetImportProgress.BuildState.CopyingFiles, filesDone, filesTotal);
			}

			// The Complete report carries the imported version count as NumberDone and no total.
			ReportProgress(ExchangeSetImportProgress.BuildState.Complete, _record.ImportCount);
		}

		/// <summary>
		/// README.TXT is read from the exchange set with the latest year and week but stored under
		/// the media's week, and PRODUCTS.TXT comes from the media InfoPath. A missing file makes
		/// File.OpenRead throw, which ends RunImport before orphans are logged.
		/// </summary>
		private void UpdateSupplementFiles()
		{
			if (_importMedia.ExchangeSets.Any())
			{
				var importSet = _importMedia.ExchangeSets.OrderBy(es => es.WeekNumber.Year)
					.ThenBy(es => es.WeekNumber.Week).Last();
				var pathToReadMe = Path.Combine(importSet.EncRootPath, "README.TXT");
				using (var reader = File.OpenRead(pathToReadMe))
				{
					_supplementsStore.StoreSupplement("Readme.txt", _importMedia.WeekNumber, reader);
				}
			}

			var pathToProductsTxt = Path.Combine(_importMedia.InfoPath, "PRODUCTS.TXT");
			using (var productsTxtReader = File.OpenRead(pathToProductsTxt))
			{
				_supplementsStore.StoreSupplement("Products.txt", _importMedia.WeekNumber, productsTxtReader);
			}
		}

		/// <summary>
		/// Throws when COMT has no EDTN field, because ParseComt returns null and int.Parse rejects
		/// null.
		/// </summary>
		internal static int GetEDTN(string comt)
		{
			return int.Parse(ParseComt(comt, "EDTN"), System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static int GetUPDN(string comt)
		{
			return int.Parse(ParseComt(comt, "UPDN"), System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Unlike the other fields, a missing or malformed UADT gives null instead of an exception,
		/// and the value is read as UTC.
		/// </summary>
		internal static DateTime? GetUADT(string comt)
		{
			var octtTimestamp = ParseComt(comt, "UADT");
			if (string.IsNullOrEmpty(octtTimestamp) || !DateTime.TryParseExact(octtTimestamp, "yyyyMMdd",
				System.Globalization.CultureInfo.InvariantCulture,
				System.Globalization.DateTimeStyles.AdjustToUniversal |
				System.Globalization.DateTimeStyles.AssumeUniversal, out DateTime dt))
			{
				return null;
			}
			return dt;
		}

		/// <summary>
		/// ISDT is required; a missing value, or one not in yyyyMMdd form, throws.
		/// </summary>
		internal static DateTime GetISDT(string comt)
		{
			return DateTime.ParseExact(ParseComt(comt, "ISDT"), "yyyyMMdd",
				System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Splits COMT on commas and semicolons, then each part on =; for EDTN=3;UPDN=2 and the
		/// field UPDN the result is 2. The key must match exactly, case and spaces included, and
		/// only the value is trimmed. Returns null when the key is absent; SingleOrDefault throws
		/// if it appears twice.
		/// </summary>
		internal static string ParseComt(string comt, string fieldName)
		{
			return comt.Split(new[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries)
				.Select(s => s.Split('='))
				.Where(ss => ss.Length == 2 && ss[0] == fieldName)
				.Select(ss => ss[1].Trim()).SingleOrDefault();
		}

		/// <summary>
		/// Does nothing when no monitor was given; both counts default to 0.
		/// </summary>
		private void ReportProgress(ExchangeSetImportProgress.BuildState state, int done = 0, int total = 0)
		{
			if (_progressMonitor != null)
			{
				_progressMonitor.Report(new ExchangeSetImportProgress {NumberDone = done, TotalToDo = total, State = state});
			}
		}
	}

	/// <summary>
	/// Builds the exceptions that RunImport and its helpers throw. The FileNotFoundException from
	/// NoCatalog031 is rewrapped by ReadCat031.
	/// </summary>
	public class ExchangeSetImportExceptionFactory
	{
		public virtual ExchangeSetImportException NoUcsCatalogue()
		{
			return new ExchangeSetImportException("Unable to find list of cells");
		}

		public virtual ExchangeSetImportException OutdatedCatalogue(WeekNumber ucsWeek, WeekNumber importMediaWeek)
		{
			return new ExchangeSetImportException("Holdings list updated to week " + ucsWeek.FormatForSerialEnc() +
												  ". Import media is at week " + importMediaWeek.FormatForSerialEnc() +
												  ". Please try refreshing or try again at a later date.");
		}

		public virtual FileNotFoundException NoCatalog031(string pathToCatalog031)
		{
			return new FileNotFoundException("Unable to find a CATALOG.031 at " + pathToCatalog031);
		}

		public virtual ExchangeSetImportException InvalidCatalog031(string pathToEncRoot, Exception x)
		{
			return new ExchangeSetImportException("Problem reading CATALOG.031 file at " + pathToEncRoot, x);
		}

		public virtual ExchangeSetImportException NoChartHoldings()
		{
			return new ExchangeSetImportException("Chart Holdings not found");
		}
	}
}
