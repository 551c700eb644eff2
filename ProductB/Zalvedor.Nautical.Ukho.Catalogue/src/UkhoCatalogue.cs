/*
 * Loads a catalogue XML document, from a stream or a string, into one object. The document's root
 * attribute, its base file metadata, its digital products and its units of sale fill the
 * properties, and then case-insensitive lookup tables are built from catalogue numbers to products
 * and units. The order inside the constructor matters: ParseDigitalProducts sets Type, and the
 * unit-of-sale loop then uses Type to choose which units it indexes, whether sub-units are
 * resolved to products, and whether pro-rata durations are added. GetXml builds a new document
 * from the stored metadata, products and units.
 */
using Zalvedor.Nautical.Ukho.Catalogue;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class UkhoCatalogue
    {
        /// <summary>
        /// Throws KeyNotFoundException for any type that has no entry in the prefix table.
        /// </summary>
        public static string GetFilePrefix(DigitalProductType type)
        {
            return _catalogueFilePrefixes[type];
        }

        private static Dictionary<DigitalProductType, string> _catalogueFilePrefixes = new Dictionary<DigitalProductType, string>
        {
            { DigitalProductType.RadioSignals, "alrsdigital_catalogue" },
            { DigitalProductType.ENC, "avcs_catalogue" },
            { DigitalProductType.ElectronicPublications, "enp_catalogue" },
            { DigitalProductType.ListOfLights, "lol_digital_catalogue" },
            { DigitalProductType.TotalTide, "totaltide_catalogue" }
        };

        public DigitalProductType Type { get; set; }
        public string WeekNumber { get; set; }
        public int Serial { get; set; }
        public string SchemaVersion { get; set; }
        public string FileIdentifier { get; set; }
        public DateTimeOffset DateStamp { get; set; }
        /// <summary>
        /// Kept as raw XML text so that GetXml can parse it and embed it again unchanged.
        /// </summary>
        public string BaseFileMetadataXml { get; set; }
        public List<DigitalProduct> DigitalProducts { get; set; }
        public List<UnitOfSale> UnitsOfSale { get; set; }

        // Week number + Sequence Number + Date
        public string CatalogueKey { get; set; }

        public UkhoCatalogue() { }

        public UkhoCatalogue(Stream catalogueStream) : this(XDocument.Load(catalogueStream))
        {

        }

        public UkhoCatalogue(string catalogueXml) : this(XDocument.Parse(catalogueXml))
        {
            
        }

        public static UkhoCatalogue ReadXml(string xml)
        {
            return new UkhoCatalogue(xml);
        }

        public static UkhoCatalogue ReadStream(Stream s)
        {
            return new UkhoCatalogue(s);
        }

        /// <summary>
        /// The root must carry a SchemaVersion attribute, and BaseFileMetadata must hold
        /// MD_FileIdentifier and MD_DateStamp. If any of these is missing, reading .Value raises a
        /// NullReferenceException.
        /// </summary>
        private UkhoCatalogue(XDocument doc)
        {
            SchemaVersion = doc.Root.Attribute("SchemaVersion").Value;

            var bfmEl = doc.Root.Element("BaseFileMetadata");
            BaseFileMetadataXml = bfmEl.ToString();

            // Splits the identifier into WeekNumber and Serial. For example, "12345678" gives
            // WeekNumber "123456" and Serial 78.
            ParseWeekInfo(bfmEl.Element("MD_FileIdentifier").Value);
            FileIdentifier = bfmEl.Element("MD_FileIdentifier").Value;

            var dateStamp = bfmEl.Element("MD_DateStamp").Value;
            // Built from the raw date text, not from the parsed DateStamp.
            CatalogueKey = $"{FileIdentifier}-{dateStamp}";

            // Text that is not exactly in yyyy-MM-dd form throws FormatException. AssumeUniversal
            // gives the result a zero offset.
            DateStamp = DateTimeOffset.ParseExact(dateStamp, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);

            var digitalEl = doc.Root.Element("Products")?.Element("Digital");
            // Set before the null check so that a catalogue without a Digital element still ends
            // up with an empty list rather than null.
            this.DigitalProducts = new List<DigitalProduct>();

            if (digitalEl != null)
            {
                this.ParseDigitalProducts(digitalEl);
            }

            // A missing Products element gives an empty list.
            UnitsOfSale = doc.Root.Element("Products")?.Elements("UnitOfSale").Select(u => new UnitOfSale(u)).ToList() ?? new List<UnitOfSale>();

            // Throws ArgumentException if two products share a catalogue number once case is
            // ignored.
            _prodsByCatNumber = this.DigitalProducts.ToDictionary(p => p.CatalogueNumber, StringComparer.InvariantCultureIgnoreCase);
            _unitsByCatNumber = new Dictionary<string, UnitOfSale>(StringComparer.InvariantCultureIgnoreCase);
            _prodsByUnitName = new Dictionary<string, List<DigitalProduct>>(StringComparer.InvariantCultureIgnoreCase);

            foreach (var unit in this.UnitsOfSale)
            {
                // In ENC catalogues, only units whose type starts with "AVCS Units" are indexed.
                // Every other catalogue type indexes all units.
                if (Type != DigitalProductType.ENC || unit.UnitType.StartsWith("AVCS Units"))
                {
                    var unitsProds = new List<DigitalProduct>();

                    foreach (var subUnit in unit.SubUnits)
                    {
                        // Only units that are for sale are registered under their sub-unit
                        // numbers. Add throws if two such units list the same sub-unit.
                        if (unit.ForSaleStatus == ForSaleStatus.Yes)
                        {
                            _unitsByCatNumber.Add(subUnit, unit);
                        }

                        // Only ENC units get their sub-units resolved to products. Other types
                        // record an empty product list. A sub-unit with no matching product is
                        // logged and skipped.
                        if (Type == DigitalProductType.ENC)
                        {
                            if (_prodsByCatNumber.ContainsKey(subUnit))
                            {
                                unitsProds.Add(_prodsByCatNumber[subUnit]);
                            }
                            else
                            {
                                System.Console.WriteLine($"Subunit '{subUnit}' referenced in unit '{unit.CatalogueNumber}' does not exist");
                            }
                        }
                    }

                    // Add throws if two indexed units share a catalogue number.
                    _prodsByUnitName.Add(unit.CatalogueNumber, unitsProds);

                    // A unit is registered under its own number whatever its sale status, unless a
                    // sub-unit mapping already holds that key, in which case the first entry is
                    // kept.
                    if (!_unitsByCatNumber.TryGetValue(unit.CatalogueNumber, out var existingUnit))
                    {
                        _unitsByCatNumber.Add(unit.CatalogueNumber, unit);
                    }

                    // For these annual-only types, any period shorter than 12 months is rejected.
                    // Then 3, 6 and 9 month periods are derived from the 12-month price. For
                    // example, an RRP of 100 gives 25, 50 and 75, each flagged ProRata.
                    if (Type == DigitalProductType.ListOfLights || Type == DigitalProductType.RadioSignals || Type == DigitalProductType.TotalTide)
                    {
                        if (unit.Durations.Any(d => d.Months < 12))
                        {
                            throw new Exception($"Unexpected period(s) {string.Join(", ", unit.Durations.Select(d => d.Months))} for unit '{unit.CatalogueNumber}'");
                        }

                        var annualPrice = unit.PriceFor(12);

                        unit.Durations.Add(new Duration { Months = 3, Price = new Price(annualPrice.Currency, annualPrice.RRP / 4), ProRata = true });
                        unit.Durations.Add(new Duration { Months = 6, Price = new Price(annualPrice.Currency, annualPrice.RRP / 2), ProRata = true });
                        unit.Durations.Add(new Duration { Months = 9, Price = new Price(annualPrice.Currency, annualPrice.RRP * 0.75m), ProRata = true });
                    }
                }
            }
        }

        /// <summary>
        /// Each child element's local name must match a DigitalProductType name exactly, otherwise
        /// NotImplementedException is thrown. Mixing two product types throws ArgumentException.
        /// Type is only set when at least one child exists, so an empty Digital element leaves Type
        /// at its default value.
        /// </summary>
        private void ParseDigitalProducts(XElement digitalEl) 
        {
            this.DigitalProducts = new List<DigitalProduct>();

            DigitalProductType? dt = null;

            foreach (var el in digitalEl.Elements())
            {
                if (Enum.TryParse<DigitalProductType>(el.Name.LocalName, out var t))
                {
                    if (dt != null && dt != t)
                    {
                        throw new ArgumentException($"Multiple types of digital product found. This is not supported. Already had {dt.Value}, got {t}.");
                    }
                    else
                    {
                        dt = t;
                    }

                    switch (t)
                    {
                        case DigitalProductType.ListOfLights:
                            DigitalProducts.Add(new ListOfLights(el));
                            break;
                        case DigitalProductType.RadioSignals:
                            DigitalProducts.Add(new RadioSignals(el));
                            break;
                        case DigitalProductType.TotalTide:
                            DigitalProducts.Add(new TotalTide(el));
                            break;
                        case DigitalProductType.ENC:
                            DigitalProducts.Add(new EncDigitalProduct(el));
                            break;
                        case DigitalProductType.ElectronicPublications:
                            DigitalProducts.Add(new AENPPublication(el));
                            break;
                        default:
                            throw new NotImplementedException($"Unsupported element type: {t}");
                    }
                }
                else
                {
                    throw new NotImplementedException($"Unsupported element type: {el.Name.LocalName}");
                }
            }

            if (dt != null)
            {
                Type = dt.Value;
            }
        }

        private void ParseWeekInfo(string value)
        {
            // Throws if the identifier is shorter than six characters. int.Parse also throws if
            // the remainder is empty or not an integer.
            WeekNumber = value.Substring(0, 6);
            Serial = int.Parse(value.Substring(6));
        }

        /// <summary>
        /// Returns an empty sequence, not null, for an unknown unit name. The name is matched
        /// ignoring case.
        /// </summary>
        public IEnumerable<DigitalProduct> GetProductsByUnitName(string unitName)
        {
            if (!_prodsByUnitName.TryGetValue(unitName, out var prods))
            {
                return Enumerable.Empty<DigitalProduct>();
            }

            return prods;
        }

        /// <summary>
        /// Returns null when no product has that catalogue number.
        /// </summary>
        public DigitalProduct GetProductByCatalogNumber(string catNumber)
        {
            _prodsByCatNumber.TryGetValue(catNumber, out var prod);
            return prod;
        }

        /// <summary>
        /// Finds a unit either by its own catalogue number or by a sub-unit number, and returns
        /// null when neither matches.
        /// </summary>
        public UnitOfSale GetUnitOfSale(string catNumber)
        {
            _unitsByCatNumber.TryGetValue(catNumber, out var unit);
            return unit;
        }

        public XDocument GetXml()
        {
            // The written SchemaVersion is the fixed literal shown here, whatever the
            // SchemaVersion property holds.
            var xDoc = new XDocument
            (
                new XElement(
                    "UKHOCatalogueFile", 
                    new XAttribute("SchemaVersion", "2.0.4.6"),
                    XElement.Parse(this.BaseFileMetadataXml))
            );

            // Products are wrapped in a Digital element, and the units of sale follow as siblings
            // of Digital inside Products.
            var prodsXml = new XElement("Products",
                new XElement("Digital", DigitalProducts.Select(p => p.GetXml())),
                UnitsOfSale.Select(u => u.GetXml())
            );

            xDoc.Root.Add(prodsXml);

            xDoc.Declaration = new XDeclaration("1.0", "utf-8", null);
            return xDoc;
        }

        /// <summary>
        /// These are filled only by the XDocument constructor. An instance made with the
        /// parameterless constructor leaves all three null.
        /// </summary>
        private Dictionary<string, DigitalProduct> _prodsByCatNumber;
        private Dictionary<string, UnitOfSale> _unitsByCatNumber;
        private Dictionary<string, List<DigitalProduct>> _prodsByUnitName;
    }


}
