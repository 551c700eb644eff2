/*
 * Checks that a ModuleAbout built from two Person values and null reports three authors, with the
 * first one's display name and the second one's portrait set.
 */
using VelnoTro.Core;
using Xunit;

namespace VelnoTro.Tests
{
    public class CoreModuleAboutTests
    {
        [Fact]
        public void AModuleNamesItsAuthorsWithTheirPortraits()
        {
            var about = new ModuleAbout("agro", "Agriculture", Person.MichaelSeldano, Person.ZurabJallaro, null);

            Assert.Equal(3, about.Authors.Length);
            Assert.Equal("Michael Seldano", about.Authors[0].Name);
            Assert.NotNull(about.Authors[1].Image);
        }
    }
}
