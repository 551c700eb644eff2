/*
 * Holds one catalogue cell read from XML. ReadCatalogueElement takes the element from an
 * XmlReader, fills the scalar fields from named children, builds the Extent from Coverages and
 * then the version list from Versions. Cells are equal when Name and Provider match.
 */
namespace Zalvedor.Nautical.Ucsx.Model
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Linq;


    internal class Cell : ICell, IEquatable<ICell>
    {
        private List<CellVersion> _versions = new List<CellVersion>();

        public IProvider Provider { get; internal set; }

        public string Name { get; internal set; }
        public string Title { get; private set; }
        public long? Scale { get; private set; }
        public string Unit { get; private set; }
        public bool Suppressed { get; private set; }
        public string Tags { get; private set; }

        /// <summary>
        /// AsReadOnly wraps the list without copying it, so callers cannot add or remove versions
        /// through it.
        /// </summary>
        public IReadOnlyList<ICellVersion> Versions => _versions.AsReadOnly();

        public Extent Extent { get; set; }

        internal static Cell ReadCatalogueElement(IProvider provider, XmlReader xr)
        {
            var cell = new Cell { Provider = provider };
            // XNode.ReadFrom consumes the whole element at the reader's current position, so the
            // caller must have the reader on the cell element.
            var e = (XElement)XNode.ReadFrom(xr);

            cell.Name = e.ChildValue("Name");
            cell.Title = e.ChildValue("Title");
            cell.Scale = e.MaybeChildValue("Scale", long.Parse);
            cell.Unit = e.ChildValue("Unit");
            cell.Suppressed = e.ChildBoolValue("Suppressed");
            cell.Tags = e.ChildValue("Tags");

            cell.Extent = Extent.FromXElement(e.Element("Coverages"));

            // Versions are read last, so each CellVersion gets a cell whose other fields are
            // already set.
            ReadVersions(cell, e.Element("Versions"));
            return cell;
        }

        private static void ReadVersions(Cell c, XElement e)
        {
            var versions = new List<CellVersion>();
            foreach (var ve in e.Elements("Version"))
            {
                var ev = CellVersion.ReadElement(c, ve);
                versions.Add(ev);
            }

            c._versions = versions;
        }

        #region IEquatable<ICell>
        public bool Equals(ICell other)
        {
            // Provider is compared with == on an interface type, which is reference identity.
            return !ReferenceEquals(other, null) && Name == other.Name && Provider == other.Provider;
        }

        public static bool operator ==(Cell a, Cell b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null))
                return false;

            return a.Equals((ICell)b);
        }
        public static bool operator !=(Cell a, Cell b) { return !(a == b); }

        public override bool Equals(object obj)
        {
            // Only a Cell passes this check, so another ICell with the same Name and Provider is
            // equal through Equals(ICell) but not here.
            return obj is Cell && Equals((ICell)obj);
        }

        public override int GetHashCode()
        {
            // Multiplication binds before XOR, and the hash uses the same two members as Equals.
            return Name.GetHashCode() * 1987 ^ Provider.GetHashCode();
        }
        #endregion

        public override string ToString() => Name;
    }
}
