/*
 * Validates cell text as numbers, variable names, simple comparison expressions, and
 * space-separated lists of these. Each public CHECK method returns an empty string when the value
 * passes and an error code string otherwise, so callers test for an empty result rather than a
 * boolean. Variable names are judged by UStrings.IsValidStataVarname and numbers by
 * Double.TryParse.
 */
using VelnoTro.Utils;
using System;
using System.Linq;

namespace VelnoTro.Core
{
    /// <summary>
    /// What it says on the tin: check for numbers and variable names.
    /// </summary>
    public static class CellCheck
    {
        public static string CHECK_Number(string value)
        {
            if (IsANumber(value))
            {
                return "";
            }
            else
            {
                return "ERR_NOTANUM";
            }
        }

        public static string CHECK_Variable(string value)
        {
            if (UStrings.IsValidStataVarname(value))
            {
                return "";
            }
            else
            {
                return "ERR_NOTVARNAME";
            }
        }

        public static string CHECK_Expression(string value)
        {
            if (IsExpression(value))
            {
                return "";
            }
            else
            {
                return "ERR_NOTEXPR";
            }
        }

        public static string CHECK_NumberList(string value)
        {
            // Splitting with an empty separator array splits on whitespace. Two adjacent spaces
            // yield an empty entry, and that entry fails the number test.
            string[] Lst = value.Split(new char[0]);
            foreach (string x in Lst)
            {
                if (!IsANumber(x)) { return "ERR_NOTNUMLIST"; }
            }
            return string.Empty;
        }

        public static string CHECK_VariablesList(string value)
        {
            // Whitespace splitting works as in CHECK_NumberList, so every entry, including an
            // empty one, must pass the variable-name test.
            string[] Lst = value.Split(new char[0]);
            foreach (string x in Lst)
            {
                if (!UStrings.IsValidStataVarname(x)) { return "ERR_NOTVARLIST"; }
            }
            return string.Empty;
        }

        public static string CHECK_VarNum(string value)
        {
            if (!IsVarNum(value)) { return "ERR_NOTVARNUM"; }
            return string.Empty;
        }

        public static string CHECK_VarExpr(string value)
        {
            if (!IsVarExpr(value)) { return "ERR_NOTVAREXPR"; }
            return string.Empty;
        }

        public static string CHECK_VarNumExpr(string value)
        {
            if (!IsVarNumExpr(value)) { return "ERR_NOTVARNUMEXPR"; }
            return string.Empty;
        }

        private static bool IsANumber(string s)
        {
            double num;
            // TryParse here uses the current culture, so the accepted decimal separator depends on
            // the machine's settings.
            bool isNum = Double.TryParse(s, out num);
            return (isNum);
        }

        private static bool IsExpression(string s)
        {
            // The '#' character is used below as the marker for any operator, so input that
            // already contains one is rejected.
            if (s.Contains("#")) { return false; }

            // Two-character operators come first so that they are replaced whole. If ">" ran
            // before ">=", "a>=1" would become "a##1", split into five parts and fail.
            string[] Rel2ops = new string[] { "==", "!=", "~=", ">=", "<=", "<>", "<", ">", "=" };
            foreach (string rel in Rel2ops)
            {
                s = s.Replace(rel, "#");
            }
            s = s.Replace(" ", string.Empty);
            s = s.Replace("#", " # ");
            string[] lhs = s.Split(new char[0]);
            // For "age >= 18" the text becomes "age # 18", which splits into exactly three parts:
            // a variable name, the marker and a number.
            if (lhs.GetLength(0) != 3) { return false; }
            if (!UStrings.IsValidStataVarname(lhs[0])) { return false; }
            if (lhs[1] != "#") { return false; }
            if (!IsANumber(lhs[2])) { return false; }
            return true;
        }

        private static bool IsShortExpression(string s)
        {
            if (s.Contains("#")) { return false; }

            string[] Rel2ops = new string[] { "==", "!=", "~=", ">=", "<=", "<>", "<", ">", "=" };
            foreach (string rel in Rel2ops)
            {
                // Accepts an operator directly followed by a number, such as ">=5". For "<>5" the
                // "<" entry is also tried, but its remainder ">5" is not a number.
                if (!s.StartsWith(rel)) { continue; }
                string rhs = s.Substring(rel.Length, s.Length - rel.Length);
                if (IsANumber(rhs)) { return true;}
            }
            return false;
        }

        private static bool IsVarNum(string s)
        {
            return (IsANumber(s) || UStrings.IsValidStataVarname(s));
        }

        private static bool IsVarExpr(string s)
        {
            return (UStrings.IsValidStataVarname(s) || IsExpression(s));
        }

        private static bool IsVarNumExpr(string s)
        {
            return (IsVarNum(s) || IsExpression(s));
        }

        private static bool IsNumListShortExprList(string s)
        {
            string[] Lst = s.Split(new char[0]);
            foreach (string x in Lst)
            {
                // Each whitespace-separated entry must be either a number or a short expression,
                // so "1 2 >=5" passes.
                if ((!IsANumber(x)) && (!IsShortExpression(x))) { return false; }
            }
            return true;
        }

        public static string Check_NumListShortExpList(string s)
        {
            if (!IsNumListShortExprList(s)) { return "ERR_NOTNUMLSHRTEXPL"; }
            return string.Empty;
        }
    }
}
