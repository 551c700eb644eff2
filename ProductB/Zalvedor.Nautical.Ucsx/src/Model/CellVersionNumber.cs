/*
 * Pairs an edition number with an update number and orders them edition first, so 2.0 sorts above
 * 1.9. Equality and every comparison operator go through CompareTo.
 */
namespace Zalvedor.Nautical.Ucsx.Model
{
    using System;

    public struct CellVersionNumber : IComparable<CellVersionNumber>, IEquatable<CellVersionNumber>
    {
        readonly int _edition;
        readonly int _update;

        #region Properties
        public int EditionNo => _edition;

        public int UpdateNo => _update;
        #endregion

        /// <summary>
        /// When the two are equal, b is returned.
        /// </summary>
        public static CellVersionNumber Max(CellVersionNumber a, CellVersionNumber b)
        {
            if (a.CompareTo(b) <= 0)
                return b;
            return a;
        }

        public static bool operator >(CellVersionNumber a, CellVersionNumber b)
        {
            return a.CompareTo(b) > 0;
        }

        public static bool operator <(CellVersionNumber a, CellVersionNumber b)
        {
            return a.CompareTo(b) < 0;
        }

        public static bool operator <=(CellVersionNumber a, CellVersionNumber b)
        {
            return !(a > b);
        }

        public static bool operator >=(CellVersionNumber a, CellVersionNumber b)
        {
            return !(a < b);
        }

        public CellVersionNumber(int edition, int update)
        {
            _edition = edition;
            _update = update;
        }

        #region IComparable<CellVersionNumber>
        /// <summary>
        /// Updates are compared only when editions match. For example, 3.1 against 3.4 gives a
        /// negative result, and 4.0 against 3.9 gives a positive one.
        /// </summary>
        public int CompareTo(CellVersionNumber other)
        {
            var ed = EditionNo.CompareTo(other.EditionNo);
            if (ed != 0) return ed;
            var up = UpdateNo.CompareTo(other.UpdateNo);
            return up;
        }

        public bool Equals(CellVersionNumber other)
        {
            return this.CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return obj is CellVersionNumber && Equals((CellVersionNumber)obj);
        }

        public override int GetHashCode()
        {
            // An int's hash is its own value and * binds before ^, so 3.1 hashes to 3 ^ 317 = 318.
            return EditionNo.GetHashCode() ^ 317 * UpdateNo.GetHashCode();
        }
        #endregion

        /// <summary>
        /// The default value 0.0 counts as no version. Any non-zero edition or update counts as
        /// set.
        /// </summary>
        public bool HasValue => EditionNo != 0 || UpdateNo != 0;

        /// <summary>
        /// Formats as edition.update, for example 3.1.
        /// </summary>
        public override string ToString() => string.Format("{0}.{1}", EditionNo, UpdateNo);

        public static bool operator ==(CellVersionNumber a, CellVersionNumber b)
        {
            return a.Equals(b);
        }
        public static bool operator !=(CellVersionNumber a, CellVersionNumber b) { return !(a == b); }
    }
}
