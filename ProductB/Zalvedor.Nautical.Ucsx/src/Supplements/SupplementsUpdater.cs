/*
 * Keeps a record, in supplements.xml inside a given folder, of the week number at which each
 * supplement was last updated, and separately fetches changed supplements from the server.
 * SupplementsDirectory holds the record in memory, loads it once when constructed, and rewrites
 * the whole XML file through IFileSystem after every Update or Remove. SupplementsUpdater makes
 * two server calls: a check against the held week number, then a download only when the check
 * reports a change. The downloaded body and the new week number are handed together to the
 * SupplementsStore.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Zalvedor.Nautical.Ucsx.Model;
using Zalvedor.Nautical.Ucsx.Security;
using Zalvedor.Nautical.Ucsx.Store;
using System.IO;
using Zalvedor.Nautical.FrameworkExt;
using System.Collections;
using Zalvedor.Nautical.Ucsx.Client;

namespace Zalvedor.Nautical.Ucsx.Supplements
{
    class SupplementsDirectory
    {
        /// <summary>
        /// Maps a supplement name to the week number last recorded for it; names passed through
        /// Update are upper-cased before use as keys.
        /// </summary>
        Dictionary<String, WeekNumber> _lastUpdatedSupplements;
        String _filePath;
        private readonly IFileSystem _fileSystem;

        public IEnumerable<String> AllSupplements => _lastUpdatedSupplements.Keys;

        /// <summary>
        /// Loading happens here, so a missing file is created on disk as soon as the directory
        /// object is constructed.
        /// </summary>
        public SupplementsDirectory(String folder, IFileSystem fileSystem) {
            _filePath = Path.Combine(folder, "supplements.xml");
            _fileSystem = fileSystem;
            Load();
        }

        public Boolean Contains(String supplementName) {
            String normalized = NormalizeSupplementName(supplementName);
            return _lastUpdatedSupplements.ContainsKey(normalized);
        }

        public void Update(String supplementName, WeekNumber weekNumber) {
            String normalized = NormalizeSupplementName(supplementName);
            // An existing entry is overwritten, so each supplement keeps only its latest week
            // number; the Save below then rewrites the entire file.
            if (_lastUpdatedSupplements.ContainsKey(normalized)) {
                _lastUpdatedSupplements[normalized] = weekNumber;
            } else {
                _lastUpdatedSupplements.Add(normalized, weekNumber);
            }

            Save();
        }

        /// <summary>
        /// Returns null for a name that has no record, so callers must handle null rather than
        /// expect an exception.
        /// </summary>
        public WeekNumber LastUpdated(String supplementName) {
            String normalized = NormalizeSupplementName(supplementName);
            if (_lastUpdatedSupplements.ContainsKey(normalized)) {
                return _lastUpdatedSupplements[normalized];
            } else {
                return null;
            }
        }

        public void Remove(String supplementName) {
            String normalized = NormalizeSupplementName(supplementName);
            if (_lastUpdatedSupplements.ContainsKey(normalized)) {
                _lastUpdatedSupplements.Remove(normalized);
            }
            // Save runs even when the name was absent, so the file is rewritten with unchanged
            // content.
            Save();
        }

        private String NormalizeSupplementName(String supplementName) {
            // Upper-casing makes "abc" and "Abc" the same key; a null name throws
            // NullReferenceException here.
            return supplementName.ToUpper();
        }

        private void Load() {
            if (_fileSystem.FileExists(_filePath)) {
                using (var stream = _fileSystem.OpenRead(_filePath)) {
                    XElement root = XElement.Load(stream);
                    FromXml(root);
                }
            } else {
                _lastUpdatedSupplements = new Dictionary<String, WeekNumber>();
                // Writing the empty record at once means the next Load finds a file to parse.
                Save();
            }
        }

        private void Save() {
            var root = ToXml();
            _fileSystem.WriteXml(root, _filePath);
        }

        private XElement ToXml() {
            // The layout is a Supplements root holding one Supplement element per entry, each with
            // Name and WeekNumber children.
            XElement root = new XElement("Supplements");

            foreach(var item in _lastUpdatedSupplements) {
                XElement supplement = new XElement("Supplement");
                supplement.Add(new XElement("Name", item.Key));
                supplement.Add(new XElement("WeekNumber", item.Value.ToString()));
                root.Add(supplement);
            }

            return root;
        }

        private void FromXml(XElement rootEl) {
            // Replaces the whole map, so entries from a previous load are not kept; a Supplement
            // without a Name or WeekNumber child throws on Value, and a repeated name makes Add
            // throw.
            _lastUpdatedSupplements = new Dictionary<string, WeekNumber>();
            foreach (var supplement in rootEl.Elements("Supplement")) {
                String name = supplement.Element("Name").Value;
                // The week number text is parsed with '/' as its separator.
                WeekNumber weekNumber = WeekNumber.Parse(supplement.Element("WeekNumber").Value, '/');
                _lastUpdatedSupplements.Add(name, weekNumber);
            }
        }
    }

    public class SupplementsUpdater
    {
        private readonly UcsClient _client;

        public SupplementsUpdater(UcsClient client) {
            _client = client;
        }

        /// <summary>
        /// Uses the week number the store currently holds as the basis for the change check.
        /// </summary>
        public async Task<Boolean> UpdateSupplementsAsync(SupplementsStore store, String supplementName) {
            WeekNumber heldWeekNumber = store.GetHeldWeekNumber(supplementName);
            return await UpdateSupplementsAsync(store, supplementName, heldWeekNumber);
        }

        public async Task<Boolean> UpdateSupplementsAsync(SupplementsStore store, String supplementName, WeekNumber heldWeekNumber) {

            WeekNumber newWeekNumber;

            // The check goes first so that no download happens when the server reports nothing new
            // for the held week.
            using (IUcsResponse hashResp = await _client.Channel.ExecuteAsync(ServerMethods.CheckSupplement(store.Provider, supplementName, heldWeekNumber), CancellationToken.None).ConfigureAwait(false)) {
                hashResp.EnsureSuccess();

                // A 304 or 204 from the check means there is nothing to fetch, and false tells the
                // caller that the store is unchanged.
                if (hashResp.StatusCode == HttpStatusCode.NotModified || hashResp.StatusCode == HttpStatusCode.NoContent)
                {
                    return false;
                }

                // The new week number is copied out here because the check response is disposed at
                // the end of this block.
                newWeekNumber = hashResp.WeekNumber;
            }

            // The download request carries the same held week number that the check used.
            using (IUcsResponse resp = await _client.Channel.ExecuteAsync(ServerMethods.GetSupplement(store.Provider, supplementName, heldWeekNumber), CancellationToken.None).ConfigureAwait(false)) {
                resp.EnsureSuccess();

                using (MemoryStream ms = new MemoryStream()) {
                    await resp.ReadResponseToStreamAsync(ms, CancellationToken.None, new Progress<RequestProgress>()).ConfigureAwait(false);
                    // Copying leaves the buffer positioned at its end, so it is rewound before the
                    // store reads it.
                    ms.Seek(0, SeekOrigin.Begin);
                    store.StoreSupplement(supplementName, newWeekNumber, ms);
                }

                return true;
            }
        }
    }
}
