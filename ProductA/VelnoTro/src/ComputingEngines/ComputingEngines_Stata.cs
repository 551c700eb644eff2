/*
 * Drives a Stata-style statistics engine for one module. Before a job it rewrites the module's job
 * ini and writes the helper files the engine reads, then runs a master do-file through a
 * subclass-specific runner, and afterwards deletes the generated do-files.
 * PrepareJobFileDependencies fixes the order of these steps: the grid and file-label steps swap
 * strings for VVVSTR tokens through the shared SubstGen, and only after them does WriteSubstFile
 * write the collected values to PivotSubst.ini. CE_NBS runs do-files through NumericsByStata,
 * while CE_Stata10 launches the configured executable with a do command. The engine version text
 * is detected once and cached in a static field shared by all instances.
 */
namespace VelnoTro.ComputingEngines
{
  using System;
  using System.Diagnostics;
  using System.IO;
  using System.Text;
  using System.Windows.Forms;
  using VelnoTro.Config;
  using VelnoTro.Core.Interfaces;
  using VelnoTro.Core.Tables;
  using VelnoTro.Library.Invisible;
  using VelnoTro.Library.Stata;
  using VelnoTro.Lib.FileControls;
  using VelnoTro.Local;
  using VelnoTro.Modules.Manager;
  using VelnoTro.Utils;

  /// <summary>
  /// Base for engines driven by do-files. Subclasses supply the executable path, the do-file runner
  /// and the job entry point, while this class builds all inputs in the module's work folder.
  /// </summary>
  abstract class CE_StataFamily : CE_Primitive
  {
    protected IModule Module;
    protected IModuleInfo ModuleInfo;
    /// <summary>
    /// Collects strings pushed during preparation and hands back the numeric indices used in VVVSTR
    /// tokens; it is bound to SubstFileName, the file it later writes.
    /// </summary>
    protected SubstGenerator SubstGen;
    protected string SubstFileName = string.Empty;

    protected CE_StataFamily(IModule module)
    {
      // With a null module the module fields stay null, so the preparation and cleanup methods
      // need a non-null module; the subst file is placed at <work folder>\PivotSubst.ini.
      Module = module;
      // ReSharper disable once ConditionIsAlwaysTrueOrFalse
      if(module != null)
      {
        ModuleInfo = module.ModuleInfo;
        SubstFileName = string.Format("{0}{1}PivotSubst.ini", ModuleInfo.WorkFolder, Path.DirectorySeparatorChar);
        SubstGen = new SubstGenerator(SubstFileName);
      }
    }

    // Executable path
    public abstract string ExecutableFilePath { get; }

    public abstract int DoDoFile(string doFileName);

    public string ExecProductVersion
    {
      get
      {
        // this call causes an exception if module is in RC-E mode, because of invalid path
        string exeFilePath = ExecutableFilePath;
        FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(exeFilePath);
        string prodVersion = fileVersionInfo.ProductVersion.ToString();
        return prodVersion;
      }
    }

    /// <summary>
    /// Static, so the first detection made by any engine instance is reused by every instance of
    /// every subclass; an empty value means not yet detected.
    /// </summary>
    private static string _engineVersion = string.Empty;

    /// <summary>
    /// Runs a throwaway do-file that logs Stata's about output to a text log, then keeps the
    /// cleaned log text. A missing log yields a fixed message, which is non-empty and is therefore
    /// cached just like a real version.
    /// </summary>
    private void DetectVersion()
    {
      string verDoFile = UFile.MyGetTempFileName("ENGINEVERDO");
      string verLogFile = UFile.MyGetTempFileName("ENGINEVERLOG");
      File.WriteAllText(verDoFile, "clear all \r\n quietly log using \"" + verLogFile + "\", text \r\n about \r\n quietly log close\r\n");
      // The return code is ignored; success is judged only by whether the log file appeared.
      DoDoFile(verDoFile);
      if (File.Exists(verLogFile))
      {
        _engineVersion = VersionCleanup(File.ReadAllText(verLogFile));
      }
      else
      {
        _engineVersion = "Engine is not working.\r\nNo version information available.";
      }
      UFile.SafeDelete(verDoFile);
      UFile.SafeDelete(verLogFile);

    }

