using System;
using System.Text.RegularExpressions;

namespace VelnoTro.Utils
{
    public static class UStrings
    {
        private static readonly string[] StataReservedNames =
        {
            "_all", "_b", "byte", "_coef", "_cons", "double", "float", "if", "in", "int", "long",
            "_n", "_N", "_pi", "_pred", "_rc", "_skip", "strL", "using", "with"
        };

        /// <summary>
        /// Drops trailing zero parts of a version, keeping at least major.minor: "3.1.0.0" gives "3.1".
        /// </summary>
        public static string TruncateVersion(string version)
        {
            string result = version;
            while (result.EndsWith(".0") && result.Split('.').Length > 2)
                result = result.Substring(0, result.Length - 2);
            return result;
        }

        /// <summary>
        /// Trims the text and turns every run of white space into one space.
        /// </summary>
        public static string SpaceCleanUp(string text)
        {
            return Regex.Replace(text.Trim(), @"\s+", " ");
        }

        /// <summary>
        /// A Stata variable name: 1 to 32 letters, digits or underscores, not starting with a
        /// digit, and not a reserved word.
        /// </summary>
        public static bool IsValidStataVarname(string name)
        {
            if (string.IsNullOrEmpty(name) || !Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]{0,31}$"))
                return false;
            if (Regex.IsMatch(name, "^str[0-9]+$")) return false;
            return Array.IndexOf(StataReservedNames, name) < 0;
        }

        /// <summary>
        /// Index of the space nearest to position; the position itself when the text has no space.
        /// </summary>
        public static int FindNearestSpacePosition(string text, int position)
        {
            for (int d = 0; d < text.Length; d++)
            {
                if (position - d >= 0 && position - d < text.Length && text[position - d] == ' ') return position - d;
                if (position + d < text.Length && text[position + d] == ' ') return position + d;
            }
            return position;
        }
    }
}
