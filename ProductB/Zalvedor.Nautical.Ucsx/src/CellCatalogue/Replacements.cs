namespace Zalvedor.Nautical.Ucsx.CellCatalogue
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Replacements represents the list of cells which can be replaced by a newer cell. 
    /// </summary>
    /// <remarks>Replacements are only provided and applied to catalogues from the AVCS RCS at the moment, and are not
    /// calculated during the conversion.
    /// </remarks>
    public class Replacements
    {
        private Dictionary<string, string[]> _replacements = new Dictionary<string, string[]>();

        public Replacements()
        {
        }

        public Replacements(XElement replacements)
        {
            // Two layouts are handled: a comma-separated replacedBy attribute, or nested
            // ReplacedBy elements. A duplicate Replaced name throws.
            if (!replacements.Descendants("ReplacedBy").Any())
            {
                this._replacements = replacements
                    .Elements("Replaced")
                    .ToDictionary(
                        r => r.Attribute("name").Value,
                        r => r.Attribute("replacedBy").Value.Split(','));
            }
            else
            {
                //some early AVCS catalogues use nested ReplacedBy
                this._replacements = replacements
                    .Elements("Replaced")
                    .ToDictionary(
                        r => r.Attribute("name").Value,
                        r => r.Elements("ReplacedBy").Select(rb => rb.Attribute("name").Value).ToArray()
                );
            }
        }

        /// <summary>
        /// Get a replaced by cell by name (string name, aka ENCName)
        /// </summary>
        /// <param name="cellName">The name of the cell to look for</param>
        /// <returns>The names of the replacing cells, or an empty list if not present</returns>
        public IReadOnlyList<string> GetReplacements(string cellName)
        {
            if (this._replacements.TryGetValue(cellName, out string[] replacements))
            {
                return replacements;
            }

            // An unknown cell gives an empty list, not null.
            return Array.Empty<string>();
        }
    }
}