    /// <summary>
    /// Keeps each non-blank line trimmed, dropping the echoed about and log close commands and the
    /// two physical-memory lines. For example, the lines "Stata/SE", "" and "Total physical memory:
    /// 8 GB" give just "Stata/SE" plus a newline.
    /// </summary>
    private string VersionCleanup(string rawVersionInfo)
    {
      StringBuilder usefullInfo = new StringBuilder();
      string[] rawLines = rawVersionInfo.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
      foreach(string rawLine in rawLines)
      {
        string line = rawLine;
        if (
            (!string.IsNullOrEmpty(line.Trim()))
            &&
            (!line.StartsWith(".  about"))
            &&
            (!line.Trim().StartsWith("Total physical memory:"))
            &&
            (!line.Trim().StartsWith("Available physical memory:"))
            &&
            (!line.StartsWith(".  quietly log close"))
           )
        {
          usefullInfo.AppendLine(line.Trim());
        }
      }
      return usefullInfo.ToString();
    }

    /// <summary>
    /// The first read triggers detection, which runs the engine once; later reads return the cached
    /// static text.
    /// </summary>
    public string EngineVersion
    {
      get
      {
        if(_engineVersion == string.Empty)
        {
          DetectVersion();
        }
        return _engineVersion;
      }
    }

    /// <summary>
    /// CompileGrids and ConvertFileLabels push values into SubstGen, so WriteSubstFile must come
    /// after both of them, or their tokens would have no entries in the subst file.
    /// </summary>
    public override void PrepareJobFileDependencies(string jobFileIni)
    {
      CompileGrids();
      ConvertFileLabels();
      WriteMissingsFile();
      WriteDoFile();
      WriteSubstFile();
      CompileCustomTablesFiles();
    }

    /// <summary>
    /// Rebuilds the module's custom table and localized-label ini files from scratch by deleting
    /// them first. It then writes each table listed in the job's CUSTOM_TABS section into both
    /// files and stores the returned names, space-separated, as CUSTOM_TABS/Sequence. With nItems
    /// missing, the loop is skipped and Sequence is written empty; a non-numeric nItems makes
    /// Convert.ToInt32 throw.
    /// </summary>
    private void CompileCustomTablesFiles()
    {
      string mutableCustomTablesFile = GetCustomTablesFile();
      UFile.SafeDelete(mutableCustomTablesFile);
      cIni mutableIniTab = new cIni(mutableCustomTablesFile);
      
      string mutableCustomTablesLocFile = GetCustomTablesLocFile();
      UFile.SafeDelete(mutableCustomTablesLocFile);
      cIni mutableIniLoc = new cIni(mutableCustomTablesLocFile);

      cIni jobIni = new cIni(ModuleInfo.FN_Job);
      int n = Convert.ToInt32(jobIni.ReadValue("CUSTOM_TABS", "nItems", "0"));
      string sequence = string.Empty;

      for (int i = 0; i < n; i++)
      {
        string customTableDescriptorB64 = jobIni.ReadValue("CUSTOM_TABS", "table" + i, string.Empty);
        VelnotroTableProperties customTableDescriptor = VelnotroTableProperties.FromString64(customTableDescriptorB64);
        string tableStr = customTableDescriptor.WriteCustomTable(mutableIniTab, mutableIniLoc, ModuleInfo.ModuleName);
        // Tables returning "T1" and "T2" build " T1 T2", which is trimmed below to "T1 T2".
        sequence = sequence + " " + tableStr;
      }
      sequence = sequence.Trim();
      jobIni.WriteValue("CUSTOM_TABS", "Sequence", sequence);
    }

    /// <summary>
    /// Returns the session-relative path Modules\&lt;module&gt;\velnotro_&lt;language&gt;.ini,
    /// named by the current interface language.
    /// </summary>
    private string GetCustomTablesLocFile()
    {
      string modName = ModuleInfo.ModuleName;
      string velnotroLang = Configuration.GetVelnoTroLanguage();

      string locFile = VelnoTro_Session.FileInSessionFolder(string.Format("Modules{0}{1}{0}velnotro_{2}.ini",
      Path.DirectorySeparatorChar, modName, velnotroLang));
      return locFile;
    }

    private string GetCustomTablesFile()
    {
      string modName = ModuleInfo.ModuleName;
      string tabFile = VelnoTro_Session.FileInSessionFolder(string.Format("Modules{0}{1}{0}velnotro_tables.ini",
        Path.DirectorySeparatorChar, modName));
      return tabFile;
    }

