/*
 * Reads an ISO 8211 catalogue file in one pass. The constructor keeps the reader's descriptive
 * record and drains every data record into memory. GetCatalogueEntries later wraps each stored
 * record as a catalogue entry.
 */
using System.Collections.Generic;
using Zalvedor.Iso8211;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Importing
{
    public class Catalog031Reader
    {
        private readonly DataDescriptiveRecord _dataDescriptiveRecord;
        public DataDescriptiveRecord DataDescriptiveRecord { get { return _dataDescriptiveRecord; } }

        private readonly List<DataRecord> _catalogueEntryRecords = new List<DataRecord>();

        public Catalog031Reader(Iso8211Reader reader)
        {
            _dataDescriptiveRecord = reader.DataDescriptiveRecord;

            // A null record from the reader marks the end of the data; everything before it is
            // buffered here, so the reader is exhausted once construction returns.
            while (true)
            {
                var dataRecord = reader.ReadDataRecord();
                if (dataRecord == null)
                    break;

                _catalogueEntryRecords.Add(dataRecord);
            }
        }

        /// <summary>
        /// Builds new wrappers in file order on each call; an empty catalogue gives an empty list.
        /// </summary>
        internal List<Catalog031Record> GetCatalogueEntries()
        {
            var entries = new List<Catalog031Record>();

            foreach (var record in _catalogueEntryRecords)
            {
                entries.Add(new Catalog031Record(record));
            }

            return entries;
        }
    }
}
