/*
 * ADP product that differs only by the TotalTide root name in GetXml.
 */
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class TotalTide : AdpDigitalProduct
    {
        public TotalTide(XElement el)
            : base(el)
        {
            _productElementName = "TotalTide";
        }
    }
}
