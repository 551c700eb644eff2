/*
 * ADP product that differs only by the RadioSignals root name in GetXml.
 */
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class RadioSignals : AdpDigitalProduct
    {
        public RadioSignals(XElement el)
            : base(el)
        {
            _productElementName = "RadioSignals";
        }
    }
}
