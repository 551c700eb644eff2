namespace Zalvedor.Nautical.Ucsx.CellCatalogue
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    using Collections;
    using Model;
    using UnitOfSale = CataloguePricing.UnitOfSale;

    /// <summary>
    /// The UK catalogue is a listing of all HO charts available, along with their unit of sale and pricing details
    /// </summary>
    public class Catalogue : ICatalogue
    {
        private SpatiallyIndexedCellCollection _spatialCells;

        /// <summary>
        /// The Date/Time of the catalogue. The current elements of the catalogue are at this date,
        /// no future updates of time period before this date should be applied to a catalogue at this date.
        /// </summary>
        public DateTime UpdateDate { get; private set; }

        /// <summary>
        /// The week identifier of the catalogue. 
        /// </summary>
        /// <remarks>For AVCS catalogues this is the "AVCS Week"</remarks>
        public WeekNumber WeekNumber { get; set;  }

        /// <summary>
        /// Gets a value indicating whether this instance is a standalone catalogue for a local outline.
        /// </summary>
        /// <remarks>This means the catalogue cannot be updated through downloads from a server, and must be updated manually.
        /// Further standalone catalogues will be issued.
        /// </remarks>
        public bool IsLocalOutline { get; private set; }

        /// <summary>
        /// The Units of Sale in the catalogue, not the prices.
        /// </summary>
        /// <remarks>A Unit of Sale can contain multiple Cells, Cells not not for sale, and Cells without Pricing</remarks>
        public List<UnitOfSale> UnitsOfSale { get; private set; }

        private Dictionary<string, ICell> _cellsByName = new Dictionary<string, ICell>();

        /// <summary>
        /// Read a catalogue from a stream, expects the stream to be a valid Catalogue XML document.
        /// It will block until the document is complete.
        /// </summary>
        /// <param name="stream">The data stream of the catalogue to read</param>
        /// <returns>the newly loaded catalogue</returns>
        public static Catalogue ReadXml(Stream stream)
        {
            return ReadXml(XmlReader.Create(new StreamReader(stream, System.Text.Encoding.UTF8), 
                                            new XmlReaderSettings { IgnoreWhitespace=true}));
        }
        /// <summary>
        /// Read a catalogue from an XML string.
        /// The string is expected to be a valid Catalogue XML document.
        /// </summary>
        /// <param name="xml">The XML string containing the catalogue document</param>
        /// <returns>the newly loaded catalogue</returns>
        public static Catalogue ReadXml(string xml)
        {
            return ReadXml(XmlReader.Create(new StringReader(xml), 
                                            new XmlReaderSettings { IgnoreWhitespace=true}));
        }

        /// <summary>
        /// Read a catalogue from a Uri.
        /// The uri string is expected to be a valid Catalogue URI which can be read by <see cref="System.Xml.XmlReader"/>.
        /// </summary>
        /// <param name="uri">The URI of the catalogue to read</param>
        /// <returns>the newly loaded catalogue</returns>
        public static Catalogue ReadXml(Uri uri)
        {
            return ReadXml(XmlReader.Create(uri.AbsoluteUri, 
                                            new XmlReaderSettings { IgnoreWhitespace=true}));
        }

        /// <summary>
        /// Top-level elements may appear in any order, and unknown elements are skipped one node at
        /// a time. XNode.ReadFrom moves the reader past each element, so the loop never rereads it.
        /// </summary>
        private static Catalogue ReadXml(XmlReader rdr)
        {           
            rdr.MoveToContent();

            var cat = new Catalogue();

            var cells = new List<ICell>();
            while (!rdr.EOF)
            {
                if (rdr.IsStartElement("Update")) 
                {
                    ReadUpdateElement(cat, rdr);
                } 
                else if (rdr.IsStartElement("Provider")) 
                {
                    ReadProviderElement(cat, rdr);
                }
                else if (rdr.IsStartElement("Cell")) 
                {
                    // Cells are read with the Provider already loaded, so the Provider element has
                    // to come before any Cell element.
                    var cell = ReadCell(cat, rdr);
                    cells.Add(cell);

                    // Dictionary.Add throws on a duplicate cell name, so a catalogue with a
                    // repeated name fails to load.
                    cat._cellsByName.Add(cell.Name, cell);
                }
                else if (rdr.IsStartElement("Prices"))
                {
                    var pricesElement = (XElement) XNode.ReadFrom(rdr);
                    // The Prices element supplies both the units-of-sale list and the pricing
                    // table.
                    cat.UnitsOfSale = ReadUnitsOfSale(pricesElement);
                    cat.Pricing = ReadPricing(pricesElement);
                }
                else if (rdr.IsStartElement("Replacements"))
                {
                    cat.Replacements = ReadReplacements(rdr);
                }
                else
                {
                    rdr.Read();
                }
            }

            cat._cells = cells;  

            return cat;
        }

        private static void ReadProviderElement(Catalogue cat, XmlReader rdr)
        {
            var xe = (XElement) XNode.ReadFrom(rdr);
            cat.Provider = Model.Provider.ReadProviderElement(xe);
        }

        private static void ReadUpdateElement(Catalogue cat, XmlReader rdr) 
        {
            var xe = (XElement) XNode.ReadFrom(rdr);
            cat.IsLocalOutline = xe.Element("Outline") != null;
            // The To timestamp is read as UTC in the form yyyyMMddTHHmmss, for example
            // 20240107T000000.
            cat.UpdateDate = DateTime.ParseExact(xe.Element("To").Value, "yyyyMMddTHHmmss", 
                System.Globalization.CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal).ToUniversalTime();

            var weekElement = xe.Element("Week");
            if (weekElement != null)
            {
                cat.WeekNumber = WeekNumber.Parse(weekElement.Value, '/');
            }
            else
            {
                // With no Week element, the week is worked out from the update date.
                cat.WeekNumber = new WeekNumber(cat.UpdateDate);
            }
        }   

        private static ICell ReadCell(Catalogue cat, XmlReader rdr)
        {
            return Cell.ReadCatalogueElement(cat.Provider, rdr);
        }

        private static List<UnitOfSale> ReadUnitsOfSale(XElement xe)
        {
            return xe.Elements("Price").Select(price => new UnitOfSale(price)).ToList();
        }

        private static CataloguePricing.Pricing ReadPricing(XElement xe)
        {
            return new CataloguePricing.Pricing(xe);
        }

        private static Replacements ReadReplacements(XmlReader rdr)
        {
            var xe = (XElement)XNode.ReadFrom(rdr);
            return new Replacements(xe);
        }

        /// <summary>
        /// The data provider of this catalogue.
        /// </summary>
        public IProvider Provider { get; private set; }

        /// <summary>
        /// A spatially indexed collection of cells
        /// </summary>
        /// <remarks>Constructed on demand as is currently not used very often</remarks>
        public SpatiallyIndexedCellCollection IndexedCells
        {
            get
            {
                // The index is built on first use and cached, so cells added to the list later are
                // not indexed.
                if (this._spatialCells == null)
                {
                    this._spatialCells = new SpatiallyIndexedCellCollection(this._cells);
                }

                return this._spatialCells;
            }
        }

        /// <summary>
        /// Collection of all cells in the catalogue
        /// </summary>
        public IList<ICell> Cells => this._cells;

        private List<ICell> _cells;

        /// <summary>
        /// Get a cell by name (string name, aka ENCName)
        /// </summary>
        /// <param name="name">The name of the cell to look for</param>
        /// <returns>The cell, or null if not present</returns>
        public ICell GetCell(string name)
        {
            // Returns null when the name is not present, where the indexer would throw.
            if (this._cellsByName.ContainsKey(name))
            {
                return this._cellsByName[name];
            }

            return null;
        }

        /// <summary>
        /// The pricing information of the catalogue
        /// </summary>
        /// <remarks>Currently this is only the normal (RRP) pricing, not any future prices or promotions</remarks>
        public CataloguePricing.Pricing Pricing { get; private set; } = new CataloguePricing.Pricing();

        public Replacements Replacements { get; set; } = new Replacements();
    }
}
