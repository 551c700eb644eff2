/*
 * Exercises the main window's tools and the update and registration paths through their entry
 * points, reaching private members by reflection where needed. Tests that touch settings first
 * call OwnSettingsAndSession. That call points the config home, the session and the program folder
 * into this test's root and sets _ownSettings, so Dispose clears cached settings and texts only
 * for those tests. StartSite runs a local UpdateSiteServer on a free port, serving a site ini, an
 * installer and an optional checksum file; it also has an SMTP port and a registrations folder.
 * Modal dialogs are driven by a Windows Forms timer whose Tick runs inside their message loops.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DSContainer.Core;
using ICSharpCode.SharpZipLib.Zip;
using Moq;
using UpdateSite;
using VelnoTro.Config;
using VelnoTro.Core.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Modules.Manager;
using VelnoTro.Utils;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace VelnoTro.Tests
{
    /// <summary>
    /// The main window's tools (CSPro conversion, portable copy) and the update and registration
    /// path against the local update-site stand-in (stubs/update-site).
    /// </summary>
    public class ShellToolsTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "shell_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Set only by OwnSettingsAndSession; the converter test never touches settings, so Dispose
        /// has nothing to undo for it.
        /// </summary>
        private bool _ownSettings;

        public void Dispose()
        {
            if (_ownSettings)
            {
                ForgetTexts();
                PivotReportTests.ForgetSettingsAndSession();
            }
            // An IOException while deleting is ignored, so cleanup never fails a test that has
            // already passed.
            try { Directory.Delete(_root, true); } catch (IOException) { }
        }

        /// <summary>
        /// The test's own settings, session (every release language) and program folder.
        /// </summary>
        private void OwnSettingsAndSession(string interfaceEng = "")
        {
            string ini = Path.Combine(_root, "session", "INI");
            Directory.CreateDirectory(ini);
            Directory.CreateDirectory(Path.Combine(_root, "session", "ADO"));
            Directory.CreateDirectory(Path.Combine(_root, "config", "VELNOTRO"));
            foreach (string lang in VelnoTro.Local.LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    File.WriteAllText(Path.Combine(ini, file + lang + ".ini"), lang == "ENG" && file == "interface_" ? interfaceEng : "");
            // Settings held in memory are dropped before the config home is redirected and the new
            // values are written.
            PivotReportTests.ForgetSettingsAndSession();
            _ownSettings = true;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_root, "config"));
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", Path.Combine(_root, "session"));
            Configuration.WriteStringValue("VELNOTRO", "HomeDir", Path.Combine(_root, "program"));
            Configuration.CommitIniSettings();
            Directory.CreateDirectory(Path.Combine(_root, "program"));
            // Runs after the session path is committed, so the texts are next read from this
            // test's session.
            ForgetTexts();
        }

        /// <summary>
        /// The texts are read from the session once; this test's session has its own.
        /// </summary>
        private static void ForgetTexts()
        {
            // Clearing TEXT's private static instance makes its next use read the texts again.
            typeof(VelnoTro.Local.TEXT).GetField("_singletonInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        private UpdateSiteServer StartSite(string exeVersion, string md5)
        {
            string site = Path.Combine(_root, "site");
            Directory.CreateDirectory(site);
            // exe_version under [VELNOTRO] is the version the update check compares with the
            // running program's.
            File.WriteAllText(Path.Combine(site, "velnotro_site.ini"), "[VELNOTRO]\r\nexe_version=" + exeVersion + "\r\n");
            File.WriteAllText(Path.Combine(site, UpdateSiteServer.InstallerName), "installer");
            // The checksum file uses the md5sum line form "hash *name"; with md5 null no checksum
            // file is served.
            if (md5 != null) File.WriteAllText(Path.Combine(site, UpdateSiteServer.ChecksumName), md5 + " *velnotro_install.exe\n");
            // Binding to port 0 lets the system pick a free port, which is read and released so
            // the server can bind it.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new UpdateSiteServer(site, port, 0);
            server.Start();
            return server;
        }

        [Fact]
        public void CsproDictionaryAndDataBecomeADatasetWithNamesLabelsAndValueLabels()
        {
            Directory.CreateDirectory(_root);
            string dcf = Path.Combine(_root, "survey.dcf");
            // The dictionary puts the record type in column 1, HHID in columns 2 to 4, SEX in 5,
            // INCOME in 6 to 10 with two decimals, and a six-column alpha name in 11 to 16.
            File.WriteAllText(dcf, string.Join("\r\n",
                "[Dictionary]", "Label=Household survey", "Name=HHSURVEY_DICT", "RecordTypeStart=1", "RecordTypeLen=1", "DecimalChar=No", "",
                "[Level]", "Name=HH_LEVEL", "", "[IdItems]", "",
                "[Item]", "Label=Household number", "Name=HHID", "Start=2", "Len=3", "",
                "[Record]", "Label=Person", "Name=PERSON", "RecordTypeValue='1'", "RecordLen=16", "",
                "[Item]", "Label=Sex of the person", "Name=SEX", "Start=5", "Len=1", "",
                "[ValueSet]", "Label=Sex", "Name=SEX_VS1", "Value=1;Male", "Value=2;Female", "",
                "[Item]", "Label=Income", "Name=INCOME", "Start=6", "Len=5", "Decimal=2", "",
                "[Item]", "Label=First name", "Name=PNAME", "Start=11", "Len=6", "DataType=Alpha", ""));
            string dat = Path.Combine(_root, "survey.dat");
            // Traced through the first line: record type 1, hhid 001 gives 1, sex 1, and income
            // 12345 with two decimals gives 123.45. The second line gives hhid 2, sex 2 and income
            // 5.00.
            File.WriteAllText(dat, "1001112345Anna  \r\n1002200500Boris \r\n");
            string dta = Path.Combine(_root, "survey.dta");

            // The converter returns the number of records written, here one per data line.
            Assert.Equal(2, CsproConverter.Convert(dcf, dat, dta));

            Container c = ContainerFacade.Load(dta, 1252);
            // Variable names come out lowercased, in the order of the dictionary's items.
            Assert.Equal(new[] { "hhid", "sex", "income", "pname" }, c.VarNames);
            Assert.Equal("Sex of the person", c.GetVarLabel("sex"));
            // The value set's "2;Female" becomes label 2 of the value labels attached to sex.
            Assert.Equal("Female", c.ValueLabels[c.GetValueLabelsName("sex")][2]);
            // Row indexes start at 0, so row 1 is the second record, whose hhid field reads 002.
            Assert.Equal(2.0, c.GetValueAsNumeric("hhid", 1));
            Assert.Equal(123.45, c.GetValueAsNumeric("income", 0), 6);
            // The name field is padded to six columns in the data; the test expects it read back
            // trimmed.
            Assert.Equal("Boris", c.GetValueAsString("pname", 1));
        }

        [Fact]
        public void PortableCopyHoldsTheProgramAndAnEmptyPortableSettingsFolder()
        {
            OwnSettingsAndSession();
            // ProgramDirectory is joined to names by plain concatenation, so it is expected to end
            // with a separator.
            string program = Configuration.ProgramDirectory;
            File.WriteAllText(program + "VelnoTro.exe", "exe");
            Directory.CreateDirectory(program + "ADAM");
            File.WriteAllText(Path.Combine(program + "ADAM", "pov.adam"), "adam");
            // The program's own portable folder holds a settings file, which the copy must not
            // carry over.
            Directory.CreateDirectory(Path.Combine(program + "portable", "VELNOTRO"));
            File.WriteAllText(Path.Combine(program + "portable", "VELNOTRO", "velnotro.ini"), "[OPTIONS]");

            // CreatePortable returns the folder of the new copy.
            string copy = CreatePortableForm.CreatePortable(Path.Combine(_root, "usb"));

            Assert.True(File.Exists(Path.Combine(copy, "VelnoTro.exe")));
            Assert.True(File.Exists(Path.Combine(copy, "ADAM", "pov.adam")));
            Assert.True(Directory.Exists(Path.Combine(copy, "portable")));
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(copy, "portable")));
        }

        /// <summary>
        /// The test host is not VelnoTro.exe, so its own version reads 0.0.0.0.
        /// </summary>
        [Fact]
        public void UpdateCheckOffersANewerVersionOnlyAndRefusesAWrongChecksum()
        {
            OwnSettingsAndSession("[UPDATE_FORM]\r\nconst_newerversion=Newer\r\nconst_mostrecentversion=Latest\r\nconst_wrongchecksum=Wrong checksum\r\n");
            foreach (string version in new[] { "9.0.0.0", "0.0.0.0" })
            {
                // Both rounds serve the same checksum file, but only the first downloads; there
                // the test expects the checksum to be refused.
                using (UpdateSiteServer site = StartSite(version, "00000000000000000000000000000000"))
                {
                    Configuration.WriteStringValue("UPDATES", "URL", site.Url);
                    string label = null;
                    bool boxShown = false, boxSeen = false, clicked = false;
                    // A Windows Forms timer ticks on the UI thread, so its Tick still runs while
                    // CheckForUpdates blocks in the dialog's modal loop.
                    var timer = new Timer { Interval = 200 };
                    timer.Tick += (s, e) =>
                    {
                        var form = Application.OpenForms.OfType<UpdateForm>().FirstOrDefault();
                        // The message box is matched by its type name.
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                        if (box != null)
                        {
                            boxShown = MessageOf(box) == "Wrong checksum";
                            boxSeen = true;
                            box.Close();
                        }
                        else if (form != null && label == null)
                        {
                            // The label is read only once, on the first tick that finds the
                            // dialog.
                            label = form.Controls.Find("label1", true)[0].Text;
                            clicked = version == "9.0.0.0";
                            // BeginInvoke queues the click, so this Tick returns before the
                            // click's work, and any message box it opens, begins.
                            if (clicked) form.BeginInvoke(() => ((Button)form.Controls.Find("updateAllBtn", true)[0]).PerformClick());
                        }
                        else if (form != null && (!clicked || boxSeen))
                        {
                            // The dialog is closed at once when nothing was clicked, or after the
                            // message box has been seen; closing it lets CheckForUpdates return.
                            form.Close();
                        }
                    };
                    timer.Start();
                    UpdateForm.CheckForUpdates();
                    timer.Dispose();

                    Assert.Equal(version == "9.0.0.0" ? "Newer" : "Latest", label);
                    Assert.Equal(version == "9.0.0.0", boxShown);
                }
            }
        }

        /// <summary>
        /// The Updates dialog runs inside the main window's message loop, as Help - Check for
        /// Updates shows it; that loop (and the program) ends once the installer is started.
        /// </summary>
        [Fact]
        public void AnAcceptedUpdateEndsTheProgramOnceTheInstallerIsStarted()
        {
            OwnSettingsAndSession();
            // The installer file shipped beside the test assembly is served along with its real
            // MD5, so the checksum check passes.
            string installer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UpdateSiteServer.InstallerName);
            using (UpdateSiteServer site = StartSite("9.0.0.0", UFile.GetMD5HashFromFile(installer)))
            {
                // Overwrites the short text file StartSite wrote, so the served installer matches
                // the served checksum.
                File.Copy(installer, Path.Combine(_root, "site", UpdateSiteServer.InstallerName), true);
                Configuration.WriteStringValue("UPDATES", "URL", site.Url);
                var main = new Form();
                // Application.Run on this context ends when its MainForm closes or on
                // Application.Exit.
                var program = new ApplicationContext(main);
                // ended starts true and is set false only on the timeout path.
                bool clicked = false, ended = true;
                int ticks = 0;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.OfType<UpdateForm>().FirstOrDefault();
                    // The click is queued only once, because clicked is set on the first tick that
                    // finds the dialog.
                    if (form != null && !clicked) form.BeginInvoke(() => ((Button)form.Controls.Find("updateAllBtn", true)[0]).PerformClick());
                    clicked |= form != null;
                    // Still running after 30 s: a window of the test's own lets the loop end.
                    if (++ticks >= 150) { ended = false; program.MainForm = new Form(); program.MainForm.Show(); Application.Exit(); }
                };
                // The timer starts and the check opens only once the main window is shown, so the
                // dialog runs inside the loop that Application.Run started.
                main.Shown += (s, e) => { timer.Start(); UpdateForm.CheckForUpdates(); };
                Application.Run(program);
                timer.Dispose();

                Assert.True(ended);
            }
        }

        /// <summary>
        /// File - Open URL downloads on the window's thread, to which the download's completion is
        /// posted (a WindowsFormsSynchronizationContext).
        /// </summary>
        [Fact]
        public void OpenUrlOpensTheProjectAtTheAddress()
        {
            OwnSettingsAndSession();
            using (UpdateSiteServer site = StartSite("9.0.0.0", null))
            {
                File.WriteAllText(Path.Combine(_root, "site", "herds.velnotro"), "[HEADER]\r\nmodule=livestock\r\n");
                string loaded = null;
                // DefaultValue.Mock makes members that have no setup return mocks instead of null.
                var module = new Mock<IModuleExt> { DefaultValue = DefaultValue.Mock };
                // The module also implements IUserReadyModule, and the callback records the
                // contents of the file it is asked to load.
                module.As<IUserReadyModule>().Setup(m => m.UserLoadFromIniFile(It.IsAny<string>())).Callback<string>(p => loaded = File.ReadAllText(p));
                // The module dispatcher, on first use, needs a module beside the program.
                string adam = Configuration.FileInProgramDirectory("ADAM" + Path.DirectorySeparatorChar);
                Directory.CreateDirectory(adam);
                // The archive holds one entry, INI/tables_eng.ini, and no content.
                using (var zip = new ZipOutputStream(File.Create(Path.Combine(adam, "urltest.adam")))) zip.PutNextEntry(new ZipEntry("INI/tables_eng.ini"));
                // The splash progress is a mock whose Bar is a real ProgressBar.
                Configuration.SplashProgress = Mock.Of<ISplashForm>(f => f.Bar == new ProgressBar());
                ModulesDispatcher.CurrentModule = module.Object;
                // IsBackground keeps a hung window thread from holding the test process open, and
                // Join limits the wait to 30 seconds.
                var window = new Thread(() =>
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    using (var main = new MainForm())
                        typeof(MainForm).GetMethod("OpenWebProject", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { site.Url + "herds.velnotro" });
                }) { IsBackground = true };
                window.SetApartmentState(ApartmentState.STA);
                window.Start();
                bool done = window.Join(30000);
                // These statics are shared with other tests, so they are reset whether or not the
                // thread finished.
                ModulesDispatcher.CurrentModule = null;
                Configuration.MainFormReference = null;
                Configuration.SplashProgress = null;

                Assert.True(done);
                Assert.Equal("[HEADER]\r\nmodule=livestock\r\n", loaded);
            }
        }

        /// <summary>
        /// Mono's message box draws its text itself; the text is a field of the box.
        /// </summary>
        private static string MessageOf(Form box)
        {
            // Walks the box's type and its base types, matching any private string field that
            // equals the expected text; otherwise the box's Text is returned.
            for (Type t = box.GetType(); t != null; t = t.BaseType)
                foreach (var field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                    if (field.FieldType == typeof(string) && (string)field.GetValue(box) == "Wrong checksum")
                        return "Wrong checksum";
            return box.Text;
        }

        [Fact]
        public void ClosingWithoutAddressIsRememberedAndAValidRegistrationIsMailedAndTurnsRegistered()
        {
            OwnSettingsAndSession();
            using (UpdateSiteServer site = StartSite("9.0.0.0", null))
            {
                // The registration mail goes to the local server's SMTP port.
                Configuration.WriteStringValue("REGISTRATION", "EmailServer", "127.0.0.1");
                Configuration.WriteStringValue("REGISTRATION", "EmailServerPort", site.SmtpPort.ToString());

                // Closing the registration form without an address remembers "no notification".
                var form = new RegistrationForm();
                // Showing and then closing the form with no address entered runs its closing
                // logic.
                form.Show();
                form.Close();
                Assert.Equal(RegStatus.silent_email, Configuration.ReadStringValue(RegStatus.reg_section, "Email", ""));
                Assert.Equal(RegistrationStatus.Unregistered, RegStatus.GetRegistrationStatus());

                Assert.False(UInternet.IsValidEmailAddress("not an address"));
                // A valid address is mailed to the server and marks the program registered.
                UInternet.QuietlyRegisterEmailAddress("user@example.org");

                Assert.Equal(RegistrationStatus.Registered, RegStatus.GetRegistrationStatus());
                // Exactly one file is expected in the registrations folder, and it holds the
                // mailed address.
                Assert.Contains("user@example.org", File.ReadAllText(Directory.GetFiles(site.RegistrationsFolder).Single()));
            }
        }
    }
}
