using System.Collections.Generic;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting
{
    /// <summary>
    /// Warnings for a build that still completed, such as cells missing updates.
    /// </summary>
    public class ExchangeSetBuildResult
    {
        public ExchangeSetBuildResult()
        {
            Warnings = new List<string>();
        }

        public List<string> Warnings { get; private set; }

        public void AddWarning(string warning)
        {
            Warnings.Add(warning);
        }
    }
}