    #region Grid data to text file

    /// <summary>
    /// Only keys of the inputs section whose "grid" parameter for this module is "1" and whose
    /// value is non-empty are expanded.
    /// </summary>
    private void CompileGrids()
    {
      cIni ini = new cIni(ModuleInfo.FN_Job);
      string[] gridTags = ini.ReadKeys(Configuration.Const_File_Inputs_Section);
      string grid;
      foreach (string gridTag in gridTags)
      {
        grid = TEXT.GetParameter(gridTag, "grid", ModuleInfo.ModuleName);
        if (grid != "1")
        {
          continue;
        }
        string gridContent = ini.ReadValue(Configuration.Const_File_Inputs_Section, gridTag, string.Empty);
        if (!string.IsNullOrEmpty(gridContent))
        {
          WriteGrid(ini, gridTag, gridContent);
        }
      }
    }

    /// <summary>
    /// Expands a grid value into its own ini section named after the grid tag. Column i takes its
    /// key stem from parameter tag&lt;i&gt;, and the row number is appended, so stem W with row 2
    /// gives key W2. Every cell is Base64 of UTF-8 text and is decoded first. Columns flagged
    /// Unicode store a VVVSTR token instead of the text, and empty cells store an empty value
    /// without pushing anything.
    /// </summary>
    private void WriteGrid(cIni iniFile, string gridTag, string gridContent)
    {
      StringMatrix gridMatrix = new StringMatrix(gridContent);
      for (int i = 0; i < gridMatrix.ColCount; i++)
      {
        var tag = TEXT.GetParameter(gridTag, "tag" + i, ModuleInfo.ModuleName);
        var unicode = TEXT.GetParameter(gridTag + "." + tag, "Unicode", ModuleInfo.ModuleName);
        for (int j = 0; j < gridMatrix.RowCount; j++)
        {
          string gmij = gridMatrix[j, i];
          byte[] b1 = Convert.FromBase64String(gmij);

          gmij = System.Text.Encoding.UTF8.GetString(b1);

          if ("1" == unicode)
          {
            string s = string.Empty;
            if (gmij != string.Empty)
            {
              int i1 = SubstGen.PushValue(gmij);
              s = "VVVSTR" + i1;
            }
            iniFile.WriteValue(gridTag, tag + j, s);
          }
          else
          {
            iniFile.WriteValue(gridTag, tag + j, gmij);
          }
        }
      }
    }
    #endregion Grid data to text file

    #region Missings file
    /// <summary>
    /// Writes MissRecode.do only when RECMISS is "1" and MV_GRID holds data; otherwise no file is
    /// written.
    /// </summary>
    private void WriteMissingsFile()
    {
      cIni iniFile = new cIni(ModuleInfo.FN_Job);
      string grid = iniFile.ReadValue(Configuration.Const_File_Inputs_Section, "MV_GRID", "");
      string recmiss = iniFile.ReadValue(Configuration.Const_File_Inputs_Section, "RECMISS", "0").Trim();
      bool mustGenerateFile = (recmiss == "1") & (!string.IsNullOrEmpty(grid));
      if (!mustGenerateFile)
      {
        return;
      }
      var missingsFileName = GetMissingsFileName();
      var missingsFileContent = GetRecodeMissingsProgram(grid);
      File.WriteAllText(missingsFileName, missingsFileContent);
    }

    protected string GetMissingsFileName()
    {
      string fileName = string.Format("{0}{1}MissRecode.do", ModuleInfo.WorkFolder, Path.DirectorySeparatorChar);
      return fileName;
    }

    /// <summary>
    /// Master.do in the work folder is the file each job run executes and the file cleanup deletes.
    /// </summary>
    protected string GetMasterDoFileName()
    {
      {
        string fileName = string.Format("{0}{1}Master.do", ModuleInfo.WorkFolder, Path.DirectorySeparatorChar);
        return fileName;
      }
    }

    protected string GetCheckDoFileName()
    {
      {
        string fileName = string.Format("{0}{1}Check.do", ModuleInfo.WorkFolder, Path.DirectorySeparatorChar);
        return fileName;
      }
    }

    #endregion Missings file

    #region Do-file related methods

