/*
 * ADP product that differs only by the ListOfLights root name in GetXml.
 */
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class ListOfLights : AdpDigitalProduct
    {
        public ListOfLights(XElement el)
            : base(el)
        {
            _productElementName = "ListOfLights";
        }
    }
}
