/*
 * Builds a throwaway settings folder and session folder, points the settings at the session, and
 * checks that TEXT.GetInterface reads labels from the session's interface file of the loaded
 * language. The static settings and texts are forgotten before and after the test so that other
 * tests start from a clean state.
 */
using System;
using System.IO;
using VelnoTro.Config;
using VelnoTro.Local;
using Xunit;

namespace VelnoTro.Tests
{
    public class CoreLocalizationTests
    {
        /// <summary>
        /// The settings go to a folder of the test's own, and the session is redirected to a
        /// folder laid out as velnotro_session.zip unpacks: ADO\ and INI\ with interface_,
        /// fields_ and strings_ files for every release language.
        /// </summary>
        [Fact]
        public void TextReadsALabelFromTheSessionInterfaceFile()
        {
            string root = Path.Combine(Path.GetTempPath(), "loc_" + Guid.NewGuid().ToString("N"));
            PivotReportTests.ForgetSettingsAndSession();
            // The settings are looked for below XDG_CONFIG_HOME, in the VELNOTRO folder made next.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            Directory.CreateDirectory(Path.Combine(root, "config", "VELNOTRO"));
            string ini = Path.Combine(root, "session", "INI");
            Directory.CreateDirectory(ini);
            Directory.CreateDirectory(Path.Combine(root, "session", "ADO"));
            // Every release language gets its three files, empty, so no language's files are
            // missing when it is loaded; only ENG and RUS then get a label.
            foreach (string lang in LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    File.WriteAllText(Path.Combine(ini, file + lang + ".ini"), "");
            File.WriteAllText(Path.Combine(ini, "interface_ENG.ini"), "[MAIN_MENU]\r\nMENU_PRJ=Project\r\n");
            // The section name here is in lower case, so the Russian lookup also relies on section
            // names matching without case.
            File.WriteAllText(Path.Combine(ini, "interface_RUS.ini"), "[main_menu]\r\nMENU_PRJ=Проект\r\n");

            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", Path.Combine(root, "session"));
            Configuration.CommitIniSettings();
            ModulesJobTests.ForgetTexts();
            try
            {
                Assert.Equal("Project", TEXT.GetInterface("MAIN_MENU", "MENU_PRJ"));
                // A key absent from the file comes back as its name between # signs.
                Assert.Equal("#MENU_HLP#", TEXT.GetInterface("MAIN_MENU", "MENU_HLP"));
                TEXT.LoadLanguage("RUS");
                Assert.Equal("Проект", TEXT.GetInterface("MAIN_MENU", "MENU_PRJ"));
            }
            finally
            {
                // Restores the default language and the static state even when an assertion above
                // fails.
                TEXT.LoadLanguage(TEXT.DefaultLanguage3);
                ModulesJobTests.ForgetTexts();
                PivotReportTests.ForgetSettingsAndSession();
                Directory.Delete(root, true);
            }
        }
    }
}
