using System;
using PivotLibrary.DataAccess;

namespace PivotLibrary.Matrix
    {
    /// <summary>
    /// Header cell of the output grid. Position starts at int.MaxValue, so any assigned position
    /// sorts before an unset one.
    /// </summary>
    public class Header : Out.MatrixCell
        {
        public string Label { get; set; }
        public bool IsLabel { get; set; }
        public int Position { get; set; }
        public int Offset { get; set; }
        public bool IsDataRow { get; set; }

        public Header()
            : base(String.Empty)
            {
            Variable = string.Empty;
            Value = string.Empty;
            Label = string.Empty;
            Comment = string.Empty;
            IsLabel = false;
            Position = int.MaxValue;
            IsDataRow = false;
            }

        /// <summary>
        /// Equality and the hash use Variable, Value and Label only, so equal headers hash alike.
        /// </summary>
        public override bool Equals(object obj)
            {
            if (obj == null)
                return false;

            if (obj is Header)
                {
                var other = obj as Header;
                if (Variable == other.Variable && Value == other.Value && Label == other.Label)
                    return true;
                }
            return false;
            }

        public override int GetHashCode()
            {
            int result = 23; // Just some prime number as a starting point
            // A null Variable, Value or Label set after construction makes this throw.
            result = result * 37 + Variable.GetHashCode();
            result = result * 37 + Value.GetHashCode();
            result = result * 37 + Label.GetHashCode();
            return result;
            }

        public override string ToString()
            {
            return string.Format("P: {3} [{0}={1}] : {2}", Variable, Value, Label, Position);
            }
        }
    }
