using System;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ucsx.Model
{
    /// <summary>
    /// A provider as the service lists it: &lt;Provider&gt;&lt;Id/&gt;&lt;Name/&gt;&lt;Encrypted/&gt;&lt;/Provider&gt;.
    /// Two providers are equal when their GUIDs are.
    /// </summary>
    public class Provider : IProvider
    {
        public Guid Guid { get; private set; }
        public string Name { get; private set; }
        public bool Encrypted { get; private set; }

        public static IProvider ReadProviderElement(XElement xe)
        {
            var guid = Guid.Parse(xe.ChildValue("Id"));
            return new Provider
            {
                Guid = guid,
                // A provider without a name is known by the name of its GUID.
                Name = xe.ChildValue("Name") ?? Providers.ProviderName(guid),
                Encrypted = xe.ChildBoolValue("Encrypted")
            };
        }

        public override bool Equals(object obj) => obj is IProvider p && p.Guid == Guid;

        public override int GetHashCode() => Guid.GetHashCode();

        public override string ToString() => Name;
    }
}
