/*
 * Waits until a named global mutex can be acquired, then silently runs an installer into a target
 * directory and starts the application's executable from there. Main polls the mutex in a loop and
 * keeps a wait form responsive with Application.DoEvents. The form's abort button sets a shared
 * flag that ends the polling. Once the mutex is held, PayLoad runs the installer and waits for it
 * to exit. After the loop, Main starts the executable whether the payload ran or the user aborted.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace UpdateBroker
{
  internal static class Program
  {
    /// <summary>
    /// Shared by Main, PayLoad and InitWaitForm; each InitWaitForm call replaces it with a new
    /// form.
    /// </summary>
    static   WaitForm _waitForm;
    /// <summary>
    /// Set only by the abort button handler and checked once per polling round.
    /// </summary>
    static   bool     _abort;

    /// <summary>
    ///   Der Haupteinstiegspunkt für die Anwendung.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      // Both arguments are Base64-encoded UTF-8 strings: the installer path first, then the
      // installation directory.
      if (args.Length < 2)
      {
        WaitForm mb = new WaitForm { Msg = "Installer file name and installation directory required!" };
        mb.AbortButtonVisible = false;
        mb.Show();
        MessageBox.Show(mb, "Installer file name and installation directory required!");
        return;
      }
      const string strCreatorOwner = "Global\\VelnoTro_software_platform";
      MutexSecurity mSec       = new MutexSecurity();

      SecurityIdentifier sid =
        new SecurityIdentifier(WellKnownSidType.CreatorOwnerSid, null);
      // Full control for the creator owner and for authenticated users lets processes of other
      // signed-in users open the same Global mutex.
      MutexAccessRule rule = new MutexAccessRule(sid, MutexRights.FullControl, AccessControlType.Allow);
      mSec.AddAccessRule(rule);

      SecurityIdentifier sidUsers =
        new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid,
                               null);
      rule = new MutexAccessRule(sidUsers, MutexRights.FullControl,
                                 AccessControlType.Allow);
      mSec.AddAccessRule(rule);


      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      InitWaitForm("Waiting to close all instances of VelnoTro");
      while (!_abort)
      {
        Thread.Sleep(100);
        Application.DoEvents();
        // Opened or created each round and disposed at its end. WaitOne(0) returns at once, and
        // true means this thread now holds the mutex.
        using (var m = new Mutex(true, strCreatorOwner, out bool   _, mSec))
        {
          if (!m.WaitOne(0, false))
          {
            // Reopens the wait form if it was closed meanwhile.
            if (_waitForm == null) InitWaitForm("Waiting to close all instances of VelnoTro");
            else if (!_waitForm.Visible) InitWaitForm("Waiting to close all instances of VelnoTro");
          }
          else
          {
            PayLoad(args);
            break;
          }
        }
        Thread.Sleep(100);
        Application.DoEvents();
      }

      string installationDir = Encoding.UTF8.GetString(Convert.FromBase64String(args[1]));
      new Process { StartInfo = { FileName = installationDir + Path.DirectorySeparatorChar + "VelnoTro.exe" } }.Start();
    }

    private static void PayLoad(System.Collections.Generic.IList<string> args)
    {
      _waitForm.Msg = "Updating VelnoTro";
      Application.DoEvents();
      string installerFile   = Encoding.UTF8.GetString(Convert.FromBase64String(args[0]));
      string installationDir = Encoding.UTF8.GetString(Convert.FromBase64String(args[1]));
      _waitForm.AbortButtonVisible = false;
      // The installer gets /S and /D=, with the directory appended unquoted as the last argument.
      Process proc = new Process { StartInfo = { FileName = installerFile 
                                               , Arguments = $" /S /D={installationDir}"
                                               , UseShellExecute = false 
                                               } };
      proc.Start();
      // Polls instead of WaitForExit so the form keeps repainting.
      while (!proc.HasExited)
      {
        Application.DoEvents();
        Thread.Sleep(100);
      }
      _waitForm.Msg = "Update completed";
      Application.DoEvents();
      // Keeps the completion message visible for one second before leaving the message loop.
      Thread.Sleep(1000);
      Application.Exit();
    }

    static void InitWaitForm(string msg)
    {
      _waitForm = new WaitForm { Msg = msg };
      _waitForm.AbortClicked       += BClick;
      _waitForm.AbortButtonVisible =  true;
      _waitForm.Show();
      Application.DoEvents();
    }

    static void BClick(object sender, EventArgs e)
    {
      _abort = true;
    }

    private static void WaitFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      e.Cancel = true;
    }
  }
}
