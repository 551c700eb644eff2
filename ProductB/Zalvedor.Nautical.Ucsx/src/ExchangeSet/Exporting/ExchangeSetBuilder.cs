/*
 * Collects the warnings that one exchange set build produces, which the builder fills in and hands
 * back to its caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zalvedor.Nautical.FrameworkExt;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Extractor;
using Zalvedor.Nautical.Ucsx.Installer;
using Zalvedor.Nautical.Ucsx.Store;


namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting
{
    /// <summary>
    /// Implementing IInstaller lets packages passed to Install go through the same Add path as
    /// plain manifests.
    /// </summary>
    public class ExchangeSetBuilder : IInstaller
    {

        private Catalogue TheCatalogue { get; set; }
        private SupplementsStore SupplementsStore { get; set; }

        public ExchangeSetFormatOptions FormatOptions { get; set; }
        /// <summary>
        /// Receives a line for each copied manifest, meta file and permit. The short constructor
        /// passes a record that discards them.
        /// </summary>
        private ExportRecord _record;

        /// <summary>
        /// When true, every permit that has text also gets a partial PERMIT.TXT limited to the
        /// cells added to this builder.
        /// </summary>
        public bool ExportPartialPermits { get; set; } = true;
        private readonly IProgress<ExchangeSetBuilderProgress> _progressMonitor;

        /// <summary>
        /// Holds one entry per distinct cell name, each with every manifest added for that cell. It
        /// is changed only inside Add's lock.
        /// </summary>
        internal List<CellXmlManifests> AllCellManxes = new List<CellXmlManifests>();

        private readonly CancellationToken _cancellationToken;
        readonly string _targetLocation;
        /// <summary>
        /// Set once EnsureTargetPrepared succeeds, so later calls skip the cleanup and the checks.
        /// </summary>
        bool _targetPrepared = false;
        /// <summary>
        /// Lets the cleanup that follows a cancellation run without rethrowing the cancellation it
        /// is handling.
        /// </summary>
        bool _cancelling = false;

        ExchangeSetBuilderMode _mode;



        /// <summary>
        /// Used only as the total in discovery progress reports. Left at zero, those reports have
        /// TotalToDo 0, so HasMeaningfulProgressValue is false.
        /// </summary>
        int _fileDiscoveryProgressHint = 0;
        public void GiveProgressHint(int numberOfFiles)
        {
            _fileDiscoveryProgressHint = numberOfFiles;
        }


        /// <summary>
        /// Empty by default, in which case CreatePermitFiles writes no Permits folder.
        /// </summary>
        private IEnumerable<IPermit> _permits = new List<IPermit>();

        public TypeOfExchangeSet Type { get; set; }

        /// <summary>
        /// Defaults to Truncate mode, with no progress monitor, no cancellation and a record that
        /// drops its lines.
        /// </summary>
        public ExchangeSetBuilder(Catalogue cat, SupplementsStore supplementsStore, string targetLocation, ExchangeSetBuilderMode mode = ExchangeSetBuilderMode.Truncate) :
            this(cat, supplementsStore, targetLocation, mode, null, CancellationToken.None, ExportRecord.NullExportRecord)
        {
        }


        public ExchangeSetBuilder(Catalogue cat, SupplementsStore supplementsStore, string targetLocation, ExchangeSetBuilderMode mode, IProgress<ExchangeSetBuilderProgress> progressMonitor, CancellationToken cancellationToken, ExportRecord record)
        {
            SupplementsStore = supplementsStore;
            _targetLocation = targetLocation;
            _cancellationToken = cancellationToken;
            TheCatalogue = cat;
            _progressMonitor = progressMonitor;
            _record = record;
            _mode = mode;
        }


        private object _preparingTargetLock = new object();
        /// <summary>
        /// Generally you don't need to call this yourself.  It is an internal chexk that happens when you
        /// call WriteAsync.  
        /// </summary>
        /// <exception cref="ExchangeSetCreationException"></exception>
        public void EnsureTargetPrepared()
        {
            // Double-checked lock. The outer test avoids taking the lock once preparation is done,
            // and the inner test stops two callers from both cleaning and creating the folder.
            if (!_targetPrepared)
            {
                lock (_preparingTargetLock)
                {
                    if (!_targetPrepared)
                    {
                        // In Truncate mode the known exchange set files are removed first. In any
                        // other mode an existing set is left in place, and the check below rejects
                        // the target.
                        if (_mode == ExchangeSetBuilderMode.Truncate && !CleanUp(_targetLocation))
                        {
                            throw new ExchangeSetCreationException("Unable to delete existing exchange set.");
                        }

                        // Even after truncation this throws if the target folder is itself named
                        // ENC_ROOT, because that test looks at the folder's own name.
                        if (DirectoryContainsExchangeSet(_targetLocation))
                        {
                            throw new ExchangeSetCreationException("Target directory already contains an exchange set.");
                        }

                        Directory.CreateDirectory(_targetLocation);
                        _targetPrepared = true;
                    }
                }
            }
        }

        /// <summary>
        /// A set is recognised by markers: the folder itself named ENC_ROOT, an ENC_ROOT or INFO
        /// subfolder, or a SERIAL.ENC or SERIAL.AIO file, all matched without regard to case. A
        /// null, empty or missing path gives false.
        /// </summary>
        public static bool DirectoryContainsExchangeSet(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            var di = new DirectoryInfo(path);
            if (!di.Exists)
                return false;

            if (string.Equals(di.Name, @"ENC_ROOT", StringComparison.InvariantCultureIgnoreCase))
                return true;

            var subdirsh = di.GetDirectories();
            if (subdirsh.Any(d => string.Equals(d.Name, @"ENC_ROOT", StringComparison.InvariantCultureIgnoreCase)))
                return true;

            if (subdirsh.Any(d => string.Equals(d.Name, @"INFO", StringComparison.InvariantCultureIgnoreCase)))
                return true;

            if (di.GetFiles().Any(f => string.Equals(f.Name, @"SERIAL.ENC", StringComparison.InvariantCultureIgnoreCase)))
                return true;

            if (di.GetFiles().Any(f => string.Equals(f.Name, @"SERIAL.AIO", StringComparison.InvariantCultureIgnoreCase)))
                return true;

            return false;
        }

        public void AddAllInDirectory(string pathToDir)
        {
            _cancellationToken.ThrowIfCancellationRequested();

            ReportProgress(ExchangeSetBuilderProgress.BuildState.DiscoveringFiles);
            // Walks the tree with an explicit stack rather than recursion. Every file whose
            // extension is .manx, in any case, is loaded and added, and Add's result is not
            // checked.
            var directoriesToProcess = new Stack<string>();
            directoriesToProcess.Push(pathToDir);
            while (directoriesToProcess.Any())
            {
                foreach (var fsi in new DirectoryInfo(directoriesToProcess.Pop()).EnumerateFileSystemInfos("*", SearchOption.TopDirectoryOnly))
                {
                    _cancellationToken.ThrowIfCancellationRequested();
                    if (fsi is DirectoryInfo di)
                        directoriesToProcess.Push(di.FullName);
                    else if (fsi is FileInfo fi && String.Compare(fi.Extension, ".manx", StringComparison.InvariantCultureIgnoreCase) == 0)
                        Add(XmlManifest.FromFile(fi.FullName));
                }
            }

        }

        public void SetPermits(IEnumerable<IPermit> permits)
        {
            _permits = permits;
        }


        internal bool Add(string manifestPath)
        {
            return Add(XmlManifest.FromFile(manifestPath));
        }

        private readonly object _addingManifest = new object();

        public bool Add(XmlManifest manifest)
        {
            _cancellationToken.ThrowIfCancellationRequested();
            // The lock makes the find-or-create on AllCellManxes one step, so two threads adding
            // manifests for the same cell cannot create two entries.
            lock (_addingManifest)
            {
                var priorManifest = AllCellManxes.FirstOrDefault(c => c.CellName == manifest.CellName);
                if (priorManifest != null)
                {
                    // An edition of 0 on a later manifest for a known cell marks it as a
                    // withdrawal and borrows the edition of the first manifest held. For example,
                    // a cell holding edition 5 gives the withdrawal EDTN 5. A first manifest with
                    // EDTN 0 skips this branch and keeps 0.
                    if (manifest.EDTN == 0)
                    {
                        //Handle missing ednt for withdrawals!
                        manifest.IsWithdrawal = true;
                        manifest.EDTN = priorManifest.ManxesInCell.First().EDTN;
                    }
                    return priorManifest.AddManx(manifest);
                }

                // A new cell is registered only if it accepts the manifest. The progress count is
                // taken before the entry is added, so it leaves out this manifest.
                var manxInSet = new CellXmlManifests(manifest.CellName, TheCatalogue);
                if (manxInSet.AddManx(manifest))
                {
                    ReportProgress(ExchangeSetBuilderProgress.BuildState.DiscoveringFiles, AllCellManxes.SelectMany(cm => cm.ManxesInCell).Count(), _fileDiscoveryProgressHint, manifest.CellName);
                    AllCellManxes.Add(manxInSet);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the warnings. Throws ExchangeSetCreationException when nothing was added, when
        /// the target holds another set or cannot be truncated, or when space is short.
        /// </summary>
        public async Task<ExchangeSetBuildResult> WriteAsync()
        {
            if (!AllCellManxes.Any())
                throw new ExchangeSetCreationException("No charts to include in this exchange set");

            var result = new ExchangeSetBuildResult();
            
            // Only New sets warn about incomplete cells, and for those cells only a complete run
            // of versions is copied later.
            if (Type == TypeOfExchangeSet.New)
                ManxSetNotCompleteWarningMessages().ToList().ForEach(i => result.AddWarning(i));

            EnsureTargetPrepared();

            _cancellationToken.ThrowIfCancellationRequested();
            if(!DoesTargetDriveHaveEnoughSpace())
            {
                // Example: manifest files totalling 100 MiB plus the 20 MiB reserve give 125829120
                // bytes, reported as 120MB. Integer division drops any remainder.
                var currentRequirement = (CalculateExchangeSetSize() / (1024 * 1024));
                throw new ExchangeSetCreationException("Not enough space on the selected drive. " + currentRequirement + "MB of free space required.");
            }

            // Counts every added manifest. When incomplete cells in a New set copy fewer versions,
            // the final done count stays below this total.
            var toDo = AllCellManxes.SelectMany(ms => ms.ManxesInCell).Count();

            try
            {

                ReportProgress(ExchangeSetBuilderProgress.BuildState.CopyingFiles, 0, toDo);
                int done = 0;
                // CATALOG.031 lists only the versions copied, which for an incomplete cell in a
                // New set are fewer than those added.
                var copiedCells = new List<CellXmlManifests>();
                foreach (var cellFiles in AllCellManxes)
                {
                    // A fresh holder per cell collects only the manifests actually copied, and
                    // these feed CATALOG.031.
                    var copied = new CellXmlManifests(cellFiles.CellName, TheCatalogue);
                    copiedCells.Add(copied);
                    IEnumerable<XmlManifest> manxesToIncludeInExchangeSet;
                    if (Type == TypeOfExchangeSet.New)
                    {
                        manxesToIncludeInExchangeSet = cellFiles.CellComplete ? cellFiles.ManxesInCell : GetManxesForIncompleteCell(cellFiles);
                    }
                    else
                    {
                        manxesToIncludeInExchangeSet = cellFiles.ManxesInCell;
                    }

                    // Copy the manifests and their corresponding files
                    foreach (var manx in manxesToIncludeInExchangeSet)
                    {
                        _cancellationToken.ThrowIfCancellationRequested();
                        await CopyCellToExchangeSetAsync(manx).ConfigureAwait(false);
                        copied.AddManx(manx);
                        _record.LogManx(manx);
                        ReportProgress(ExchangeSetBuilderProgress.BuildState.CopyingFiles, ++done, toDo);
                    }
                }
                // Packages kept open by Install are released once their files have been copied.
                DisposePackages();

                ReportProgress(ExchangeSetBuilderProgress.BuildState.BuildingCatalogs, 0, 3);
                _cancellationToken.ThrowIfCancellationRequested();

                // Only Update sets get INFO/CD_INFO.TXT, and its directory is created first.
                if (Type == TypeOfExchangeSet.Update)
                {
                    var cd_info_file = Path.Combine(_targetLocation, "INFO", "CD_INFO.TXT");
                    var parent_dir = Path.GetDirectoryName(cd_info_file);
                    Directory.CreateDirectory(parent_dir);
                    File.WriteAllText(cd_info_file, @"01|01|Update|Partial Update Generated by VELNOTRO|");
                }

                ReportProgress(ExchangeSetBuilderProgress.BuildState.BuildingCatalogs, 1, 3);
                _cancellationToken.ThrowIfCancellationRequested();
                CreateCat031File(copiedCells);

                ReportProgress(ExchangeSetBuilderProgress.BuildState.BuildingCatalogs, 2, 3);
                _cancellationToken.ThrowIfCancellationRequested();
                // The SERIAL file, IHO.CRT and IHO.PUB are written only when the catalogue's
                // provider is encrypted.
                if (TheCatalogue.Provider.Encrypted)
                    CreateSerialEncFile();

                ReportProgress(ExchangeSetBuilderProgress.BuildState.BuildingCatalogs, 3, 3);
                if (TheCatalogue.Provider.Encrypted)
                    WriteIhoCrtAndPub();

                // Permits and supplements come last, so a missing supplement fails the build after
                // everything else is already on disk.
                CreatePermitFiles();

                CopySupplementaryFiles();

                ReportProgress(ExchangeSetBuilderProgress.BuildState.Done, done, 0);
            }
            catch (OperationCanceledException)
            {
                // Setting _cancelling before CleanUp stops it and TryRecursiveDelete from throwing
                // on the already cancelled token. The target is cleared and the original exception
                // is rethrown.
                ReportProgress(ExchangeSetBuilderProgress.BuildState.Cancelling);
                _cancelling = true;
                DisposePackages();
                CleanUp(_targetLocation);
                throw;
            }


            return result;
        }

        private IEnumerable<XmlManifest> GetManxesForIncompleteCell(CellXmlManifests cell)
        {
            // Keeps only the highest edition and splits it into runs in which each UpdateNo is one
            // more than the one before, as the lambda given to ConsecutiveGroups tests. It then
            // takes the first run that starts with a base. Example: edition 3 with updates 0, 1, 2
            // and 4 gives runs 0–2 and 4, so 0, 1 and 2 are copied. If no run starts with a base,
            // the cell contributes nothing.
            int latestEdition = cell.ManxesInCell.Max(m => m.EDTN);
            return
                cell.ManxesInCell.Where(m => m.EDTN == latestEdition).ConsecutiveGroups((v1, v2) => v2.VersionNumber.UpdateNo == v1.VersionNumber.UpdateNo + 1).FirstOrDefault(mg => mg.First().IsBase) ?? Enumerable.Empty<XmlManifest>();
        }

        List<Package> _packagesToDispose = new List<Package>();

        /// <summary>
        /// A package's manifest goes through Add, and the package is held until DisposePackages
        /// runs after copying or on cancellation during the write.
        /// </summary>
        public void Install(Package package)
        {
            // We need to keep the original Package objects open if we
            // intend on taking advantage of caching.
            package.DisposeAfterInstallation = false;

            Add(package.Manifest);
            _packagesToDispose.Add(package);
        }

        private void DisposePackages()
        {
            foreach (var p in _packagesToDispose)
                p.Dispose();
            _packagesToDispose.Clear();
        }

        private IEnumerable<string> ManxSetNotCompleteWarningMessages()
        {
            foreach (var cell in AllCellManxes.Where(cell => !cell.CellComplete))
                yield return "Cell " + cell.CellName + " does not appear to have all of the required updates needed for this exchange set.";
        }


        private void WriteIhoCrtAndPub()
        {
            // Both files are written from embedded resource bytes and logged as meta files.
            var path = Path.Combine(_targetLocation, @"IHO.CRT");
            File.WriteAllBytes(path, Resources.IHO_CRT);
            _record.LogMetaFile(path);
            path = Path.Combine(_targetLocation, @"IHO.PUB");
            File.WriteAllBytes(path, Resources.IHO_PUB);
            _record.LogMetaFile(path);
        }

        /// <summary>
        /// Nothing is sent when no progress monitor was given. Counts that are left out default to
        /// zero, which makes HasMeaningfulProgressValue false.
        /// </summary>
        private void ReportProgress(ExchangeSetBuilderProgress.BuildState state, int done = 0, int total = 0, string lastFile = "")
        {
            _progressMonitor?.Report(new ExchangeSetBuilderProgress
            {
                NumberDone = done,
                TotalToDo = total,
                State = state,
                LastFile = lastFile
            });
        }

        private bool CleanUp(string outputRoot)
        {
            var success = true;

            // Outside a cancellation, a pending cancel stops the cleanup before anything is
            // deleted.
            if (!_cancelling)
                _cancellationToken.ThrowIfCancellationRequested();
            ReportProgress(ExchangeSetBuilderProgress.BuildState.RemovingOldExchangeSet);

            // remove any existing files that we want to replace
            success &= TryDelete(Path.Combine(outputRoot, @"ENC_ROOT", @"Catalog.031"));

            success &= TryRecursiveDelete(Path.Combine(outputRoot, @"INFO"));
            success &= TryDelete(Path.Combine(outputRoot, @"SERIAL.ENC"));
            success &= TryDelete(Path.Combine(outputRoot, @"SERIAL.AIO"));

            success &= TryRecursiveDelete(Path.Combine(outputRoot, @"ENC_ROOT"));
            success &= TryRecursiveDelete(Path.Combine(outputRoot, @"Permits"));

            return success;
        }

        private bool TryRecursiveDelete(string path)
        {
            if (!Directory.Exists(path))
                return true;

            try
            {
                // Delete directory contents
                var directoriesToDelete = new Stack<string>();
                // Files are deleted one by one first, ignoring individual failures, then the
                // recursive delete removes what is left. Any exception, including an
                // UnauthorizedAccessException passed up by TryDelete, makes the result false.
                directoriesToDelete.Push(path);
                while (directoriesToDelete.Any())
                {
                    var di = new DirectoryInfo(directoriesToDelete.Pop());
                    if (di.Exists)
                    {
                        foreach (var fsi in di.EnumerateFileSystemInfos("*", SearchOption.TopDirectoryOnly))
                        {
                            if (!_cancelling)
                                _cancellationToken.ThrowIfCancellationRequested();
                            if (fsi is DirectoryInfo subdi)
                                directoriesToDelete.Push(subdi.FullName);
                            else
                                TryDelete(fsi.FullName);
                        }
                    }
                }

                // Delete directory.  Windows might complain that it's not empty if we
                // try to delete too soon so give it a few milliseconds and ignore and failures.
                Directory.Delete(path, true);
                while (File.Exists(path))
                {
                    Thread.SpinWait(100);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A missing file counts as success. After deleting, it spins until the file no longer
        /// shows. Access denial is rethrown, and any other failure returns false.
        /// </summary>
        private bool TryDelete(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);

                while (File.Exists(path))
                {
                    Thread.SpinWait(100);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // This is a permanent failure: rethrow the exception.
                throw;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private async Task CopyCellToExchangeSetAsync(XmlManifest manx)
        {
            _cancellationToken.ThrowIfCancellationRequested();
            // Flattened puts every update of an edition in one folder,
            // ENC_ROOT/country/cell/edition. Otherwise each update gets its own subfolder below
            // that. Example: edition 3, update 2 lands in …/3 when flattened and in …/3/2
            // otherwise.
            var outputDir = FormatOptions == ExchangeSetFormatOptions.Flattened
                ? Path.Combine(_targetLocation, @"ENC_ROOT", manx.CountryCode, manx.CellName, manx.EDTN.ToString())
                : Path.Combine(_targetLocation, @"ENC_ROOT", manx.CountryCode, manx.CellName, manx.EDTN.ToString(), manx.UPDN.ToString());


            if (!Directory.Exists(outputDir))
                Directory.CreateDirectory(outputDir);

            foreach (var sourceFile in manx.Files)
            {
                // Only the file name is kept, so sources with the same name in one output folder
                // leave the last one copied.
                var targetFile = Path.Combine(outputDir, Path.GetFileName(sourceFile));
                await CopyFileAsync(sourceFile, targetFile).ConfigureAwait(false);
            }
        }

        private async Task CopyFileAsync(string from, string to)
        {
            var directory = Path.GetDirectoryName(to);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            // FileMode.Create replaces any file already at the target.
            using (var ifs = new FileStream(from, FileMode.Open, FileAccess.Read))
            using (var ofs = new FileStream(to, FileMode.Create, FileAccess.Write))
                await ifs.CopyToAsync(ofs);
        }

        /// <summary>
        /// Builds the catalogue from the copied versions only, and wraps any failure in
        /// ExchangeSetCreationException.
        /// </summary>
        private void CreateCat031File(List<CellXmlManifests> copiedCells)
        {
            try
            {
                var path = Path.Combine(_targetLocation, @"ENC_ROOT", @"CATALOG.031");
                var cat = new Catalog031();
                cat.Make(path, copiedCells, TheCatalogue, this.FormatOptions);
                _record.LogMetaFile(path);
            }
            catch (Exception e)
            {
                throw new ExchangeSetCreationException("Couldn't make Catalog.031", e);
            }
        }

        private void CreateSerialEncFile()
        {
            try
            {
                // The file name comes from SerialENC, which is given the set Type. Failures are
                // wrapped.
                var senc = new SerialENC(TheCatalogue, this.Type);
                var path = senc.FileName(_targetLocation);
                senc.Write(path);
                _record.LogMetaFile(path);
            }
            catch (Exception e)
            {
                throw new ExchangeSetCreationException("Couldn't make SERIAL.ENC/AIO", e);
            }
        }

        private void CreatePermitFiles()
        {
            try
            {
                if (_permits.Any())
                {
                    foreach (var p in _permits)
                    {
                        // A permit with no text is logged and skipped, so it gets neither a full
                        // nor a partial file.
                        if(string.IsNullOrEmpty(p.PermitTxt))
                        {
                            _record.LogPermit(p.Name,@"No permits provided by server");
                            continue;
                        }

                        // The permit name is upper-cased and made valid as a file name to form its
                        // folder under Permits/Full.
                        var permitDir = Path.Combine(_targetLocation, @"Permits", @"Full", IoHelper.MakeValidFileName(p.Name.ToUpperInvariant()));
                        Directory.CreateDirectory(permitDir);
                        File.WriteAllText(Path.Combine(permitDir, @"PERMIT.TXT"), p.PermitTxt);
                        _record.LogPermit(p.Name, @"Full PERMIT.TXT file created");

                        if (ExportPartialPermits)
                        {
                            // The partial permit keeps only cell permits for cells added to this
                            // builder, including cells whose versions were not copied, and it
                            // reuses the original modified date.
                            var includedCells = AllCellManxes.Select(m => m.CellName).Distinct();

                            //Now find out which cells have been included in our manx set
                            var partialPermitDir = Path.Combine(_targetLocation, @"Permits", @"Partial", IoHelper.MakeValidFileName(p.Name.ToUpperInvariant()));
                            var origPermits = Core.S63.PermitFile.Parse(p.PermitTxt);
                            var partialPermitsList = origPermits.CellPermits.Where(perm => includedCells.Contains(perm.Permit.CellName));
                            var partialPermit = new Core.S63.PermitFile(origPermits.PermitModifiedDate, partialPermitsList);
                            Directory.CreateDirectory(partialPermitDir);

                            File.WriteAllText(Path.Combine(partialPermitDir, @"PERMIT.TXT"), partialPermit.GetPermitTxt());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new ExchangeSetCreationException("Couldn't export permits", e);
            }
        }


        /// <summary>
        /// README.TXT goes under ENC_ROOT and PRODUCTS.TXT under INFO, and each folder is created
        /// if needed.
        /// </summary>
        private void CopySupplementaryFiles()
        {
            CopySupplementaryFile("Readme.txt", @"ENC_ROOT/README.TXT");
            CopySupplementaryFile("Products.txt", @"INFO/PRODUCTS.TXT");
        }

        private void CopySupplementaryFile(string supplementName, string target)
        {
            try
            {
                var output = Path.Combine(_targetLocation, target);
                Directory.CreateDirectory(Path.GetDirectoryName(output));

                // A missing supplement is raised as FileNotFoundException and then wrapped like
                // any other failure here.
                if (!SupplementsStore.HasSupplement(supplementName))
                    throw new FileNotFoundException("Could not find supplement " + supplementName);

                var fs = SupplementsStore.GetSupplement(supplementName);
                using (var ofs = File.OpenWrite(output))
                    fs.CopyTo(ofs);
            }
            catch (Exception e)
            {
                throw new ExchangeSetCreationException("Could not copy " + supplementName + " to " + target, e);
            }
        }

        /// <summary>
        /// Compares the target's root with each ready drive's name, ignoring case. If no drive
        /// matches, the check passes. Otherwise free space must be strictly greater than the
        /// estimated size.
        /// </summary>
        private bool DoesTargetDriveHaveEnoughSpace()
        {
            DirectoryInfo di = new DirectoryInfo(_targetLocation);

            long? driveFreeSpaceInBytes = null;

            string DriveNameToFind = di.Root.ToString();

            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(drive => drive.IsReady))
            {
                if (string.Compare(drive.Name, DriveNameToFind, StringComparison.InvariantCultureIgnoreCase) == 0)
                    driveFreeSpaceInBytes = drive.TotalFreeSpace;
            }

            return (driveFreeSpaceInBytes == null) || driveFreeSpaceInBytes > CalculateExchangeSetSize();
        }

        private long CalculateExchangeSetSize()
        {
            // 20971520 is 20 × 1024 × 1024 bytes.
            long encryptedCatSize = 20971520; // A 20Mb reserve for installer replaceable files (SERIAL.ENC, IHO.CRT etc)

            // Reads each source file's length from disk, so a missing file throws here.
            return AllCellManxes.SelectMany(ms => ms.ManxesInCell).SelectMany(m => m.Files).Select(s => new FileInfo(s).Length).Sum() + encryptedCatSize;
        }

    }
}
