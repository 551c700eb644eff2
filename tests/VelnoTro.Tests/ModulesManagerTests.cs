/*
 * Checks that the module list provider finds archives in the program folder's ADAM directory and
 * takes each module's name from the NAME key of the MODULE section in its zipped tables file,
 * while a file with the same extension that is not a zip is left out. The test gives itself a
 * temporary settings home, session and program folder, and points the configuration at them before
 * asking for the ADAM path. After the assertions it restores the static settings and clears the
 * cached list, so later tests start clean.
 */
using System;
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
            // The settings, the session (every release language, or the language check shows a
            // message box) and the program folder the ADAM archives are found in are the test's own.
            string root = Path.Combine(Path.GetTempPath(), "mods_" + Guid.NewGuid().ToString("N"));
            string ini = Path.Combine(root, "session", "INI");
            Directory.CreateDirectory(ini);
            Directory.CreateDirectory(Path.Combine(root, "session", "ADO"));
            Directory.CreateDirectory(Path.Combine(root, "config", "VELNOTRO"));
            foreach (string lang in VelnoTro.Local.LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    File.WriteAllText(Path.Combine(ini, file + lang + ".ini"), "");
            // The statics are cleared before XDG_CONFIG_HOME changes, so the next configuration
            // read comes from this test's folder and not from one fixed by an earlier test.
            PivotReportTests.ForgetSettingsAndSession();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", Path.Combine(root, "session"));
            Configuration.WriteStringValue("VELNOTRO", "HomeDir", Path.Combine(root, "program"));
            Configuration.CommitIniSettings();
            // ADAM is resolved only after the commit, so it follows the HomeDir just written.
            string adam = Configuration.FileInProgramDirectory("ADAM" + Path.DirectorySeparatorChar);
            Directory.CreateDirectory(adam);
            // The test expects the tag "testdemo" for "TestDemo.adam", which is the lower-cased
            // file name without its extension.
            string demo = Path.Combine(adam, "TestDemo.adam");
            string broken = Path.Combine(adam, "testbroken.adam");
            try
            {
                using (var zip = new ZipOutputStream(File.Create(demo)))
                {
                    // One entry holding CRLF INI text gives the archive a MODULE section whose
                    // NAME is "Demo module".
                    zip.PutNextEntry(new ZipEntry("ini/tables_eng.ini"));
                    byte[] b = Encoding.ASCII.GetBytes("[MODULE]\r\nNAME=Demo module\r\n");
                    zip.Write(b, 0, b.Length);
                    zip.CloseEntry();
                }
                // The file has the archive extension but holds plain text, and the refresh has to
                // pass over it without failing.
                File.WriteAllText(broken, "not a zip");

                // The refresh rebuilds the list from the folder, and GetModuleEntries then returns
                // that list.
                ModulesListProvider.RefreshModuleEntries();
                var entries = ModulesListProvider.GetModuleEntries();

                Assert.Equal("Demo module", entries.Single(e => e.ModuleTag == "testdemo").ModuleName);
                Assert.DoesNotContain(entries, e => e.ModuleTag == "testbroken");
            }
            finally
            {
                PivotReportTests.ForgetSettingsAndSession();
                Directory.Delete(root, true);
                // The list is kept for the process; a later first use of the dispatcher would look for these archives.
                typeof(ModulesListProvider).GetField("_cache", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            }
        }
    }
}
