/*
 * Starts the Windows Forms application: it sets up logging and the session folder, hooks an ini
 * commit on shutdown, runs startup checks, then shows a splash while building the main form. With
 * no command-line arguments it runs interactively: a registration prompt, a module choice, then
 * the main form's message loop under a named machine-wide mutex. With arguments it loads a batch
 * job and hands it to the module dispatcher instead. Exit codes are 11 or 92 from the checks, -1
 * when startup throws, and 0 otherwise.
 */
using System;
using System.IO;
using System.Management;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Cryptography;
using VelnoTro.Config;
using VelnoTro.Library.Stata;
using VelnoTro.Local;
using VelnoTro.Modules.Manager;
using VelnoTro.Utils;
using VelnoTro.Dialogs;
using VelnoTro.Core;
using VelnoTro.Core.Utils;
using DSContainer.Browser;
using DSContainer.Core.Storage;

namespace VelnoTro
{
    static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            // Flushing after every write keeps trace output on disk up to the last call, even if
            // the process ends abruptly.
            Trace.AutoFlush = true;
            // SetLogName is called only when a log name is configured.
            if (!String.IsNullOrEmpty(Configuration.LogName))
            {
                Log.SetLogName(Configuration.LogName);
            }
            ContainerTypeBuilder.SetSessionFolder(VelnoTro_Session.SessionFolder);
            
            //Global declarations
            Application.EnableVisualStyles();
            // Both calls must come before the first window is created, which happens later in
            // DoChecks or SplashWork.
            Application.SetCompatibleTextRenderingDefault(false);

            //Save IniFile when application ends
            Application.ApplicationExit += Application_ApplicationExit;
            // The same handler is attached to both shutdown events, so the ini settings can be
            // committed more than once per exit.
            AppDomain.CurrentDomain.ProcessExit += Application_ApplicationExit;

            // The checks run before BatchMode is set, so they apply in both modes; a positive
            // result (11 or 92) becomes the process exit code.
            int resultChecks = DoChecks();
            if (resultChecks > 0) return resultChecks;

            // See http://www.codeproject.com/Articles/15338/Detect-if-your-application-is-executed-in-batch-mo
            Configuration.BatchMode = args.Length > 0;

            //this line is executed only if there are parameters on the commandline (namely, what we started VelnoTro with)
            if (Configuration.BatchMode)
                Configuration.CommandLineParameter = args[0];

            // The form stays unassigned only if SplashWork throws, and that path returns -1 before
            // the form is used.
            MainForm myMainForm;
            try
            {
                // SplashWork creates and shows the main form but starts no message loop; that
                // happens later in UserInteract.
                myMainForm = SplashWork();
            }
            catch (Exception e)
            {
                LethalForm l = new LethalForm();
                string m = "";
                // Walks the InnerException chain, putting each message on its own line, so an
                // outer and an inner exception give two lines after a leading newline.
                for (Exception x = e; x!=null; x=x.InnerException) { m += "\r\n" + x.Message; }
                l.DetailsTB.Text = m;
                l.ShowDialog();
                return -1;
            }

            // Read in both modes; in interactive mode it is the dialog's default, or the answer
            // itself when asking is disabled.
            string moduleTag = ModulesDispatcher.ReadLastModuleTag();