    /// <summary>
    /// Assembles Master.do in this order: the subclass prefix, the session and module folder
    /// globals, ADO search paths pointed into the session folder, a Mata library index rebuild, the
    /// matrix size and decimal display settings, the settings-folder prologue, the ModuleName
    /// global, the debug global in debug mode, the velnotro_datawork command, the epilogue and the
    /// subclass exit line, all joined with CRLF.
    /// </summary>
    private void WriteDoFile()
    {
      string prologueName = Configuration.FileInSettingsFolder("Prologue.do");
      string prologue = UFile.SafeFileToString(prologueName);

      string epilogueName = Configuration.FileInSettingsFolder("Epilogue.do");
      string epi = UFile.SafeFileToString(epilogueName);

      IModuleExt currentModule =  ModulesDispatcher.CurrentModule;
      string debugflag = currentModule.GetDebugMode() ? "global VELNOTRO_DEBUG=2\r\n" : "";

      // The DecimalSeparator line starts with ***, so Stata reads it as a comment, not as a
      // setting.
      string prg = LinesMinimize 
      + "set more off " 
      + "\r\nglobal VelnoTro_Session \"" + VelnoTro_Session.SessionFolder + "\""
      + "\r\nglobal VelnoTro_SessionM \"" + VelnoTro_Session.SessionFolder + "\\ADAM\\" + ModuleInfo.ModuleName + "\\\""
      + "\r\nsysdir set PLUS \"$VelnoTro_Session\\ADO\\\""
      + "\r\nadopath ++ \"$VelnoTro_SessionM\\ADO\\\"" 
      + "\r\nmata mata mlib index " 
      + "\r\nset matsize " + Configuration.Const_DefaultMatSize
      + " \r\nset dp period" 
      + "\r\n*** global DecimalSeparator = \"" + UFormat.DecimalSeparator + "\" " 
      + "\r\n" + prologue 
      + "\r\nglobal ModuleName " + ModuleInfo.ModuleName + " " 
      + "\r\n" + debugflag 
      + "velnotro_datawork" 
      + "\r\n" +  epi 
      + "\r\n" +  LinesExit;
      File.WriteAllText(GetMasterDoFileName(), prg);
    }

    #endregion Do-file related methods

    #region File label conversion

    /// <summary>
    /// Each whitespace-separated tag in DataSources and DataSourcesSingle gets its own pass with
    /// the section suffix _&lt;tag&gt;. The tag _EMPTY, or an empty list, maps to no suffix, so "A
    /// _EMPTY" reads FILES_A and FILES.
    /// </summary>
    private void ConvertFileLabels()
    {
      IModuleProto mp = Module.ThisModuleProto;
      string dataSources = mp.DataSources.Trim() + " " + mp.DataSourcesSingle.Trim();
      dataSources = dataSources.Trim();
      if (string.IsNullOrEmpty(dataSources))
      {
        ConvertFileLabelsP(string.Empty); // e.g. Parfor
        return;
      }
      string[] dataSourceTags = dataSources.Split();
      foreach (string tag in dataSourceTags)
      {
        string prefix = tag == "_EMPTY" ? string.Empty : "_" + tag;
        ConvertFileLabelsP(prefix);
      }
      
    }
    
