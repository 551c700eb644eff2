using System;
using System.Text;

namespace Zalvedor.Nautical.Ucsx
{
    /// <summary>
    /// One log line for an exception and its inner exceptions: "prefix Type: message -> Type: message suffix".
    /// </summary>
    internal static class ExceptionFormatter
    {
        public static string FormatLogMessage(Exception ex, string prefix, string suffix)
        {
            var sb = new StringBuilder(prefix);
            for (var e = ex; e != null; e = e.InnerException)
            {
                if (e != ex)
                {
                    sb.Append(" -> ");
                }
                sb.Append(e.GetType().Name).Append(": ").Append(e.Message);
            }
            sb.Append(suffix);
            return sb.ToString();
        }
    }
}
