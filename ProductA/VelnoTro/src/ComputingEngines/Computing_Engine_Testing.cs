/*
 * Checks a newly produced job ini file against a stored reference copy and records any mismatches.
 * ExecuteJobFile passes the project, job and testing file names from the module info to
 * TestJobIniFile. On first use, TestJobIniFile saves the job file as the reference. Otherwise it
 * walks every section and key of the reference and compares each value with the new file.
 * IsAnException skips entries that are expected to differ, and the remaining differences are
 * counted, returned and written to the testing ini.
 */
using System;
using System.IO;
using VelnoTro.Utils;
using VelnoTro.Config;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.ComputingEngines
{
  internal class CE_Testing : CE_Primitive
  {
    /// <summary>
    /// Supplies the project, job and testing file names that ExecuteJobFile uses.
    /// </summary>
    private readonly IModuleInfo _moduleInfo;
    
    public CE_Testing(IModuleInfo argModuleInfo)
    {
      _moduleInfo = argModuleInfo;
    }
    
    #region Executable Methods
    
    public override void PrepareJobFileDependencies(string jobFileIni) { }
    
    public override void CleanUpAfterJobDone(string jobFileIni) { }

    /// <summary>
    /// Takes its paths from _moduleInfo, not from jobFileIni. The result is the number of differing
    /// keys, or 0 when the reference has only just been created.
    /// </summary>
    public override int ExecuteJobFile(string jobFileIni)
    {
      int returnvalue = TestJobIniFile(_moduleInfo.FN_Project,_moduleInfo.FN_Job,_moduleInfo.FN_Testing);
      return returnvalue;
    }
    
    #endregion
    
    #region Misc. Functions
    
    /// <summary>
    /// Returns true for entries left out of the comparison: every key in UFILES and TMPFILES,
    /// RECMISS in the file-inputs section, and a fixed set of HEADER keys. Names are matched with
    /// case-sensitive equality.
    /// </summary>
    private static bool IsAnException(string section, string key)
    {
      if (section == "UFILES") {
        //Ignore these sections completely
        return true;
      }
      if (section == "TMPFILES") {
        //Ignore these sections completely
        return true;
      }

      if ((section == "HEADER") && (key == "pipe_name")) {
        return true;
      }
      if ((section == "HEADER") && (key == "output_file")) {
        return true;
      }
      if ((section == "HEADER") && (key == "exe_version")) {
        return true;
      }
      if ((section == "HEADER") && (key == "error_file")) {
        return true;
      }
      if ((section == "HEADER") && (key == "UserFile")) {
        return true;
      }
      if ((section == "HEADER") && (key == "TraceFile")) {
        return true;
      }
      if ((section == "HEADER") && (key == "TempDir")) {
        return true;
      }
      if ((section == "HEADER") && (key == "StopFile")) {
        return true;
      }
      if ((section == "HEADER") && (key == "IniPath")) {
        return true;
      }
      if ((section == "HEADER") && (key == "AdoPath")) {
        return true;
      }
      if ((section == "HEADER") && (key == "testing")) {
        return true;
      }
      if ((section == Configuration.Const_File_Inputs_Section) && (key == "RECMISS")) {
        return true;
      }
      if ((section == "HEADER") && (key == "ado_version")) {
        return true;
      }
      if ((section == "HEADER") && (key == "OptionsFile")) {
        return true;
      }
      if ((section == "HEADER") && (key == "ExePath")) {
        return true;
      }
      return false;
    }
		
    private static int TestJobIniFile(string projectFileName, string jobFileName, string testingFileName)
    {
      // The reference sits in a JobFiles folder next to the project's folder, e.g. project
      // C:\w\P\a.prj gives C:\w\P\..\JobFiles\a.job.
      string oldJobInFile = Path.GetDirectoryName(projectFileName) +
        Path.DirectorySeparatorChar+ ".." + Path.DirectorySeparatorChar + "JobFiles" +
        Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(projectFileName) +
        ".job";
			
      // With no reference yet, this job file becomes the baseline and no differences are reported.
      if (!File.Exists(oldJobInFile)) {
        Directory.CreateDirectory(Path.GetDirectoryName(oldJobInFile));
        File.Copy(jobFileName, oldJobInFile);
        return 0;
      }
			
      cIni oldJobIni = new cIni(oldJobInFile);
      cIni newJobIni = new cIni(jobFileName);
			
      string differences = string.Empty;
      string differences2 = string.Empty;
			
      int differences_count = 0;
      string vOld, vNew;
      // Only keys present in the reference are visited, so keys that exist only in the new file
      // are never reported.
      foreach (string section in oldJobIni.ReadSections()) {
        foreach (string key in oldJobIni.ReadKeys(section)) {
          // Both reads pass the same fallback, so a key absent from one file is compared against
          // the fallback text.
          vOld = oldJobIni.ReadValue(section, key, "IMPOSSIBLE_VALUE");
          vNew = newJobIni.ReadValue(section, key, "IMPOSSIBLE_VALUE");
          //difference found?
          if (vOld != vNew && !IsAnException(section, key)) {
            differences += " <[" + section + "] " + key + ">";
            differences2 += "[" + section + "] " + key + "\r\n";
            differences_count++;
          }
        }
      }
			
      // Trim removes the leading space each entry adds. An empty result means no mismatches, and
      // nothing is written.
      differences = differences.Trim();
      if (differences != "") {
        //Yep, there's some differences!  Write somestuff to the ini
        cIni oNewDifIni = new cIni(testingFileName);
        oNewDifIni.WriteValue("STATS", "jferrors", differences_count.ToString());
        oNewDifIni.WriteValue("STATS", "errors", "999");
        oNewDifIni.WriteValue("TABLES", "jobfile", differences);
        oNewDifIni.Commit();
      }
      return differences_count;
    }
    #endregion

  }
  
  internal class JobfileTester
  {
    public JobfileTester() { }
  }
}
