/*
 * A compute engine that only opens the job file in Notepad and waits until the editor closes;
 * preparing and cleaning up do nothing.
 */
using System.Diagnostics;
using VelnoTro.Config;
using System.Windows.Forms;

namespace VelnoTro.ComputingEngines
{
	class CE_Viewer : CE_Primitive
	{
		public override void PrepareJobFileDependencies(string jobFileIni)
		{
		}

		public override void CleanUpAfterJobDone(string jobFileIni)
		{
		}

		public override int ExecuteJobFile(string jobFileIni)
		{
			Process p;
			p = new Process();
			p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
			p.StartInfo.FileName = @"c:\Windows\System32\notepad.exe";
			p.StartInfo.Arguments = jobFileIni;
			p.EnableRaisingEvents = false;			// To avoid need for a Exit handler
			p.Start();								// The process runs in parallel
			// Busy-waits while pumping window messages so the GUI stays responsive; while
			// Configuration.MustDie is set each pass kills the editor, and the method returns 0 in
			// every case.
			while (!p.HasExited)
			{
				Application.DoEvents();
				if (Configuration.MustDie)
				{
					p.Kill();
				}
			}
			return 0;
		}

	}

}
