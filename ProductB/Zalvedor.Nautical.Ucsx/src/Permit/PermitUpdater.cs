/*
 * Keeps a provider's permits in a PermitStore in step with a permit directory. Online,
 * UpdatePermitsAsync asks the server for the directory since the last stored update.
 * ProcessReceivedUpdate then downloads each new or changed permit through UpdatePermitAsync,
 * removes permits no longer listed, and saves the new directory. A download can be resumed,
 * because a working file is kept with a two-line ".dlinfo" sidecar holding the expected MD5 and
 * length, and the file is imported only when its hash matches. Offline, UpdatePermitsFromCPF reads
 * the directory and permit texts from a zip archive instead.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

using Zalvedor.Core.S63;

using System.IO;
using Zalvedor.Nautical.FrameworkExt.Extensions;
using Zalvedor.Nautical.Ucsx.Client;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Zalvedor.Nautical.Ucsx.Store;
using System.IO.Compression;
using System.Linq;

namespace Zalvedor.Nautical.Ucsx.Permit
{
    public class PermitUpdater
    {
        /// <summary>
        /// Null for the offline updater, and UpdatePermitsAsync refuses to run in that case.
        /// </summary>
        private readonly UcsClient _client;

        public PermitUpdater(UcsClient client)
        {
            _client = client;
        }

        /// <summary>
        /// lastmod is null when the store has no directory for this provider yet. A NotModified or
        /// NoContent reply returns false without touching the store; otherwise the unzipped body is
        /// treated as the new directory.
        /// </summary>
        public async Task<bool> UpdatePermitsAsync(PermitStore store, Guid provider)
        {
            if (null == _client)
            {
                throw new InvalidOperationException("Cannot update permits online using an Offline Updater");
            }

            DateTime? lastmod = store.GetPermitDirectory( provider )?.LastUpdate;

            using (IUcsResponse resp = await _client.Channel.ExecuteAsync( ServerMethods.PermitsGetInfo(provider, lastmod, store.AllVesselPermits) ).ConfigureAwait( false ))
            {
                resp.EnsureSuccess();
                if (resp.StatusCode == HttpStatusCode.NotModified ||
                    resp.StatusCode == HttpStatusCode.NoContent)
                {
                    return false;
                }

                await resp.ReadResponseAsync( CancellationToken.None, new Progress<RequestProgress>() ).ConfigureAwait( false );
                return await ProcessReceivedUpdate( store, provider, await resp.GetUnzippedBody() ).ConfigureAwait( false );
            }
        }

        /// <summary>
        /// GetMD5Hash yields uppercase hex and == compares ordinally, so the stored digest must use
        /// the same case to count as a match.
        /// </summary>
        private bool CheckDownloadComplete( FileInfo file, DownloadInfo dlinfo )
        {
            return GetMD5Hash( file ) == dlinfo.Md5;
        }

        /// <summary>
        /// Returns true only when the permit has been imported into the store. The working file is
        /// Root/Working/&lt;provider&gt;/&lt;UserPermit&gt;, and its sidecar has the same path with
        /// a ".dlinfo" extension.
        /// </summary>
        private async Task<bool> UpdatePermitAsync(PermitStore store, Guid provider, PermitMetadata meta )
        {
            string workingDir = Path.Combine( store.RootPath, "Working", provider.ToString() );
            Directory.CreateDirectory( workingDir );

            long fileLength = 0;

            string workingFileName = CombineWithinFolder( workingDir, meta.UserPermit );
            string downloadInfoFileName = Path.ChangeExtension( workingFileName, ".dlinfo" );

            FileInfo workingFile = new FileInfo( workingFileName );
            FileInfo dlInfoFile = new FileInfo( downloadInfoFileName );

            DownloadInfo dlinfo = null;
            // Without a sidecar there is no digest to check a leftover working file against, so it
            // is deleted and the download starts from byte 0.
            if (!dlInfoFile.Exists)
            {
                if (workingFile.Exists)
                {
                    workingFile.Delete();
                }
            }
            else if (workingFile.Exists)
            {
                fileLength = workingFile.Length;
                dlinfo = ReadDownloadInfo( downloadInfoFileName );

                // A malformed sidecar, one without exactly two lines, gives null here. The
                // existing file length is then kept as the resume offset, and the sidecar is
                // rewritten below.
                if (null != dlinfo)
                {
                    // check whether its completed..
                    if (CheckDownloadComplete( workingFile, dlinfo ))
                    {
                        UpdatePermitFromFile( store, provider, meta, workingFileName, downloadInfoFileName );
                        return true;

                    }

                    // mismatch..
                    if (dlinfo.Length > 0 && fileLength> dlinfo.Length)
                    {
                        // File mismatch..
                        workingFile.Delete();
                        dlInfoFile.Delete();
                        dlinfo = null;
                        fileLength = 0;
                    }

                    else if (fileLength == dlinfo.Length)
                    {
                        // incomplete file mismatch
                        workingFile.Delete();
                        dlInfoFile.Delete();
                        dlinfo = null;
                        fileLength = 0;
                    }
                }
            }

            string remoteDigest;
            // The check call is made only to learn the current digest and length. DigestMd5 is
            // preferred, and ContentMd5 is used when it is empty.
            using (IUcsResponse checkresp = await _client.Channel.ExecuteAsync( ServerMethods.PermitsCheck( provider, meta.UserPermit ) ).ConfigureAwait( false ))
            {
                checkresp.EnsureSuccess();
                remoteDigest = checkresp.DigestMd5;
                if (string.IsNullOrEmpty( remoteDigest ))
                {
                    remoteDigest = checkresp.ContentMd5;
                }

                if (null != dlinfo)
                {
                    // check still valid..
                    if (dlinfo.Md5 != remoteDigest)
                    {
                        workingFile.Delete();
                        fileLength = 0;
                    }
                }

                // write download md5.
                File.WriteAllLines( downloadInfoFileName, new string[] { remoteDigest, checkresp.Length.GetValueOrDefault( 0 ).ToString() }, Encoding.ASCII );
            }

            // Re-read so the final hash check uses the digest that was just written.
            dlinfo = ReadDownloadInfo( downloadInfoFileName );
            // fileLength is passed as the number of bytes already held, which is 0 after any
            // discard above.
            using (IUcsResponse getresp = await _client.Channel.ExecuteAsync( ServerMethods.PermitsGet( provider, meta.UserPermit, fileLength ) ).ConfigureAwait( false ))
            {
                getresp.EnsureSuccess();
                Directory.CreateDirectory( workingDir );
                // UserPermit may contain subfolders, which CombineWithinFolder allows, so the
                // file's own directory can differ from workingDir.
                Directory.CreateDirectory( workingFile.DirectoryName );
                using (var fs = File.OpenWrite( workingFileName ))
                {
                    await getresp.ReadResponseToStreamAsync( fs, CancellationToken.None, new Progress<RequestProgress>() ).ConfigureAwait( false );
                }

                // When the hash does not match, both the working file and the sidecar are left in
                // place, and the next run resumes or discards them through the checks above.
                if (CheckDownloadComplete( workingFile, dlinfo ))
                {
                    UpdatePermitFromFile( store, provider, meta, workingFileName, downloadInfoFileName );
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Resolves name against folder and throws if the result lies outside it. For example, with
        /// folder C:\W\p the name "..\q" resolves to C:\W\q, which does not start with "C:\W\p\",
        /// so it throws. The trailing separator stops a sibling such as C:\W\pq from passing, and
        /// the comparison is ordinal, so it is case-sensitive.
        /// </summary>
        private static string CombineWithinFolder( string folder, string name )
        {
            string baseFull = Path.GetFullPath( folder );
            string prefix = baseFull.EndsWith( Path.DirectorySeparatorChar.ToString() ) ? baseFull : baseFull + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath( Path.Combine( baseFull, name ) );
            if (!full.StartsWith( prefix, StringComparison.Ordinal ))
            {
                throw new InvalidDataException( "Invalid permit name " + name );
            }

            return full;
        }

        /// <summary>
        /// The working files are deleted only after parsing and the store update succeed, so a
        /// throw in either step leaves them for a later retry.
        /// </summary>
        private PermitDirectory UpdatePermitFromFile( PermitStore store, Guid provider, PermitMetadata meta, string filePath, string dlInfoPath )
        {
            PermitFile updatedPermit = PermitFile.FromFile( filePath );
            PermitDirectory directory = store.UpdatePermit( provider, meta, updatedPermit ); 
            File.Delete( filePath );
            File.Delete( dlInfoPath );
            return directory;
        }

        /// <summary>
        /// BitConverter gives uppercase pairs joined by dashes, for example bytes 0A FF as "0A-FF",
        /// and removing the dashes gives "0AFF".
        /// </summary>
        private string GetMD5Hash( FileInfo fi )
        {
            string res = "";

            using (FileStream fs = fi.OpenRead())
            {
                res = BitConverter.ToString( MD5.Create().ComputeHash( fs ) ).Replace( "-", "" );
            }

            return res;
        }

        /// <summary>
        /// Returns null unless the file has exactly two lines; Convert.ToInt64 throws if the second
        /// line is not an integer.
        /// </summary>
        private DownloadInfo ReadDownloadInfo( string path )
        {
            string[] lines = File.ReadAllLines( path );
            if (lines.Length != 2)
            {
                return null;
            }

            return new DownloadInfo() { Md5 = lines[0], Length = Convert.ToInt64( lines[1] ) };
        }

        /// <summary>
        /// A missing old directory is replaced by an empty one, so every listed permit counts as
        /// new. A permit is fetched when it is unknown, has an older UpdateDate, or has a different
        /// PermitHash, matched on UserPermit with case-sensitive Equals. Downloads run one at a
        /// time. The new directory is saved only if something changed and no download failed, so
        /// failed permits still differ from the stored metadata and are tried again on the next
        /// run.
        /// </summary>
        private async Task<bool> ProcessReceivedUpdate( PermitStore store, Guid provider, Stream stream )
        {
            PermitDirectory newDirectory = PermitDirectory.ReadXml( stream );
            PermitDirectory oldDirectory = store.GetPermitDirectory(provider);

            if (null == oldDirectory)
            {
                oldDirectory = new PermitDirectory();
            }
            bool updated = false;
            bool failed = false;
            foreach (PermitMetadata meta in newDirectory.Permits)
            {
                PermitMetadata currentMeta = oldDirectory.Permits.FirstOrDefault( p => p.UserPermit.Equals( meta.UserPermit ) );
                if (null == currentMeta || currentMeta.UpdateDate < meta.UpdateDate ||
                    currentMeta.PermitHash != meta.PermitHash)
                {
                    bool permitUpdated = await UpdatePermitAsync( store, provider, meta );
                    updated |= permitUpdated;
                    failed |= !permitUpdated;
                }
            }

            updated |= await RemoveUnusedPermits( store, provider, newDirectory, oldDirectory );

            if (updated && !failed)
            {
                store.UpdateDirectory( provider, newDirectory );
            }

            return updated;
        }

        /// <summary>
        /// Deletes each old permit whose UserPermit has no case-insensitive match in the new
        /// directory, and returns true if any were deleted. A null old directory means there is
        /// nothing to remove.
        /// </summary>
        private static async Task<bool> RemoveUnusedPermits( PermitStore store, Guid provider, PermitDirectory newDirectory, PermitDirectory oldDirectory )
        {
            if (null == oldDirectory)
            {
                // Nothing to remove
                return false;
            }

            bool dirty = false;
            // Mark them deleted
            foreach (PermitMetadata meta in oldDirectory.Permits.Except( newDirectory.Permits, ( o,n )=> o.UserPermit.Equals(n.UserPermit, StringComparison.InvariantCultureIgnoreCase) ))
            {
                await store.DeletePermit( provider, meta.UserPermit);
                dirty = true;
            }

            return dirty;
        }
        #region Offline implementation
        /// <summary>
        /// An updater with no client can only use UpdatePermitsFromCPF; UpdatePermitsAsync throws
        /// InvalidOperationException.
        /// </summary>
        public static PermitUpdater OfflineUpdater( )
        {
            return new PermitUpdater( null );
        }

        /// <summary>
        /// Directory.xml and each "&lt;UserPermit&gt;.txt" entry are looked up case-insensitively.
        /// A missing permit entry throws FileNotFoundException partway through, after earlier
        /// permits have been stored but before the directory is saved. Failures here throw rather
        /// than being counted, so the directory is saved whenever anything changed.
        /// </summary>
        public async Task<bool> UpdatePermitsFromCPF( PermitStore store, string cpfPath, Guid provider )
        {
            PermitDirectory oldDirectory = store.GetPermitDirectory( provider );
            bool updated = false;
            using (var archive = ZipFile.OpenRead( cpfPath ))
            {
                
                ZipArchiveEntry entry = archive.GetEntryIgnoringCase( "Directory.xml" );
                using (Stream directoryStream = entry.Open())
                {
                    PermitDirectory newDirectory = PermitDirectory.ReadXml( directoryStream );
                    foreach(PermitMetadata meta in newDirectory.Permits)
                    {
                        if (ShouldUpdate( oldDirectory, meta ) )
                        {
                            using (Stream permitStream = archive.GetEntryIgnoringCase(meta.UserPermit + ".txt" ).Open())
                            {
                                PermitFile file = PermitFile.FromStream( permitStream);
                                store.UpdatePermit( provider, meta, file );
                                updated = true;
                            }
                        }
                    }

                    updated |= await RemoveUnusedPermits(store, provider, newDirectory, oldDirectory );

                    if (updated)
                    {
                        store.UpdateDirectory( provider, newDirectory );
                    }
                }
            }

            return updated;
        }

        /// <summary>
        /// With no stored directory, every permit is taken. A permit not seen before is taken only
        /// when both its ModifiedDate and UpdateDate are later than DateTime.MinValue. A known
        /// permit, matched with case-sensitive ==, is taken only when its UpdateDate is newer;
        /// unlike the online path, PermitHash is not compared.
        /// </summary>
        private bool ShouldUpdate( PermitDirectory originalDirectory, PermitMetadata potentialUpdateMeta )
        {
            // not found so should be updated
            if (null == originalDirectory)
            {
                return true;
            }

            // Found so update if updated.
            PermitMetadata originalPermitMeta = originalDirectory.Permits.Where( p => p.UserPermit == potentialUpdateMeta.UserPermit ).FirstOrDefault();

            if (null == originalPermitMeta)
            {
                return potentialUpdateMeta.ModifiedDate > DateTime.MinValue && potentialUpdateMeta.UpdateDate > DateTime.MinValue;
            }

            return originalPermitMeta.UpdateDate < potentialUpdateMeta.UpdateDate;
        }
        #endregion

        /// <summary>
        /// Holds the two sidecar lines: the expected digest and the expected length, where 0 means
        /// the length is unknown.
        /// </summary>
        class DownloadInfo
        {
            public string Md5 { get; set; }

            public long Length { get; set; }
        }
    }

    internal static class ZipArchiveExtensions
    {
        /// <summary>
        /// Scans the entries in order and returns the first whose FullName matches, ignoring case.
        /// FullName includes any folder path, so an entry inside a folder does not match a bare
        /// file name. Throws FileNotFoundException instead of returning null.
        /// </summary>
        public static ZipArchiveEntry GetEntryIgnoringCase( this ZipArchive zipArchive, string name )
        {
            foreach (var entry in zipArchive.Entries)
            {
                if (name.Equals( entry.FullName, StringComparison.InvariantCultureIgnoreCase ))
                {
                    return entry;
                }
            }

            throw new FileNotFoundException( "File not found " + name );
        }
    }
}
