/*
 * One variable-and-value step in a row or column header path, with labels, group flags and a
 * comment, every string starting empty rather than null. Equals compares both labels, Var, Val and
 * both group flags but not Comment; GetHashCode uses only the four strings, so equal pairs still
 * hash alike. Clone copies every field, Comment included.
 */
namespace PivotLibrary.Matrix
{
    public class Pair
    {
        public Pair()
        {
            Var = string.Empty;
            Val = string.Empty;
            LabelVal = string.Empty;
            LabelVar = string.Empty;
            IsColGroup = false;
            IsRowGroup = false;
            Comment = string.Empty;
        }

        public bool IsRowGroup { get; set; }

        public bool IsColGroup { get; set; }

        public string LabelVar { get; set; }

        public string LabelVal { get; set; }

        public string Var { get; set; }

        public string Val { get; set; }

        public string Comment { get; set; }

        public override string ToString()
        {
            return string.Format("({0}={1})", Var, Val);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj is Pair)
            {
                var p = obj as Pair;
                return (LabelVar == p.LabelVar && LabelVal == p.LabelVal && Var == p.Var && Val == p.Val
                        && IsRowGroup == p.IsRowGroup && IsColGroup == p.IsColGroup);
            }
            return false;
        }

        /// <summary>
        /// In the default unchecked context large sums wrap rather than throw; a string set to null
        /// makes its GetHashCode call throw.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 39;
            hash += hash*41 + LabelVar.GetHashCode();
            hash += hash * 41 + LabelVal.GetHashCode();
            hash += hash * 41 + Var.GetHashCode();
            hash += hash * 41 + Val.GetHashCode();
            return hash;
        }

        internal Pair Clone()
        {
            return new Pair { Val = Val, Var = Var, LabelVal = LabelVal, LabelVar = LabelVar, IsColGroup = IsColGroup, IsRowGroup = IsRowGroup, Comment = Comment };
        }
    }
}
