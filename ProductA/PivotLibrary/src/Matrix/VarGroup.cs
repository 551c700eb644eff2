/*
 * Parses one variable-group token: a leading @ sets IsGroup and is removed before Name is stored,
 * a bare * or a prefix(*) form sets IsVarSet, and the text before ( becomes VarPrefix, left null
 * without parentheses. For example @Q(*) gives IsGroup, Name Q(*), VarPrefix Q and IsVarSet.
 */
using System.Runtime.CompilerServices;

namespace PivotLibrary.Matrix
{
    public class VarGroup
    {
        public VarGroup(string s)
        {
            Label = string.Empty;
            if (s.StartsWith("@"))
            {
                IsGroup = true;
                s = s.Substring(1);
            }
            IsVarSet = false;
            Name = s;
            if (!s.Contains("("))
            {
                if (s == "*")
                {
                    IsVarSet = true;
                }
                return;
            }
            // Splitting on both parentheses with empties removed leaves [prefix, inner]; the inner
            // part is compared untrimmed, so Q( * ) does not count as a set.
            var prf = s.Split(new[] { '(', ')' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (prf.Length > 0)
            {
                VarPrefix = prf[0].Trim();
            }
            if (prf.Length > 1)
            {
                if (prf[1] == "*")
                {
                    IsVarSet = true;
                }
            }
        }
        public string Comment { get; set; }
        public bool IsGroup { get; set; }
        public bool IsVarSet { get; set; }
        public string Name { get; set; }
        public string VarPrefix { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public string Label { get; set; }
    }
}
