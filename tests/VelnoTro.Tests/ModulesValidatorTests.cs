/*
 * Checks that TablesValidator matches whole tags from the SetupHash string. A table that needs
 * DATAFILE is feasible when DATAFILE is among the tags and is not feasible when only DATAFILE2 is
 * there. The double space between tags is tolerated.
 */
using ValidationBuilder;
using Xunit;

namespace VelnoTro.Tests
{
    public class ModulesValidatorTests
    {
        private class DemoValidator : TablesValidator
        {
            public override bool IsTableFeasible(string tableName)
            {
                if (tableName == "t1") return Val("DATAFILE") && Val("LBFT.SOME_LIST");
                return false;
            }
        }

        [Fact]
        public void TableIsFeasibleOnlyWhenEveryWholeTagIsAmongTheInputsTags()
        {
            var v = new DemoValidator();
            v.SetupHash("DATAFILE  LBFT.SOME_LIST HHID");
            Assert.True(v.IsTableFeasible("t1"));

            v.SetupHash("DATAFILE2 LBFT.SOME_LIST");
            Assert.False(v.IsTableFeasible("t1"));
        }
    }
}
