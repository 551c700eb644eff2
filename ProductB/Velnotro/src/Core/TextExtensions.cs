/*
 * String helpers: null-safe whitespace and case-insensitive checks, plus a builder for file-dialog
 * filter strings.
 */
using System.Text;

namespace Velnotro.Core;

public static class TextExtensions
{
    /// <summary>
    /// This is the runtime function of IsNullOrWhiteSpaced (http://www.jetbrains.com/resharper/webhelp/Code_Annotations.html)
    /// </summary>
    public static bool IsNullOrWhiteSpace(this string? s) => string.IsNullOrWhiteSpace(s);

    /// <summary>
    /// A null receiver gives false.
    /// </summary>
    public static bool SameIgnoringCase(this string? s, string other)
        => s != null
           && s.Equals(other, StringComparison.InvariantCultureIgnoreCase);

    /// <summary>
    /// Each call adds a pair such as "Images (*.png)|*.png|", ending with a separator before the
    /// next pair.
    /// </summary>
    public static void AppendFileFilter(this StringBuilder sb, string description, string filter)
        => sb.Append($"{description} ({filter})|{filter}|");
}