            if (!Configuration.BatchMode)
            {
                RegistrationForm.IfUnregisteredAskToRegister();
                myMainForm.RefreshRegisteredStatus();

                // Gives the only enabled tag, the last tag, or the dialog's choice; an empty
                // result means the dialog was cancelled or no module is enabled.
                moduleTag = UseDialogToAskModule(moduleTag);

                //user may set DontAskModule without OK on modules choice dialog
                if (string.IsNullOrEmpty(moduleTag))
                    return 0;

                ModulesDispatcher.SwitchToModuleByModuleTag(moduleTag);

                // Blocks until the main form closes, so background statistics are stopped only
                // after the user quits.
                UserInteract(myMainForm);
                //Switch off any background calculations
                DSContainer.Browser.StatisticsManager.StopCalculations();
            }
            else
            //batch mode
            {
                // The loader gets the whole argument array, not only args[0]; a null job skips the
                // work but still exits.
                VelnotroBatchJob job = VelnotroBatchJob.GetJobFromFile(args);
                if (job != null)
                    ModulesDispatcher.WorkInBatchMode(job);
                // Application.Exit raises ApplicationExit, so the ini settings are committed on
                // this path as well.
                Application.Exit();
            }
            return 0;
        }

        /// <summary>
        /// Writes the ini settings to disk; attached to both ApplicationExit and ProcessExit.
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            Configuration.CommitIniSettings();
        }

        /// <summary>
        /// Runs the main form's message loop while holding or opening a named Global mutex. The
        /// access rules grant full control to the creator-owner SID and to authenticated users, so
        /// processes in other sessions and accounts can open it. The form is run in every branch:
        /// the mutex acquired, held elsewhere, or abandoned.
        /// </summary>
        private static void UserInteract(MainForm f)
        {
            f.BringToFront();
            string mutexName = @"Global\VelnoTro_software_platform";
            bool mutexWasCreated;

            var mutexsecurity = new MutexSecurity();
            var everyoneSid = new SecurityIdentifier(WellKnownSidType.CreatorOwnerSid, null);
            var everyoneRule = new MutexAccessRule(everyoneSid, MutexRights.FullControl, AccessControlType.Allow);
            mutexsecurity.AddAccessRule(everyoneRule);
            SecurityIdentifier AuthUserSid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
            MutexAccessRule AuthUserRule = new MutexAccessRule(AuthUserSid, MutexRights.FullControl, AccessControlType.Allow);
            mutexsecurity.AddAccessRule(AuthUserRule);

            using (Mutex mutex = new Mutex(false, mutexName, out mutexWasCreated, mutexsecurity))
            {
                try
                {
                    // A zero timeout tests for ownership without waiting.
                    if (mutex.WaitOne(0, false))
                    {
                        Application.Run(f);
                    }
                    else
                    {
                        Mutex mutex2 = Mutex.OpenExisting(mutexName);
                        Application.Run(f);
                        // KeepAlive stops the opened handle from being collected while
                        // Application.Run is still executing.
                        GC.KeepAlive(mutex2);
                    }
                }
                catch (AbandonedMutexException)
                {
                    // WaitOne throws this when a previous owner ended without releasing the mutex.
                    Mutex mutex3 = Mutex.OpenExisting(mutexName);
                    Application.Run(f);
                    GC.KeepAlive(mutex3);
                }
            }
        }
        
        /// <summary>
        /// Hashes the UTF-8 bytes of s with MD5 and returns the 16-byte digest as 32 lowercase hex
        /// characters, two per byte through the "x2" format, so byte 0x0A becomes "0a".
        /// </summary>
        private static string StrMd5(string s)
        {
            UTF8Encoding ue = new UTF8Encoding();
            byte[] bytes = ue.GetBytes(s);

            // hash bytes
            MemoryStream ms = new MemoryStream(bytes, false);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hashBytes = md5.ComputeHash(ms);   
            ms.Close();

            // Convert the hash bytes to a string (base 16)
            StringBuilder buff = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                buff.Append(hashBytes[i].ToString("x2"));
            }
            return buff.ToString();
        }

        /// <summary>
        /// Shows the splash, runs the initialization steps in order, creates and shows the main
        /// form with its saved geometry, then keeps the splash up for at least one second before
        /// closing it.
        /// </summary>
        private static MainForm SplashWork()
        {
            SplashForm s = new SplashForm();
            UProc.SetForegroundWindow(s.Handle);
            s.Show();
            s.UseWaitCursor = true;
            s.Refresh();
            DateTime started = DateTime.Now;

            Configuration.RenameLanguageFreToFra();
            // The new instance is not kept; it is created before the worker registration that
            // follows.
            new ModulesDispatcher();

                ModulesDispatcher.RegisterWorker(new VelnotroFakeWorker());

            s.SetLabel1Default();
                s.Refresh();
            s.StatusText2 = TEXT.GetInterface("MAIN_PROGRAM", "status_cleaning");
            UFile.CleanTempFiles();

            // A missing or false Options_flag means options were never set, so first-run defaults
            // are applied, with the splash passed in for status updates.
            if (!Configuration.ReadBoolValue("OPTIONS", "Options_flag", false))
            {
                s.StatusText2 = TEXT.GetInterface("MAIN_PROGRAM", "status_init");
                OptionsForm.SetOptionsAtFirstRun(s);
            }

            OptionsForm.SetupDefaultPivotEngineIfNecessary();

            Configuration.MakeSureExistsInstallationID();

            NumericsLicense.GenerateLicenseFromIniIfEmpty();

            s.StatusText2 = TEXT.GetInterface("MAIN_PROGRAM", "status_initmodules");

            MainForm f = new MainForm();

            RestoreWindowSize(f);
            f.Show();

                s.StatusText2 = TEXT.GetInterface("MAIN_PROGRAM", "status_initcomplete");

            //Splashscreen display speed
            while ((DateTime.Now - started).TotalSeconds < 1)
            {
                // Pumps messages in 100 ms steps until one second has passed since the splash
                // appeared; a start that already took longer skips the loop.
                f.Refresh();
                Application.DoEvents();
                Thread.Sleep(100);
            }
            // Only the splash is closed; the main form stays shown and is returned to Main.
            s.Close();
            s.Dispose();

            return f;
        }

        /// <summary>
        /// Returns true if the settings folder exists or was created. On creation it also shows the
        /// modules manager so the user picks switched-off modules, then writes that choice and a
        /// test key and commits. Any exception, including one from these writes, gives false, which
        /// DoChecks turns into exit code 92.
        /// </summary>
        private static bool MakeSureRoamingFolderExists() 
        {
            string roaming = Configuration.SettingsFolder();
            try
            {
                if (!Directory.Exists(roaming))
                {
                    Directory.CreateDirectory(roaming);

                    //if settings folder did not exist, we ask the user to choose enabled/disabled modules
                    ModulesManagerForm f = new ModulesManagerForm();
                    string off = Configuration.ReadStringValue("MODULES", "SwitchedOff", "");
                    f.SwitchModulesOff(off);

                    f.StartPosition = FormStartPosition.CenterParent;
                    f.ShowDialog();

                    off = f.GetModulesOffTags();
                    cIni.DropFromCache(Configuration.ConfigFileName());
                    Configuration.WriteStringValue("MODULES", "SwitchedOff", off);

                    Configuration.WriteStringValue("MODULES", "TestKey", "TestValue");
                    Configuration.CommitIniSettings();
                }
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Returns the enabled-modules string itself when it has no space (one tag, or empty when
        /// none is enabled), or the last tag when DontAskModule is set, or else the dialog's
        /// choice. Cancelling returns empty, which makes Main exit with 0. For example, "A" returns
        /// "A" and "A B" shows the dialog.
        /// </summary>
        private static string UseDialogToAskModule(string lastModuleTag)
        {
            string enabledTags = ModulesDispatcher.EnabledModulesString.Trim();

            //single module was enabled, no point to ask
            if (enabledTags.IndexOf(" ") < 0)
                return enabledTags;

            bool dontAsk = Configuration.ReadBoolValue("DIALOGS", "DontAskModule", false);
            //query dialog disabled in Options
            if (dontAsk)
                return lastModuleTag;

            //we will use dialogue to ask where we want VelnoTro to start
            ModuleChoiceForm dlg = new ModuleChoiceForm(lastModuleTag);


            dlg.ShowInTaskbar = true;
            dlg.StartPosition = FormStartPosition.CenterParent;

            if (dlg.ShowDialog() != DialogResult.OK)
                return string.Empty;
            return dlg.ModuleTag;
        }

        private static void RestoreWindowSize(Form f)
        {
            // The pipe-separated default applies when no FormGeometry value is stored.
            UWindow.GeometryFromString(Configuration.ReadStringValue("DIALOGS", "FormGeometry", "0|0|1000|700|Maximized"), f);
        }

        /// <summary>
        /// Uses the same mutex name and access rules as UserInteract; each Mutex created here is
        /// disposed when its using block ends.
        /// </summary>
        private static Mutex SetMutex()
        {
            string mutexName = @"Global\VelnoTro_software_platform";
            bool mutexWasCreated;

            var mutexsecurity = new MutexSecurity();
            var everyoneSid = new SecurityIdentifier(WellKnownSidType.CreatorOwnerSid, null);
            var everyoneRule = new MutexAccessRule(everyoneSid, MutexRights.FullControl, AccessControlType.Allow);
            mutexsecurity.AddAccessRule(everyoneRule);
            SecurityIdentifier AuthUserSid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
            MutexAccessRule AuthUserRule = new MutexAccessRule(AuthUserSid, MutexRights.FullControl, AccessControlType.Allow);
            mutexsecurity.AddAccessRule(AuthUserRule);

            using (Mutex mutex = new Mutex(true, mutexName, out mutexWasCreated, mutexsecurity))
            {
                mutex.WaitOne(0,false);
            }
            {
                Mutex mutex = null;
                using (Mutex m = new Mutex(true, mutexName, out mutexWasCreated, mutexsecurity))
                {
                    if (!m.WaitOne(0,false))
                        mutex = null;
                    else
                        mutex = m;
                }
                return mutex;
            }
        }

        /// <summary>
        /// Returns 0 when startup may go on, 11 when SwitchToAnotherRunningVelnoTro is true, and 92
        /// after an error dialog when the settings folder cannot be ensured.
        /// </summary>
        private static int DoChecks () {
            if (UProc.SwitchToAnotherRunningVelnoTro)
                return 11;

            if (!MakeSureRoamingFolderExists())
            {
                LethalForm l = new LethalForm();
                l.DetailsTB.Text = "Can't create the settings folder for VelnoTro.\r\nConsult your system administrator for solving this problem.";
                l.ShowDialog();
                return 92;
            }
            return 0;
        }
        
    }
}
