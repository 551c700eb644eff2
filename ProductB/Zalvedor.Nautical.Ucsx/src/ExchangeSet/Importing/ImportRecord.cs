/*
 * Writes an import log one line at a time through the delegate passed to the constructor. It also
 * counts imported cell versions, imported files and ignored cells. Every public method holds the
 * same lock, so lines from concurrent callers do not interleave and counters change together.
 * InitLog writes the header, LogManx and LogCell record outcomes, and Complete, LogCancellation or
 * LogException write the closing lines; the class does not enforce this order.
 */
using System;
using System.IO;
using System.Linq;
using Zalvedor.Nautical.FrameworkExt;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Importing
{
	public class ImportRecord
	{
	        public enum ImportStatus
        	{
        		Imported,
        		ImportedWithdrawal,
        		IgnoredAsMissingUpdates,
        		IgnoredAsOlderThanCurrentVersion,
        		IgnoredAsNotInUcsCatalog,
        		IgnoredAsNotLicenced
        	}

        	/// <summary>
        	/// Each access creates a new record that discards its lines, so counts are not shared
        	/// between accesses.
        	/// </summary>
        	internal static ImportRecord NullImportRecord => new ImportRecord((s) => { return; });

        	public int ImportCount { get; private set; }
        	/// <summary>
        	/// Counts the cell file plus each auxiliary file of every manifest logged as imported;
        	/// only LogManx adds to it.
        	/// </summary>
        	private int TotalFilesImportedCount { get; set; }
        	public int IgnoreCount { get; private set; }

	        private Action<string> AppendLine;

	        private readonly object _lock = new object();

	        public ImportRecord(Action<string> appendLineAction)
        	{
        		AppendLine = appendLineAction;
        	}

	        public void InitLog(MediaInfo exchangeSetInfo)
        	{
        		lock (_lock)
        		{
        			AppendLine("[StartTimeUTC] " + DateTimeOffset.UtcNow.ToString("u",
        				System.Globalization.CultureInfo.InvariantCulture));
        			AppendLine("[Provider] " + Providers.ProviderName(exchangeSetInfo.Provider));
        			AppendLine("[Type] " + exchangeSetInfo.BaseOrUpdate);
        			AppendLine("[ExchangeSetDate] " +
        			           exchangeSetInfo.Date.ToUniversalTime().ToShortDateString());

        			foreach (var set in exchangeSetInfo.ExchangeSets)
        			{
        				AppendLine("[SourceDirectories] " + set.EncRootPath);
        			}
        		}
        	}

	        /// <summary>
	        /// An imported manifest is logged with its extension and every auxiliary file name; one
	        /// with two auxiliary files adds 3 to the file count and 1 to ImportCount. Other
	        /// statuses go to LogCell, which takes the same lock again; C# locks are re-entrant, so
	        /// this does not deadlock.
	        /// </summary>
	        public void LogManx(XmlManifest XmlManifest, ImportStatus status)
        	{
        		lock (_lock)
        		{
        			if (status == ImportStatus.Imported || status == ImportStatus.ImportedWithdrawal)
        			{
        				AppendLine("[CellVersion] " +
        				           string.Format("{0}{1} version {2}", XmlManifest.CellName,
        					           XmlManifest.CellFileExtension,
        					           XmlManifest.VersionNumber) + " - " + FormatImportStatus(status));
        				TotalFilesImportedCount++;

        				foreach (var aux in XmlManifest.Auxes)
        				{
        					AppendLine("[File] " + aux.FileName);
        					TotalFilesImportedCount++;
        				}

        				ImportCount++;
        				return;
        			}

        			LogCell(XmlManifest.CellName, XmlManifest.VersionNumber, status);
        		}
        	}

	        public void LogChartInstall(string logs)
        	{
        		lock (_lock)
        		{
        			AppendLine("[ChartInstall] " + logs);
        		}
        	}

	        /// <summary>
	        /// Imported statuses add to ImportCount and all others to IgnoreCount. Neither adds to
	        /// the file count, so a version logged here as imported contributes no files to the
	        /// summary.
	        /// </summary>
	        public void LogCell(string cellName, CellVersionNumber versionNumber, ImportStatus status)
        	{
        		lock (_lock)
        		{
        			AppendLine("[CellVersion] " +
        			           string.Format("{0} {1}", cellName, versionNumber) + " - " +
        			           FormatImportStatus(status));

        			if (status == ImportStatus.Imported || status == ImportStatus.ImportedWithdrawal)
        			{
        				ImportCount++;
        			}
        			else
        			{
        				IgnoreCount++;
        			}
        		}
        	}

	        public void Complete()
        	{
        		lock (_lock)
        		{
        			AppendLine(string.Empty);
        			// With one version of two auxiliary files and one ignored cell, this reads:
        			// Imported 3 files from 1 cell versions. 1 cells were ignored.
        			AppendLine(string.Format("[ImportComplete] Imported {0} files from {1} cell versions. {2} cells were ignored.",
        				TotalFilesImportedCount, ImportCount, IgnoreCount));
        			AppendLine("[FinishTimeUTC] " +
        			           DateTimeOffset.UtcNow.ToString("u", System.Globalization.CultureInfo.InvariantCulture));
        		}
        	}

	        public void LogCancellation()
        	{
        		lock (_lock)
        		{
        			AppendLine("[ImportCancelled] " +
        			           DateTimeOffset.UtcNow.ToString("u", System.Globalization.CultureInfo.InvariantCulture));
        		}
        	}

	        public void LogException(Exception ex)
        	{
        		lock (_lock)
        		{
        			AppendLine("[ImportFailed] " +
        			           DateTimeOffset.UtcNow.ToString("u", System.Globalization.CultureInfo.InvariantCulture));
        			AppendLine("[Exception] " + ExceptionFormatter.FormatLogMessage(ex, "", ""));
        		}
        	}

	        /// <summary>
	        /// Throws for a value outside the enum, such as an integer cast to ImportStatus.
	        /// </summary>
	        private string FormatImportStatus(ImportStatus status)
		{
			switch (status)
			{
				case ImportStatus.Imported:
					return "Imported";
				case ImportStatus.ImportedWithdrawal:
					return "Imported a withdrawal";
				case ImportStatus.IgnoredAsMissingUpdates:
					return "Not imported, missing updates";
				case ImportStatus.IgnoredAsOlderThanCurrentVersion:
					return "Not imported, same or newer version already installed";
				case ImportStatus.IgnoredAsNotInUcsCatalog:
					return "Not imported, cell is not in catalog";
				case ImportStatus.IgnoredAsNotLicenced:
					return "Not imported, cell is not licenced";
				default:
					throw new ArgumentOutOfRangeException(nameof(status), status, null);
			}
		}
	}
}
