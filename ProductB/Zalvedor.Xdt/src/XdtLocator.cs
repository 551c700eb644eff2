using System;
using System.Text.RegularExpressions;

namespace Zalvedor.Xdt
{
    /// <summary>
    /// An xdt:Locator of the form Condition(predicate). A predicate comparing a selector with a
    /// quoted value, e.g. Condition(@name = 'GB1'), is a key: navigation looks it up in an index
    /// of the siblings instead of evaluating the XPath each time.
    /// </summary>
    internal class XdtLocator
    {
        private static readonly Regex ConditionPattern = new Regex(@"^\s*Condition\((.*)\)\s*$", RegexOptions.Singleline);
        private static readonly Regex KeyPattern = new Regex(@"^\s*([^'=]+?)\s*=\s*'([^']*)'\s*$");

        private XdtLocator(string xPredicate)
        {
            XPredicate = xPredicate;
            var key = KeyPattern.Match(xPredicate);
            if (key.Success)
            {
                IsKey = true;
                KeySelector = key.Groups[1].Value;
                KeyValue = key.Groups[2].Value;
            }
        }

        public string XPredicate { get; private set; }

        public bool IsKey { get; private set; }

        public string KeySelector { get; private set; }

        public string KeyValue { get; private set; }

        /// <summary>
        /// Null for an empty locator.
        /// </summary>
        public static XdtLocator Parse(string locator)
        {
            if (string.IsNullOrEmpty(locator))
            {
                return null;
            }

            var m = ConditionPattern.Match(locator);
            if (!m.Success)
            {
                throw new NotSupportedException("Locator " + locator);
            }

            return new XdtLocator(m.Groups[1].Value);
        }

        public override string ToString()
        {
            return "Condition(" + XPredicate + ")";
        }
    }
}
