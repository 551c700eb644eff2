/*
 * Writes a line-based log of an export through a callback supplied by the caller, and keeps
 * running counts of cell versions and files for the summary. Every method takes the same lock, so
 * lines from concurrent callers do not interleave and the counts stay consistent. InitLog writes
 * the header lines, while Complete, LogCancellation and LogException write closing lines with a
 * UTC timestamp.
 */
using System;
using System.Globalization;
using Zalvedor.Nautical.FrameworkExt;
using Zalvedor.Nautical.FrameworkExt.Extensions;
using Zalvedor.Nautical.Ucsx.CellCatalogue;


namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting
{
    public class ExportRecord
    {
        private readonly Action<string> AppendLine;
        private int _totalFilesExported;
        private int _totalCellsExported;
        /// <summary>
        /// Each access creates a new record whose callback drops every line.
        /// </summary>
        internal static ExportRecord NullExportRecord => new ExportRecord(s => { });

        private readonly object _lock = new object();

        public ExportRecord(Action<string> appendLine)
        {
            this.AppendLine = appendLine;
        }

        public void InitLog(Catalogue cat, string targetDir, string description)
        {
            lock (_lock)
            {
                AppendLine("[StartTimeUTC] " + DateTimeOffset.UtcNow.ToString(@"u", CultureInfo.InvariantCulture));
                AppendLine("[TargetDirectory] " + targetDir);
                AppendLine("[Catalogue] " + cat.Provider.Name + " " + cat.UpdateDate.ToUniversalTime().ToString(@"u", CultureInfo.InvariantCulture));
                // A description that IsNullOrEmpty reports as empty is logged as N/A.
                AppendLine("[Description] " + (description.IsNullOrEmpty() ? "N/A" : description));
            }
        }

        public void LogManx(XmlManifest xmlManifest)
        {
            lock (_lock)
            {
                AppendLine("[CellVersion] " + xmlManifest.CellName + " " + xmlManifest.VersionNumber);
                // A manifest counts as one cell version and one file, plus one more file for each
                // aux it lists.
                _totalCellsExported++;
                _totalFilesExported++;
                foreach (var aux in xmlManifest.Auxes)
                {
                    AppendLine("[File] " + aux.FileName);
                    _totalFilesExported++;
                }
            }
        }

        public void LogMetaFile(string metaFile)
        {
            lock (_lock)
            {
                // The tag and the path go on separate lines, and each meta file adds one to the
                // file count.
                AppendLine("[MetaFile] ");
                AppendLine(metaFile);
                _totalFilesExported++;
            }
        }

        public void Complete()
        {
            lock (_lock)
            {
                // Both totals cover everything logged since this record was created.
                AppendLine($@"[ExportComplete] Exported {_totalFilesExported} files from {_totalCellsExported} cell versions.");
                AppendLine(@"[FinishTimeUTC] " + DateTimeOffset.UtcNow.ToString(@"u", CultureInfo.InvariantCulture));

            }
        }

        public void LogPermit(string name, string result)
        {
            lock (_lock)
            {
                AppendLine("[Permit] " + name + " - " + result);
            }
        }

        public void LogMessage(string message)
        {
            lock (_lock)
            {
                AppendLine(message);
            }
        }

        public void LogCancellation()
        {
            lock (_lock)
            {
                AppendLine(@"[ExportCancelled] " + DateTimeOffset.UtcNow.ToString(@"u", CultureInfo.InvariantCulture));
            }
        }

        public void LogException(Exception ex)
        {
            lock (_lock)
            {
                AppendLine(@"[ExportFailed] " + DateTimeOffset.UtcNow.ToString(@"u", CultureInfo.InvariantCulture));
                AppendLine(@"[Exception] " + ex.Message);
            }
        }
    }
}
