/*
 * Holds one permit, with its display name, provider, user permit and permit text, set either
 * through the constructor or by reading an XML permit element.
 */
using System;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet
{
    public class Permit : IPermit
    {
        public string Name { get; private set; }

        public Guid Provider { get; private set; }

        public string UserPermit { get; private set; }

        public string PermitTxt { get; private set; }

        public Permit()
        { }

        public Permit(Guid provider, string name, string userPermit, string permitTxt)
        {
            Provider = provider;
            Name = name;
            UserPermit = userPermit;
            PermitTxt = permitTxt;
        }

        /// <summary>
        /// The niceName and userPermit attributes become null when absent. The provider attribute
        /// must hold a parsable Guid or Guid.Parse throws. In the element text, each line feed
        /// becomes a carriage return plus line feed.
        /// </summary>
        public static IPermit ReadPermitElement(XElement xe)
        {
            return new Permit
                       {
                           Name = xe.Attribute("niceName")?.Value,
                           Provider = Guid.Parse(xe.Attribute("provider")?.Value),
                           UserPermit = xe.Attribute("userPermit")?.Value,
                           PermitTxt = xe.Value.Replace("\n", "\r\n")
                       };
        }
    }
}
