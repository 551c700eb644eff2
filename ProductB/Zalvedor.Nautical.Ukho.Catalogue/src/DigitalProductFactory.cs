/*
 * Chooses the product class from the element's local name, which must match a DigitalProductType
 * member name; the parse is case-sensitive.
 */
using System;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public static class DigitalProductFactory
    {
        public static DigitalProduct Parse(XElement el)
        {
            // A name that matches an enum member with no case below throws
            // NotImplementedException. A name that matches no member throws ArgumentException.
            if (Enum.TryParse(el.Name.LocalName, out DigitalProductType el2))
            {
                switch (el2)
                {
                    case DigitalProductType.ListOfLights:
                        return new ListOfLights(el);
                    case DigitalProductType.RadioSignals:
                        return new RadioSignals(el);
                    case DigitalProductType.TotalTide:
                        return new TotalTide(el);
                    case DigitalProductType.ENC:
                        return new EncDigitalProduct(el);
                    default:
                        throw new NotImplementedException($"Unsupported element type: {el2}");
                }
            }
            else
                throw new ArgumentException("Unknown DigitalProductType: " + el.Name.LocalName);
        }
    }
}
