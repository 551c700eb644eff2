using System.Threading.Tasks;

namespace Velnotro.Core
{
    /// <summary>
    /// Represents a connectivity test that can be performed.
    /// </summary>
    public interface IConnectionTest
    {
        /// <summary>
        /// Performs the test.
        /// </summary>
        /// <returns>Result of the test execution.</returns>
        public Task<ConnectionTestResult> Perform();
    }
}
