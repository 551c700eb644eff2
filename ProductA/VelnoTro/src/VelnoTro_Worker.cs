/*
 * Runs a module's job end to end from the GUI. DoEverything writes the job file and lets the
 * module inspect it, then EngageEngine picks an engine and prepares dependencies.
 * ComputeEverything starts ExecuteJobFile on its own thread while the calling thread blocks in the
 * module's ListenForClients. When the engine returns, ExecuteJobFile checks the stop-signal file
 * and the processed tables, builds the pivot input files, runs the pivot export and opens the
 * result. The static _thisModule and _thisComputeEngine hold the run's state, and worker-thread
 * calls that touch the module go through OnWindowThread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using VelnoTro.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Config;
using VelnoTro.Modules.Manager;
using VelnoTro.Utils;
using System.IO;
using VelnoTro.Modules.Common;
using PivotLibrary.Export;
using System.Globalization;
using PivotLibrary;
using PivotLibrary.Communication;
using PivotLibrary.Settings;
using VelnoTro.Local;
using VelnoTro.ComputingEngines;

using PivotLibrary.Ini;
using VelnoTro.Core.Utils;
using System.Media;
using VelnoTro.Library.Stata;
using System.Diagnostics;
using System.Threading;
using VelnoTro.Core.Tables;

namespace VelnoTro
{
	/// <summary>
	/// This class is called by many routines in VelnoTro, so is the primary interface between the modules and the GUI.
	/// It runs in the context of the GUI.
	/// </summary>
	class VelnotroFakeWorker : IVelnotroWorker
	{
		/// <summary>
		/// Forwards to the static worker so callers can reach it through the IVelnotroWorker
		/// interface.
		/// </summary>
		public void DoEverything()
		{
			VelnoTro_Worker.DoEverything();
		}
	}
	/// <summary>
	/// This class is called by many routines in VelnoTro, so is the primary interface between the modules and the GUI.
	/// It runs in the context of the GUI.
	/// </summary>
	internal static class VelnoTro_Worker
	{
		/// <summary>
		/// Severity threshold for CommunicationPipe; its comparisons rely on the declaration order
		/// Info &lt; Warn &lt; Error.
		/// </summary>
		internal enum Level
		{
			Info,
			Warn,
			Error
		}
		/// <summary>
		/// Section of the text resources from which this class reads its interface strings.
		/// </summary>
		private const string IniSection = "COMMON_MODULE";

		/// <summary>
		/// Module of the current run; DoEverything sets it and refuses to start while it is
		/// non-null.
		/// </summary>
		private static IModule _thisModule;
		/// <summary>
		/// Engine picked by EngageEngine; it persists after the run and is what
		/// RecallEngineForTestingIfNecessary checks.
		/// </summary>
		private static IComputeEngine _thisComputeEngine = null;

		public static void AddMessage(string messageText, System.Drawing.Color messageColor)
		{
			OnWindowThread(() => _thisModule.AddMessage(messageText, messageColor));
		}
		public static void AddMessage(string messageText, VelnotroColorItem c)
		{
			OnWindowThread(() => _thisModule.AddMessage(messageText, c));
		}
		public static void AddMessage(string messageText)
		{
			OnWindowThread(() => _thisModule.AddMessage(messageText, VelnotroColorItem.velnotroGreen));
		}

		/// <summary>
		/// The engine thread reaches the module's controls through the window's thread (which
		/// keeps pumping messages while the engine runs); Mono's X11 driver fails on controls
		/// touched from two threads.
		/// </summary>
		private static void OnWindowThread(Action action)
		{
			var control = _thisModule as System.Windows.Forms.Control;
			// Invoke blocks the calling thread until the action has run on the window thread; if
			// the module is not a Control, or no marshalling is needed, the action runs directly.
			if (control != null && control.InvokeRequired) control.Invoke(action);
			else action();
		}

		/// <summary>
		/// Every ModuleInfo read goes through _thisModule, so it throws a NullReferenceException
		/// when no run is active.
		/// </summary>
		private static IModuleInfo ModuleInfo
		{
			get
			{
				return _thisModule.ModuleInfo;
			}
		}

		private static void DebugMessage(string messageText)
		{
			System.Diagnostics.Trace.WriteLine(messageText);
		}


		public static void DescribeJobFile()
		{
			IModuleExt m = ModulesDispatcher.CurrentModule;
			AddMessage(m.ModuleInfo.GetJobFileDescription(), VelnotroColorItem.velnotroBlue);
		}


		private static IEnumerable<IVelnotroTable> ModuleTables { get { return _thisModule.Tables; } }
		private static ITablesProcessor TablesProcessor { get { return _thisModule.TablesProcessor; } }

		private static void KillCurrentTable()
		{
			// Clearing the current table touches controls, so it is marshalled like the messages.
			OnWindowThread(() => TablesProcessor.KillCurrentTable(ModuleTables));
		}

		private static void ExecuteJobFile()
		{
			try
			{
			ModuleInfo.WorkFolderSetDirty();	// Even if nothing generated, the dirt stain indicates a report was generated
			
			// Rebuilds the module's INI files in the work folder before the engine reads them.
			CombineCustomFiles(ModuleInfo.ModuleName.ToLower());

			// Blocks this thread until the engine returns; a nonzero exit code is only reported,
			// and processing continues.
			int exitcode = _thisComputeEngine.ExecuteJobFile(ModuleInfo.FN_Job);
			if (exitcode != 0)
			{
				string message = "Computational engine returned error code: " + exitcode;
				AddMessage(message, VelnotroColorItem.velnotroRed);
			}
			KillCurrentTable();

			// When the stop-signal file exists, result processing is skipped silently.
			if (!File.Exists(ModuleInfo.FN_StopSignal))
			{
				bool pivotPossible = TablesProcessor.HasProcessedTables(ModuleTables);

				if (pivotPossible)
				{			
					IModule module = (IModule)ModulesDispatcher.CurrentModule;
					module.CopyMessagesFile();
					string fileName;
					// The pivot's file name is stored as FN_Output and opened only when the export
					// succeeds.
					if (DoPivot(out fileName))
					{
						string compEndedText = TEXT.GetInterface(IniSection, "const_computationcompleted");
						AddMessage(compEndedText);
						ModuleInfo.FN_Output = fileName;
						OpenOutput();
					}
				}
				else
				{
					string noResults = TEXT.GetInterface(IniSection, "const_notcreated");
					AddMessage(noResults, VelnotroColorItem.velnotroRed);
				}
			}
			}
			catch (Exception ex)
			{
				// Exceptions are logged rather than rethrown, because an unhandled exception on
				// this separate thread would end the process.
				Log.WriteException(ex);
			}
			finally
			{
				// Runs on every outcome, exceptions included, so the module always receives its
				// terminal pipe message.
				_thisModule.SendTerminalMessageToPipe();
			}
		}

		private static void WriteJobFile()
		{
			DebugMessage("WriteJobFile()");
			ModuleInfo.PrepareJobFile();
			// ReportingLevel 2 or higher adds the job file description to the messages.
			if (ModuleInfo.ReportingLevel >= 2)	// Debug level
			{
				DescribeJobFile();
			}
			_thisModule.SaveToJobIniFile();
		}

		public static void DoEverything()
		{
			Configuration.CommitIniSettings();
			DebugMessage("DoEverything()");
			//  Allow only one module per session
			if (_thisModule != null)
			{
				throw new Exception("Collision in modules. Do not run several modules in parallel.");
			}
			_thisModule = ModulesDispatcher.CurrentModule;

			// In TestJobFilesOnly mode, writing the job file is all that happens.
			WriteJobFile();
			if (!ModuleInfo.TestJobFilesOnly)
			{
				_thisModule.DisableControls();
				// A false result skips the computation, but controls are still re-enabled below.
				bool proceed = _thisModule.InspectJobFile();	// Each module has its own inspector method
				if (proceed)
				{
					// The message grid is cleared only when the work folder has not yet been
					// marked dirty by an earlier ExecuteJobFile.
					if (!_thisModule.ModuleInfo.WorkFolderIsDirty())
					{
						_thisModule.ClearMessagesGrid();
					}
					EngageEngine();
					RecallEngineForTestingIfNecessary();
					SaveDebugArchiveIfNecessary();
					SystemSounds.Beep.Play();
				}
				cIni.Reset();	// Abort any pending ini write
				_thisModule.EnableControls();
				// Releases the single-run guard so the next DoEverything can start.
				_thisModule = null;
			}
		}

		private static void EngageEngine()
		{
			// The engine type follows NumericsByStata.UseNBS at the moment of each run.
			_thisComputeEngine = CE_Dispatcher.GetCurrentComputeEngine(_thisModule);
			var f = ModuleInfo.FN_Job;
			// Dependencies are prepared before ComputeEverything starts the engine thread. Cleanup
			// runs once ComputeEverything returns, which can happen while that thread is still
			// alive.
			_thisComputeEngine.PrepareJobFileDependencies(f);
			ComputeEverything();							// Module specific
			_thisComputeEngine.CleanUpAfterJobDone(f);
		}

		private static void RecallEngineForTestingIfNecessary()
		{
			// Results are checked only when a testing file name is configured.
			if (!string.IsNullOrEmpty(ModuleInfo.FN_Testing))
			{
				if (_thisComputeEngine == null)
				{
					throw new NullReferenceException("Error trying to recall a not initialized engine");
				}
				_thisComputeEngine.CheckResults(ModuleInfo.FN_Job);
			}
		}

		private static void SaveDebugArchiveIfNecessary()
		{
			string currentModuleTag = ModuleInfo.ModuleName;
			int idx = ModulesDispatcher.ModuleTagToIndex(currentModuleTag);
			// The module object is looked up by its tag just to read its debug mode.
			IModuleExt currentModule = ModulesDispatcher.VelnotroModules[idx];
			bool debugMode = currentModule.GetDebugMode();

			if (debugMode)
			{
				DebugArchive.SaveDebugArchive(ModuleInfo.WorkFolder);
			}
		}
		
		/// <summary>
		/// Runs on the caller's thread and stays inside ListenForClients while the engine thread
		/// works.
		/// </summary>
		public static void ComputeEverything()
		{
			DebugMessage("ComputeEverything()");
			// Guarantee the work folder exists before proceeding with the computation
			Directory.CreateDirectory(ModuleInfo.WorkFolder);


			// Marks the pending tables as unknown before the engine runs, so their state reflects
			// this run.
			TablesProcessor.SetUnknownForPendingTables(ModuleTables);

			// Clear stop-file flag
			bool isClear = UFile.SafeDelete(ModuleInfo.FN_StopSignal);
			// If the old stop file cannot be deleted the engine is not started, since
			// ExecuteJobFile would skip result processing anyway.
			if (!isClear)
			{
				ModulesDispatcher.CurrentModule.AddMessage("Unexpected error: could not clear the stop-file flag.", VelnotroColorItem.velnotroRed);
				return;
			}

			// Execute the job file in a separate thread
			Thread StataMain = new Thread(ExecuteJobFile);
			
			StataMain.Start();

			// Listen for terminal commands (should be paralel to StataMain)
			_thisModule.SetStatusText(TEXT.GetInterface(IniSection, "const_computing"));		
			DebugMessage("VELNOTRO: Computational engine is running. Listening for clients.");
			// ListenForClients receives the engine thread; when it returns that thread may still
			// be alive, a case reported just below.
			_thisModule.ListenForClients(StataMain);

			if (StataMain.IsAlive)
			{
				AddMessage(" > > > > > Terminated while Stata is still running", VelnotroColorItem.velnotroRed);
			}

			// Clears the current table again on this side, in addition to the clear inside
			// ExecuteJobFile.
			KillCurrentTable();

			// Finished !
			AddMessage(Configuration.Const_SeparatorLine);
		}


		/// <summary>
		/// Builds the pivot inputs and runs the export. It writes the current output name into the
		/// job file and copies each computed table's section from TablesList.velnotro into a fresh
		/// TempOutput.ini. It then adds TableTime, the notification and extra-info entries,
		/// translates errormessages.txt, runs RunPivot and writes the resulting name back. Each
		/// step is logged to pivot_status.txt in the debug folder.
		/// </summary>
		private static bool DoPivot(out string fileName)
		{
			string debugPath = Path.Combine(DebugArchive.GetDebugFolder(ModuleInfo.WorkFolder), "pivot_status.txt");
			// WriteAllText starts the status file afresh for each pivot; later steps append to it.
			File.WriteAllText(debugPath, "DoPivot()" + Environment.NewLine);

			cIni jobIni = new cIni(ModuleInfo.FN_Job);
			jobIni.WriteValue("CONFIG_FILES", "OutputFile", ModuleInfo.FN_Output);		// Secures consistency at Stata engine
			jobIni.Commit();

			// Deleted first so the output INI holds only this run's tables.
			UFile.SafeDelete(Path.Combine(ModuleInfo.WorkFolder, "TempOutput.ini"));
			cIni inStata = new cIni(Path.Combine(ModuleInfo.WorkFolder, "TablesList.velnotro"));
			cIni inPivot = new cIni(Path.Combine(ModuleInfo.WorkFolder, "TempOutput.ini"));

			string[] computedTables = TablesProcessor.GetPivotInputTables(ModuleTables);
			List<string> l = new List<string>(computedTables);
			string[] tableList = l.ToArray();
			foreach (string tablePlusPeriod in tableList)
			{
				string ModuleTag = ModuleInfo.ModuleName.ToUpper();
				// Section names join the upper-case module tag and the table name; e.g. module
				// "abc" with table "T1_P1" gives "ABC_T1_P1".
				string mod_tablePlusPeriod = ModuleTag + "_" + tablePlusPeriod;
				string[] keys = inStata.ReadKeys(mod_tablePlusPeriod);
				// A table with no section in the engine's list still gets a TableTime entry.
				if (keys != null)
				{
					foreach (string key in keys)
					{
						string value = inStata.ReadValue(mod_tablePlusPeriod, key);
						inPivot.WriteValue(mod_tablePlusPeriod, key, value);
					}
				}
				double time = TablesProcessor.GetTableTime(ModuleTables, tablePlusPeriod);
				// The invariant culture keeps the decimal separator a dot under any user locale.
				inPivot.WriteValue(mod_tablePlusPeriod, "TableTime", time.ToString(CultureInfo.InvariantCulture));
			}
			inPivot.WriteValue("NOTIFICATIONS", "file1", CommonM.NotificationsFile);
			inPivot.WriteValue("NOTIFICATIONS", "type", "0");
			PrepareExtrainfoFile("extrainfo.ini");
			inPivot.WriteValue("EXTRAINFO", "file1", "extrainfo.ini");
			inPivot.WriteValue("EXTRAINFO", "type", "5");	// Custom
			inPivot.Commit();
			DecodeErrorMessagesTxt();

			// Generate output in reporting pivot
			File.AppendAllText(debugPath, "RunPivot()" + Environment.NewLine);
			bool result = RunPivot(ModuleInfo.FN_Job, out fileName);
			File.AppendAllText(debugPath, "RunPivot() - done" + Environment.NewLine);

			// Replaces the earlier OutputFile value with the export's actual name, which is empty
			// if the pivot failed.
			jobIni.WriteValue("CONFIG_FILES", "OutputFile", fileName);
			jobIni.Commit();

			// Save copy of pivot result
			string currentModuleTag = ModuleInfo.ModuleName;
			int idx = ModulesDispatcher.ModuleTagToIndex(currentModuleTag);
			IModuleExt currentModule = ModulesDispatcher.VelnotroModules[idx];
			bool debugMode = currentModule.GetDebugMode();
			if (debugMode && File.Exists(fileName))
			{
				char sep = Path.DirectorySeparatorChar;
				var outputFileName = Path.GetFileName(fileName);
				var copyOfPivot = DebugArchive.GetDebugFolder(ModuleInfo.WorkFolder) + sep + outputFileName;
				UFile.TryCopyOverwrite(fileName, copyOfPivot);
			}
			
			return result;
		}

		// Specially for pivot reports: this file will be an Input for the Reporting Pivot
		private static void DecodeErrorMessagesTxt()
		{
			string sep = Path.DirectorySeparatorChar.ToString();
			string targetFolder = ModuleInfo.WorkFolder + sep;
			string path = targetFolder + "errormessages.txt";

			// if the file doesn't not exist, return
			if (!File.Exists(path))
				return;

			// Rewrites col1 and col2 of each MSGn section in place: values starting with ZZZ go
			// through TEXT.GetString, and values starting with FFF through DecodeFieldLabel.
			cIni fileFixes = new cIni(path);

			string m = fileFixes.ReadValue("INDEX", "items_n", "0");
			// items_n is used as the last index, so items_n=3 processes MSG0 through MSG3, and a
			// missing key processes only MSG0; a non-numeric value makes Convert throw.
			int count = Convert.ToInt32(m) + 1;
			for (int i = 0; i < count; i++)
			{
				string section = "MSG" + i.ToString(CultureInfo.InvariantCulture);
				string value = fileFixes.ReadValue(section, "col1", string.Empty);
				
				// A ZZZ value is translated first and the result is then tested for FFF, so a
				// translation that starts with FFF is decoded as well.
				if (value.StartsWith("ZZZ"))
				{
					value = TEXT.GetString(value, ModuleInfo.ModuleName);
					fileFixes.WriteValue(section, "col1", value);
				}

				if (value.StartsWith("FFF"))
					fileFixes.WriteValue(section, "col1", DecodeFieldLabel(value));

				value = fileFixes.ReadValue(section, "col2", string.Empty);
				if (value.StartsWith("ZZZ"))
				{
					value = TEXT.GetString(value, ModuleInfo.ModuleName);
					fileFixes.WriteValue(section, "col2", value);
				}

				if (value.StartsWith("FFF"))
					fileFixes.WriteValue(section, "col2", DecodeFieldLabel(value));

			}

			fileFixes.Commit();
		}

		/// <summary>
		/// Strips the three-character FFF prefix and maps field names to labels. With a dot, the
		/// first three parts are used, e.g. "FFFa.b.c" gives label(a):label(b)[c]; without a dot,
		/// the whole remainder is looked up.
		/// </summary>
		private static string DecodeFieldLabel(string messageText)
		{
			string moduleTag = ModuleInfo.ModuleName;
			messageText = messageText.Substring(3); // removing FFF. tag
			if (messageText.Contains("."))
			{
				string[] split = messageText.Split('.');
				string firstField = TEXT.GetProperFieldAttribute(split[0], "label", moduleTag);
				string secondField = TEXT.GetProperFieldAttribute(split[1], "label", moduleTag);
				string condition = string.Format("[{0}]", split[2]);

				return string.Format("{0}:{1}", firstField, secondField +  condition);
			}
			
			return TEXT.GetProperFieldAttribute(messageText, "label", moduleTag);
		}

		/// <summary>
		/// Merges the tables INI and the current language's INI into the work folder.
		/// </summary>
		private static void CombineCustomFiles(string moduleTag)
		{
			CombineCustomFiles("velnotro_tables.ini", moduleTag);
			string language = Configuration.GetVelnoTroLanguage();
			CombineCustomFiles(string.Format("velnotro_{0}.ini", language), moduleTag);
		}

		/// <summary>
		/// Copies the base file into the work folder, overwriting any existing copy, then appends
		/// the same-named file from the work folder's parent directory after a blank line when that
		/// file exists.
		/// </summary>
		private static void CombineCustomFiles(string file, string moduleTag)
		{
			string mainFile = VelnoTro_Session.FileInAdamFolder("INI" + Path.DirectorySeparatorChar + file, moduleTag);
			string customFile = Path.GetDirectoryName(ModuleInfo.WorkFolder) + Path.DirectorySeparatorChar + file;
			string destinationFile = ModuleInfo.WorkFolder + Path.DirectorySeparatorChar + file;

			File.Copy(mainFile, destinationFile, true);
			if (File.Exists(customFile))
			{
				File.AppendAllText(destinationFile,
					Environment.NewLine +
					Environment.NewLine +
					File.ReadAllText(customFile));
			}
		}

		/// <summary>
		/// Reads pivot settings from the job file and runs the matrix export, returning true with
		/// the output name only on success. An empty path, missing or erroneous settings, or zero
		/// table settings return false with fileName empty, and exceptions are shown as error
		/// messages rather than thrown.
		/// </summary>
		private static bool RunPivot(string jobFie, out string fileName)
		{
			// At Warn level, errors and warnings reach the messages but info does not.
			ICommunicationProvider provider = new CommunicationPipe(Level.Warn);
			fileName = "";
			try
			{
				if (!string.IsNullOrEmpty(jobFie))
				{
					PivotSettings settings = SettingsCollector.GetSettings(jobFie);
					if (settings == null || settings.HasErrors || settings.TableSettings.Count < 1)
					{
						provider.WriteError("Wrong initial data.");
						return false;
					}
					IExportProvider exportProvider = new MatrixExportProvider(settings, provider);
					provider.WritePivot("Pivot processing started.");
					exportProvider.ProcessBatch();
					fileName = (exportProvider as MatrixExportProvider).OutputName;
					provider.WritePivot("Pivot processing ended.");
					return true;
				}
			}
			catch (Exception ex)
			{
				provider.WriteError(ex.Message);
			}
			return false;
		}

		/// <summary>
		/// Opens FN_Output with its default program, or with the Excel path from APPLICATIONS when
		/// UseDefaultReporter is false; returns false if that path does not exist or starting
		/// fails.
		/// </summary>
		private static bool OpenOutput()
		{
			// never open output in batch mode
			if (Configuration.BatchMode)
				return true;
			try
			{
				Process p = new Process();
				bool useDefaultReared = Configuration.ReadBoolValue("APPLICATIONS", "UseDefaultReporter", true);

				if (useDefaultReared)
				{
					p.StartInfo.FileName = ModuleInfo.FN_Output;
					p.EnableRaisingEvents = false;
					// Shell execution lets the operating system open a document through its file
					// association.
					p.StartInfo.UseShellExecute = true;
					p.Start();
					return true;
				}
				else
				{
					var excelPath = Configuration.ReadStringValue("APPLICATIONS", "Excel", string.Empty);
					if (File.Exists(excelPath))
					{
						p.StartInfo.FileName = excelPath;
						// Quotes keep an output path containing spaces as a single argument.
						p.StartInfo.Arguments = "\"" + ModuleInfo.FN_Output + "\"";
						p.EnableRaisingEvents = false;
						p.Start();
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				return false;
			}
		}
		
		/// <summary>
		/// Writes a two-column listing of the job file: ROW1 holds the program version, and each
		/// section then takes one row with its name, followed by one row per key with its value.
		/// E.g. a section A with keys x and y gives ROW2=A, ROW3=x and its value, ROW4=y and its
		/// value.
		/// </summary>
		private static void PrepareExtrainfoFile(string fname)
		{
			string sep = Path.DirectorySeparatorChar.ToString();
			string extrainfoPath = ModuleInfo.WorkFolder + sep + fname;

			cIni ini = new cIni(extrainfoPath);
			ini.WriteValue("ROW1", "col1", "VelnoTro Version");
			ini.WriteValue("ROW1", "col2", Configuration.GetLocalExe_Version().ToString());

			// current jobfile
			string jobIni = ModuleInfo.FN_Job;
			cIni adeptjob = new cIni(jobIni);
			int count = 2;
			string[] sections = adeptjob.ReadSections();
			foreach (string section in sections)
			{
				ini.WriteValue("ROW" + count, "col1", section);
				count++;
				string[] keys = adeptjob.ReadKeys(section);
				foreach (string key in keys)
				{
					string value = adeptjob.ReadValue(section, key, string.Empty);
					ini.WriteValue("ROW" + count, "col1", key);
					ini.WriteValue("ROW" + count, "col2", value);
					count++;
				}
			}

			ini.Commit();
		}

		/// <summary>
		/// Passes pivot library output to the module messages, filtered by the level given at
		/// construction.
		/// </summary>
		private class CommunicationPipe : ICommunicationProvider
		{
			private readonly Level _level;
			public CommunicationPipe(Level level)
			{
				_level = level;
			}
			public void WriteInfo(string message)
			{
				// Info passes only when the level is Info itself.
				if(_level <= Level.Info)
					VelnoTro_Worker.AddMessage(message);
			}

			public void WriteError(string message)
			{
				// Passes at every level, since Error is the highest.
				if (_level <= Level.Error)
					VelnoTro_Worker.AddMessage(message, Color.Red);
			}

			public void WriteWarn(string message)
			{
				if (_level <= Level.Warn)
					VelnoTro_Worker.AddMessage(message);
			}

			public void WritePivot(string message)
			{
				// Pivot progress ignores the level and shows only when Report_Level under OPTIONS
				// is above 1, which it is not by default.
				if (Configuration.ReadInt32Value("OPTIONS", "Report_Level", 1) > 1)
					VelnoTro_Worker.AddMessage(message);
			}

		}
	}
}