    /// <summary>
    /// Produces the sections in .ini file that dataCollection Stata routine reads,
    /// Implementing this step in .ado would present unnecessary contortions
    /// </summary>
    private void ConvertFileLabelsP(string prefix)
    {
      cIni iniFile = new cIni(ModuleInfo.FN_Job);
      // Reads the serialized file list from FILES<prefix>/value, then writes the derived flags to
      // the inputs section and the per-file labels and names to the LABELS<prefix> and
      // LONGFILES<prefix> sections.
      string fileSectionContent = iniFile.ReadValue("FILES" + prefix, "value", "");
      FileListSettings fList = FileListSettings.GetFromString(fileSectionContent);
      string inputsSect = Configuration.Const_File_Inputs_Section;
      iniFile.WriteValue(inputsSect, "INDLVL" + prefix, fList.Level == 1 ? "1" : "0");

      iniFile.WriteValue(inputsSect, "CHNGS" + prefix, fList.Changes ? "1" : "0");
      if (fList.Changes)
      {
        // CHNG1 and CHNG2 are stored one above Ch1 and Ch2, so a value of 0 is written as 1.
        iniFile.WriteValue(inputsSect, "CHNG1" + prefix, (fList.Ch1 + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
        iniFile.WriteValue(inputsSect, "CHNG2" + prefix, (fList.Ch2 + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
      }

      // ReSharper disable once ForCanBeConvertedToForeach
      for (int i = 1; i <= fList.Numfiles; i++)
      {
        // Items are numbered from 1 while Labels and Files are read from index 0, so item1 maps to
        // element 0. Each label and each file name is stored as a VVVSTR token rather than as raw
        // text.
        string itemStr = "item" + (i);
        string labelRaw = fList.Labels[i - 1];
        int i1 = SubstGen.PushValue(labelRaw);
        string s = "VVVSTR" + i1;
        iniFile.WriteValue("LABELS" + prefix, itemStr, s);

        string fileNameRaw = fList.Files[i - 1];
        i1 = SubstGen.PushValue(fileNameRaw);
        s = "VVVSTR" + i1;
        iniFile.WriteValue("LONGFILES" + prefix, itemStr, s);
      }
      // Both counts equal Numfiles, so a list with no files still writes n_items as 0.
      iniFile.WriteValue("LABELS" + prefix, "n_items", fList.Numfiles.ToString(System.Globalization.CultureInfo.InvariantCulture));
      iniFile.WriteValue("LONGFILES" + prefix, "n_items", fList.Numfiles.ToString(System.Globalization.CultureInfo.InvariantCulture));
      iniFile.Commit();
    }
    #endregion File label conversion

    #region Subst file creation
    /// <summary>
    /// This must run after every PushValue of the current preparation; the TOC title entry is added
    /// to the same file afterwards.
    /// </summary>
    private void WriteSubstFile()
    {
      SubstGen.WriteSubstFile();
      WriteTocTitleSubst();
    }

    private void WriteTocTitleSubst()
    {
      string modName = ModuleInfo.ModuleName;
      string title = TEXT.ModuleNameByTag(modName);
      cIni iniFile = new cIni(SubstFileName);
      // Adds the section VVVTOC_TITLE with the fixed message key and the localized module name.
      iniFile.WriteValue("VVVTOC_TITLE", "message", "ZZZTOC_TITLE");
      iniFile.WriteValue("VVVTOC_TITLE", "NAME", title);
      iniFile.Commit();
    }

    #endregion Subst file creation

    #region CleanUp
    public override void CleanUpAfterJobDone(string jobFileIni)
    {
      Module.DoCleanUp();
      string doFileName = GetMasterDoFileName();
      UFile.SafeDelete(doFileName);
      string missingsName = GetMissingsFileName();
      UFile.SafeDelete(missingsName);
    }
    #endregion CleanUp

    #region Custom missings

    
    // gridContent is Base64-encoded
    public static string GetRecodeMissingsProgram(string content)
    {
      // Null or empty content yields an empty program; otherwise the content is decoded into a
      // two-column matrix and rendered by the overload below.
      if (string.IsNullOrEmpty(content))
      {
        return string.Empty;
      }
      string[,] missingMatrix = GetMissingMatrix2Content(content);
      
      string missingsRecodeProgram = GetRecodeMissingsProgram(missingMatrix);
      return missingsRecodeProgram;
    }

    /// <summary>
    /// Rows are split on backslashes and columns on commas. Each of the first two cells is Base64
    /// of UTF-8, the first naming the variables and the second the missing values. A row without a
    /// comma makes s1[1] throw IndexOutOfRangeException, and cells after the second are ignored.
    /// </summary>
    private static string[,] GetMissingMatrix2Content(string value)
    {
      string[] rows = value.Split('\\');
      int rowCount = rows.Length;
      string[,] missMat = new string[rowCount , 2];
      for (int i = 0; i < rowCount; i++)
      {
        string[] s1 = rows[i].Split(',');
        missMat[i, 0] = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(s1[0]));
        missMat[i, 1] = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(s1[1]));
      }
      return missMat;
    }

    /// <summary>
    /// Starts with a progress-message line, appends one block per matrix row for rows 0 through
    /// GetUpperBound(0) inclusive, and ends with an extra newline.
    /// </summary>
    private static string GetRecodeMissingsProgram(string[,] missMat)
    {
      string prg = ".buffer.Progress \"STRING\" \"STRING\" \"STRING\" \"ZZZMSG_MISS\""
      + Environment.NewLine;
      for (int i = 0, iMax = missMat.GetUpperBound(0); i <= iMax; i++)
      {
        prg += GetRecodeMissingsForLine(i, missMat);
      }
      return prg + Environment.NewLine;
    }

    /// <summary>
    /// Builds one Stata replace per variable, setting it to missing where any listed value matches.
    /// A value containing &lt;, &gt; or == is used as written, and any other value gets == in
    /// front. For example, variables "age inc" with values "-9 &gt;90" give "replace age=. if
    /// (age==-9) | (age&gt;90)", and the same line for inc.
    /// </summary>
    private static string GetRecodeMissingsForLine(int lineIndex, string[,]missMat)
    {
      string varName = missMat[lineIndex, 0];
      string mvalue = missMat[lineIndex, 1];

      varName = UStrings.SpaceCleanUp(varName);
      mvalue = UStrings.SpaceCleanUp(mvalue);

      string res =string.Empty;
      foreach (string currVar in varName.Split())
      {
        string conditionStr = String.Empty;
        foreach (string currMval in mvalue.Split())
        {
          string t = currMval;
          if (!(t.Contains("<") | t.Contains(">") | t.Contains("==")))
            t = "==" + t;
          conditionStr += (conditionStr == "" ? "" : " | ") + "(" + currVar + t + ")";
        }
        res += "replace " + currVar + "=. if " + conditionStr + Environment.NewLine;
      }
      return res;
    }
    #endregion Custom missings

    /// <summary>
    /// Hooks for subclasses: LinesMinimize is put at the start of Master.do and LinesExit ends it;
    /// neither subclass here overrides them.
    /// </summary>
    protected virtual string LinesMinimize { get { return string.Empty; } }
    protected virtual string LinesExit { get { return "exit, STATA clear"; } }

  }

  /// <summary>
  /// Runs do-files through the NumericsByStata library.
  /// </summary>
  class CE_NBS : CE_StataFamily
  {
    public override string ExecutableFilePath
    {
      get { return NumericsByStata.NBSExecFullName; }
    }

    public override int ExecuteJobFile(string jobFileIni)
    {
      // Calls the library directly, so unlike DoDoFile an exception here propagates, and there is
      // no pause afterwards.
      int nBSReturn = NumericsByStata.DoDoFile(GetMasterDoFileName());
      return nBSReturn;
    }

    /// <summary>
    /// Any exception is shown in a message box and 0 is returned. Every call, failing or not, then
    /// blocks the thread for one second.
    /// </summary>
    public override int DoDoFile(string doFileName)
    {
      int retVal = 0;
      try
      {
        retVal = NumericsByStata.DoDoFile(doFileName);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
      System.Threading.Thread.Sleep(1000);
      return retVal;
    }
    public CE_NBS(IModule module)
      : base(module)
    {

    }
  }

  class CE_Stata10 : CE_StataFamily
  {
    public override string ExecutableFilePath
    {
      // The path comes from the APPLICATIONS/Stata configuration entry and is empty if none is
      // set, in which case starting the process throws.
      get { return Configuration.ReadStringValue("APPLICATIONS", "Stata", ""); }
    }

    public override int ExecuteJobFile(string jobFileIni)
    {
      int retVal = DoDoFile(GetMasterDoFileName());
      return retVal;
    }

    public override int DoDoFile(string doFileName)
    {
      string execPath = ExecutableFilePath;
      ProcessStartInfo psInfo = new ProcessStartInfo { FileName = execPath, Arguments = "do \"" + doFileName + "\"" };
      Process stataProcess = new Process { StartInfo = psInfo, EnableRaisingEvents = false };
      stataProcess.Start();
      // Waits in short steps (this runs on the worker's engine thread, while the window's own
      // thread serves the channel, so it pumps no UI messages); MustDie kills the engine, but
      // the method still returns 0 whatever the process result.
      while (!stataProcess.HasExited)
      {
        stataProcess.WaitForExit(100);
        if (Configuration.MustDie)
        {
          stataProcess.Kill();
        }
      }
      return 0;
    }

    public CE_Stata10(IModule module)
      : base(module)
    {

    }

  }
}
