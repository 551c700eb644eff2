using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using VelnoTro.Config;
using VelnoTro.Modules.Manager;
using Xunit;

namespace VelnoTro.Tests
{
    public class ModulesManagerTests
    {
        [Fact]
        public void ModuleArchivesAreFoundAndNamedFromTheirTablesFile_NonZipIsSkipped()
        {
            string adam = Configuration.FileInProgramDirectory("ADAM" + Path.DirectorySeparatorChar);
            bool made = !Directory.Exists(adam);
            Directory.CreateDirectory(adam);
            string demo = Path.Combine(adam, "TestDemo.adam");
            string broken = Path.Combine(adam, "testbroken.adam");
            try
            {
                using (var zip = new ZipOutputStream(File.Create(demo)))
                {
                    zip.PutNextEntry(new ZipEntry("ini/tables_eng.ini"));
                    byte[] b = Encoding.ASCII.GetBytes("[MODULE]\r\nNAME=Demo module\r\n");
                    zip.Write(b, 0, b.Length);
                    zip.CloseEntry();
                }
                File.WriteAllText(broken, "not a zip");

                ModulesListProvider.RefreshModuleEntries();
                var entries = ModulesListProvider.GetModuleEntries();

                Assert.Equal("Demo module", entries.Single(e => e.ModuleTag == "testdemo").ModuleName);
                Assert.DoesNotContain(entries, e => e.ModuleTag == "testbroken");
            }
            finally
            {
                File.Delete(demo);
                File.Delete(broken);
                if (made) Directory.Delete(adam, true);
            }
        }
    }
}
