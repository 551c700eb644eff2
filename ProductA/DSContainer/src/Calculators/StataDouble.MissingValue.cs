using DSContainer.Core.Variables;

namespace DSContainer.Calculators
{
    public partial class StataDouble
    {
        /// <summary>
        /// Stata's system missing value "." as a double. Every value at or above it counts as
        /// missing.
        /// </summary>
        public const double MissingValue = VariableTypeHelper.DOUBLE_DOT_MISSING;
    }
}
