/*
 * Brings a provider's stored catalogue up to date, either from the server or from a local .zip or
 * .xml file. Each path yields a stream that ProcessReceivedUpdate checks for provider and date
 * continuity with the store. It then saves the stream as a whole catalogue or, for an XDT
 * document, saves the stored catalogue with the transform applied. A static semaphore shared by
 * every instance serialises that check-and-save step. ProviderFromFile tells which provider a file
 * belongs to from its name or, for timestamp-named files, from its content.
 */
namespace Zalvedor.Nautical.Ucsx.CellCatalogue
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Linq;

    using Zalvedor.Nautical.Ucsx.Client;
    using Zalvedor.Nautical.Ucsx.Store;
    using Zalvedor.Xdt;

    /// <summary>
    /// Provides a simple wrapper to download catalogues from an AVCS server
    /// </summary>
    public class CatalogueUpdater
    {
        public enum UpdateStatus
        {
            Unknown,
            UpdateAvailable,
            UpToDate
        }

        private readonly UcsClient _client;

        public CatalogueUpdater(UcsClient client)
        {
            this._client = client;
        }

        /// <summary>
        /// Create a new instance of CatalogueUpdater, using the default HttpMessageHandler.
        /// </summary>
        public CatalogueUpdater()
        {
            this._client = null;
        }

        /// <summary>
        /// Count of 1 across all instances, so two updates never interleave reading the store's
        /// date with saving, which would let both pass the date check.
        /// </summary>
        private static readonly SemaphoreSlim _catLock = new SemaphoreSlim(1);

        public async Task<bool> UpdateCatalogueAsync(CatalogueStore store, Guid provider)
        {
            // Only an instance built with a UcsClient can download; the parameterless constructor
            // leaves the client null, so this throws.
            if (this._client == null)
            {
                throw new NullReferenceException("Client cannot be null");
            }

            // Sent to the server as the date already held, and passed on as fromDate so processing
            // can reject the update if the store's date changed while downloading.
            var currentHaveDate = store.CatalogueDateForUpdate(provider);

            using var resp = await this._client.Channel.ExecuteAsync(
                                ServerMethods.CatalogGet(provider, currentHaveDate),
                                CancellationToken.None)
                                .ConfigureAwait(false);

            resp.EnsureSuccess();
            // NotModified means nothing newer is available, so nothing is read or saved and false
            // is returned.
            if (resp.StatusCode == HttpStatusCode.NotModified)
            {
                return false;
            }

            // The body is read before the lock is taken, so the lock covers only processing.
            await resp.ReadResponseAsync(CancellationToken.None, new Progress<RequestProgress>()).ConfigureAwait(false);

            try
            {
                await _catLock.WaitAsync();
                await this.ProcessReceivedUpdate(store, provider, await resp.GetUnzippedBody(), currentHaveDate)
                            .ConfigureAwait(false);
            }
            finally
            {
                _catLock.Release();
            }

            return true;
        }

        private async Task ProcessReceivedUpdate(CatalogueStore store, Guid provider, Stream stream, DateTime? fromDate)
        {
            // Task.Run keeps the synchronous XML parsing and file work off the caller's thread.
            await Task.Run(() =>
            {
                var isXdt = false;
                DateTime? toDate = null;
                using (var xr = XmlReader.Create(stream))
                {
                    xr.MoveToContent();
                    var xmlns = xr.GetAttribute("xmlns:xdt");
                    // An xmlns:xdt attribute on the root equal to the XDT namespace marks a
                    // transform to apply to the stored catalogue rather than a full catalogue.
                    isXdt = xmlns != default && xmlns == "http://schemas.microsoft.com/XML-Document-Transform";
                    
                    CheckUpdateProvider(provider, xr);

                    if (isXdt)
                    {
                        CheckFromDate(store, provider, xr);
                    }

                    // Takes the To value of the first Update element as the update's end date;
                    // without one, toDate stays null.
                    while (!xr.EOF)
                    {
                        if (xr.IsStartElement("Update"))
                        {
                            var xe = (XElement)XNode.ReadFrom(xr);
                            var z = DateTime.ParseExact(
                                       xe.Element("To").Value,
                                       "yyyyMMddTHHmmss",
                                       System.Globalization.CultureInfo.InvariantCulture,
                                       DateTimeStyles.AssumeUniversal);

                            toDate = z.ToUniversalTime();
                            break;
                        }
                        else
                        {
                            xr.Read();
                        }
                    }
                }

                // Read again under the lock; a store at time T accepts only an update from T to a
                // time after T. With no stored catalogue both from dates are null, so the first
                // check passes and the lifted comparisons with a non-null toDate are false.
                var cur_cat_date = store.CatalogueDateForUpdate(provider);
                //check that the date of the update matches the current date
                if (fromDate != cur_cat_date)
                {
                    throw new InvalidDataException($"Catalogue ({fromDate:u} to {toDate:u}) is not valid for the current catalogue ({cur_cat_date:u}) - Unexpected current date");
                }

                if (cur_cat_date == toDate)
                {
                    throw new InvalidDataException($"Catalogue ({fromDate:u} to {toDate:u}) is not valid for the current catalogue ({cur_cat_date:u}) - Same as current");
                }

                if (cur_cat_date >= toDate)
                {
                    throw new InvalidDataException($"Catalogue ({fromDate:u} to {toDate:u}) is not valid for the current catalogue ({cur_cat_date:u}) - Existing date is newer");
                }

                // XmlReader.Create leaves the stream open by default, so it can be rewound here
                // for the transform or save, which need it from the start.
                stream.Position = 0;

                if (isXdt)
                {
                    XmlDocument finalDoc = null;
                    // The transform is applied to the catalogue currently in the store, and the
                    // merged document replaces it.
                    using (Stream existing = store.ReadCatalogue(provider)) {
                        finalDoc = XdtTransformer.Apply(existing, stream);
                    }

                    if (finalDoc == null)
                    {
                        throw new InvalidOperationException("Output of transformation was null");
                    }

                    using (var fStream = new MemoryStream())
                    {
                        finalDoc.Save(fStream);
                        // Rewound so SaveCatalogue reads the saved document from its start.
                        fStream.Position = 0;
                        store.SaveCatalogue(provider, fStream);
                    }
                }
                else
                {
                    store.SaveCatalogue(provider, stream);
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// For a .zip, the first entry ending in .xml is copied into a MemoryStream, which stays
        /// usable after the archive and file are disposed and can be rewound; any other extension
        /// is opened directly.
        /// </summary>
        private static Stream OpenReadZipOrXml(string path)
        {
            if (Path.GetExtension(path).Equals(".zip", StringComparison.InvariantCultureIgnoreCase))
            {
                using (var zipFileStream = File.OpenRead(path))
                using (var archive = new ZipArchive(zipFileStream))
                {
                    var entry = archive.Entries.Where(e => e.Name.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                    var msX = new MemoryStream((int)entry.Length);
                    using (var xmlFileStream = entry.Open())
                    {
                        xmlFileStream.CopyTo(msX);
                        msX.Seek(0, SeekOrigin.Begin);
                        return msX;
                    }
                }
            }
            else
            {
                return File.OpenRead(path);
            }
        }

        /// <summary>
        /// A transform names its provider in the root's ProviderId; a full catalogue is parsed with
        /// Catalogue.ReadXml and its provider's Guid used. A transform without ProviderId throws
        /// FormatException. The finally rewinds the stream on every path, including exceptions, so
        /// the caller reads it from the start.
        /// </summary>
        private static Guid GetProviderFromStream(Stream stream)
        {
            try
            {
                var isXdt = false;
                using (var xr = XmlReader.Create(stream))
                {
                    xr.MoveToContent();
                    var xmlns = xr.GetAttribute("xmlns:xdt");
                    isXdt = xmlns != default && xmlns == "http://schemas.microsoft.com/XML-Document-Transform";

                    if (isXdt)
                    {
                        var providerAtttr = xr.GetAttribute("ProviderId");
                        if (!string.IsNullOrWhiteSpace(providerAtttr))
                        {
                            return new Guid(providerAtttr);
                        }
                    }
                }

                if (!isXdt)
                {
                    // The reader has advanced the stream, so it is rewound before the full parse.
                    stream.Position = 0;
                    var cat = Catalogue.ReadXml(stream);
                    return cat.Provider.Guid;
                }

                throw new FormatException("Cannot read provider for catalogue update");
            }
            finally
            {
                stream.Position = 0;
            }
        }

        /// <summary>
        /// The provider comes from the file's content and the from date from the store, read before
        /// the lock; processing rejects the file if that date changed meanwhile, and an XDT
        /// FromDate attribute is still checked against the store.
        /// </summary>
        public async Task UpdateCatalogFromFile(CatalogueStore store, string path)
        {
            await Task.Run(async () =>
            {
                using (var stream = OpenReadZipOrXml(path))
                {
                    var provider = GetProviderFromStream(stream);

                    try
                    {
                        await _catLock.WaitAsync();
                        await this.ProcessReceivedUpdate(store, provider, stream, store.CatalogueDateForUpdate(provider))
                                    .ConfigureAwait(false);
                    }
                    finally
                    {
                        _catLock.Release();
                    }
                }
            });
        }

        private static void CheckUpdateProvider(Guid provider, XmlReader xr)
        {
            // A missing or blank ProviderId is accepted; text that isn't a GUID makes the Guid
            // constructor throw FormatException.
            var providerAtttr = xr.GetAttribute("ProviderId");
            if (!string.IsNullOrWhiteSpace(providerAtttr))
            {
                var updProvider = new Guid(providerAtttr);
                if (updProvider != provider)
                {
                    throw new FormatException("Provider of update does not match");
                }
            }
        }

        private static void CheckFromDate(CatalogueStore store, Guid provider, XmlReader xr) 
        {
            // FromDate is optional; when present, the store must hold a date for the provider and
            // it must equal FromDate parsed as UTC.
            var fromDateAttr = xr.GetAttribute("FromDate") ;
            if (string.IsNullOrWhiteSpace(fromDateAttr))
            {
                return;
            }

            var haveCatDate = store.CatalogueDateForUpdate(provider);
            if (haveCatDate == null)
            {
                throw new InvalidDataException("Cannot apply update as do not have current date for catalogue");
            }

            var fromDate = DateTime.ParseExact(
                                        fromDateAttr, 
                                        "yyyyMMddTHHmmss",
                                        System.Globalization.CultureInfo.InvariantCulture,
                                        DateTimeStyles.AssumeUniversal)
                                    .ToUniversalTime();

            if (fromDate != haveCatDate)
            {
                throw new InvalidDataException(
                    $"Catalogue update (from {fromDate.ToString("u", CultureInfo.InvariantCulture)}) is not valid " +
                    $"for the current catalogue ({haveCatDate:u}) - Unexpected current date");
            }
        }

        /// <summary>
        /// Only .zip and .xml files are considered. A name of a 36-character GUID followed by
        /// .catalog returns that GUID if Providers recognises it, else null; a name that parses as
        /// a yyyyMMddTHHmmss timestamp is opened and its provider read from content; other names
        /// give null.
        /// </summary>
        public static Guid? ProviderFromFile(string path)
        {
            var fileExt = Path.GetExtension(path);
            if (fileExt.Equals(".zip", StringComparison.InvariantCultureIgnoreCase) ||
                fileExt.Equals(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                var fileName = Path.GetFileNameWithoutExtension(path);
                if (fileName.EndsWith(".catalog"))
                { 
                    // Takes the text before the first .catalog, so a prefix of any other length
                    // falls through to the final null.
                    var guidName = fileName.Substring(0, fileName.IndexOf(".catalog"));
                    if (guidName.Length == 36)
                    {
                        // 36 characters that aren't a valid GUID make the constructor throw
                        // FormatException.
                        var guid = new Guid(guidName);
                        if (Providers.IsRecognised(guid))
                        {
                            return guid;
                        }

                        return null;
                    }
                }
                else 
                { 
                    //Not an aggregated Catalog.xml, is there another way we can check?
                    if (!DateTime.TryParseExact(
                            fileName, 
                            "yyyyMMddTHHmmss",
                            System.Globalization.CultureInfo.InvariantCulture,
                            DateTimeStyles.AssumeUniversal, 
                            out var _))
                    {
                        return null;
                    }

                    using (var stream = OpenReadZipOrXml(path))
                    {
                        return GetProviderFromStream(stream);
                    }
                }
            }

            return null;
        }
    }
}
