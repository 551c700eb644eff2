/*
 * Checks how the program settles its settings at start-up, each test working under its own
 * throwaway folder in the temp path. The constructor builds a session folder with empty language
 * files and drops any settings held in memory. It then points XDG_CONFIG_HOME and the session path
 * at that folder and commits them, so every later settings read resolves there. Dispose drops the
 * cached settings again before deleting the folder, so no other test sees them. The facts cover
 * the choice of settings folder, the window geometry round trip, a module's recent-project list
 * and the licence check for the numerics engine.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Library.Stata;
using VelnoTro.Utils;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// The start of the program (VelnoTro's Program) and the main window's settings: where the settings
    /// folder is, the window geometry kept at exit, the recent projects of a module.
    /// </summary>
    public class ShellStartTests : IDisposable
    {
        /// <summary>
        /// A fresh Guid per instance, and xUnit makes a new instance for every fact, so no two
        /// tests share a root.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "shell-" + Guid.NewGuid().ToString("N"));

        public ShellStartTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "session", "INI"));
            Directory.CreateDirectory(Path.Combine(_root, "session", "ADO"));
            // Every release language needs its session files, or the language check shows a message box.
            foreach (string lang in VelnoTro.Local.LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    File.WriteAllText(Path.Combine(_root, "session", "INI", file + lang + ".ini"), "");
            // Runs before the config home is redirected, so the settings are resolved again from
            // the folders set below rather than from whatever another test left in memory.
            PivotReportTests.ForgetSettingsAndSession();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_root, "config"));
            Directory.CreateDirectory(Path.Combine(_root, "config", "VELNOTRO"));
            // Committing writes the session path to disk, so it survives each later
            // ForgetSettingsAndSession that makes the settings be read again.
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", Path.Combine(_root, "session"));
            Configuration.CommitIniSettings();
        }

        public void Dispose()
        {
            PivotReportTests.ForgetSettingsAndSession();
            Directory.Delete(_root, true);
        }

        private static bool MakeSureRoamingFolderExists()
        {
            // Reflection on the program's private static method, invoked with no target and no
            // arguments; if the method is renamed, GetMethod returns null and the Invoke call
            // throws.
            MethodInfo m = typeof(MainForm).Assembly.GetType("VelnoTro.Program").GetMethod("MakeSureRoamingFolderExists", BindingFlags.Static | BindingFlags.NonPublic);
            return (bool) m.Invoke(null, null);
        }

        [Fact]
        public void SettingsLiveInTheUserConfigFolderOrBesideTheProgramWhenPortable_AnUnmakeableFolderStopsTheStart()
        {
            // With no portable folder, the settings folder is the redirected config home plus
            // VELNOTRO, always ending in a separator.
            Assert.Equal(Path.Combine(_root, "config", "VELNOTRO") + Path.DirectorySeparatorChar, Configuration.SettingsFolder());

            string portable = Configuration.GetPortableFolder();
            // The portable folder may already exist; made records whether this test created it, so
            // the finally block deletes only what the test made.
            bool made = !Directory.Exists(portable);
            Directory.CreateDirectory(portable);
            try
            {
                // Dropped again so the settings folder is resolved anew; now that the portable
                // folder exists, it wins over the config home. Both sides go through GetFullPath
                // so that a difference only in path form does not fail the check.
                PivotReportTests.ForgetSettingsAndSession();
                Assert.Equal(Path.GetFullPath(Path.Combine(portable, "VELNOTRO")) + Path.DirectorySeparatorChar, Path.GetFullPath(Configuration.SettingsFolder()));
            }
            finally
            {
                if (made) Directory.Delete(portable, true);
            }

            // The settings folder can't be made under a file: the start ends (exit 92).
            File.WriteAllText(Path.Combine(_root, "file"), "");
            // The config home now names an existing file, so no folder can be created beneath it.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_root, "file"));
            PivotReportTests.ForgetSettingsAndSession();
            Assert.False(MakeSureRoamingFolderExists());
        }

        [Fact]
        public void WindowGeometryWrittenAtExitIsRestoredAtTheNextStart()
        {
            using (var closing = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(40, 30, 900, 650) })
            using (var next = new Form())
            {
                string kept = UWindow.GeometryToString(closing);
                // The geometry is kept as left|top|width|height|state, here 40, 30, 900, 650 and
                // Normal.
                Assert.Equal("40|30|900|650|Normal", kept);

                // Read back into a second form, the same text restores both the bounds and the
                // window state.
                UWindow.GeometryFromString(kept, next);
                Assert.Equal(new Rectangle(40, 30, 900, 650), next.Bounds);
                Assert.Equal(FormWindowState.Normal, next.WindowState);

                // With nothing kept, the program starts maximized.
                UWindow.GeometryFromString("0|0|1000|700|Maximized", next);
                Assert.Equal(FormWindowState.Maximized, next.WindowState);
            }
        }

        [Fact]
        public void RecentProjectsOfAModuleKeepTheNewestFirstWithoutRepeatsAtMostNine()
        {
            // Pushes p1 to p10, newest first. With a cap of nine, p1 drops out. Pushing p5 again
            // moves it to the front rather than adding a second copy, leaving p5, p10, p9, p8, p7,
            // p6, p4, p3, p2.
            for (int i = 1; i <= 10; i++)
                Configuration.PushToMRU("livestock", "/data/p" + i + ".velnotro");
            Configuration.PushToMRU("livestock", "/data/p5.velnotro");
            // Committed and then forgotten, so the list below is read back from disk, not from
            // memory.
            Configuration.CommitIniSettings();
            PivotReportTests.ForgetSettingsAndSession();

            // The list was pushed under a lowercase module name and is read here in uppercase; the
            // test expects either case to reach the same list.
            var recent = Configuration.ModuleMRU("LIVESTOCK");
            Assert.Equal(9, recent.Count);
            Assert.Equal("/data/p5.velnotro", recent[0]);
            Assert.Equal("/data/p10.velnotro", recent[1]);
            Assert.DoesNotContain("/data/p1.velnotro", recent);
            Assert.Single(recent.FindAll(p => p == "/data/p5.velnotro"));
            // A module's last config is the front of its recent list.
            Assert.Equal("/data/p5.velnotro", Configuration.GetLastConfigOfModule("livestock"));
        }

        [Fact]
        public void TheStandAloneEngineIsUsedOnlyWithAValidLicence()
        {
            string program = Path.Combine(_root, "program");
            // The HomeDir written below points at this folder, and its NBS subfolder is where the
            // engine executable is looked for.
            Directory.CreateDirectory(Path.Combine(program, "NBS"));
            Configuration.WriteStringValue("VELNOTRO", "HomeDir", program);
            Assert.False(NumericsByStata.UseNBS);

            // The engine installed, but no licence: the plain Stata engine stays in use.
            File.WriteAllText(NumericsByStata.NBSExecFullName, "");
            // The settings hold no licence here, so after this call the licence's valid-until date
            // is still DateTime.MinValue.
            NumericsLicense.GenerateLicenseFromIniIfEmpty();
            // The engine counts as present once its executable file exists, yet UseNBS also needs
            // a valid licence.
            Assert.True(NumericsByStata.NumericsIsPresent);
            Assert.False(NumericsByStata.UseNBS);
            Assert.True(NumericsLicense.UpdateRecommended());
            Assert.Equal(DateTime.MinValue, NumericsLicense.NBSLicenseValidUntil);
        }
    }
}
