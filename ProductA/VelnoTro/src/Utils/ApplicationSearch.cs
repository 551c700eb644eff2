/*
 * Locates the Excel or Stata program. It first tries the path from the handler registered for the
 * file extension, then searches by name with the velnotro.ini file, and returns an empty string
 * when neither gives an existing file.
 */
using System;
using System.IO;

namespace VelnoTro.Utils
{
  public static class ApplicationSearch
  {
    /// <summary>
    /// Resolved through the session on each access.
    /// </summary>
    private static string _indexFile {
      get { return VelnoTro.VelnoTro_Session.GetIniFileFullName("velnotro.ini"); }
    }
    public static string AutoExcelPath()
    {
      string path = ApplicationSearchCore.ExtensionHandler(".xls");
      if (File.Exists(path))
        return path;
        
      path = ApplicationSearchCore.SearchFor("EXCEL", _indexFile);
      if (File.Exists(path))
        return path;
      
      return String.Empty;
    }

    public static string AutoStataPath()
    {
      string path = ApplicationSearchCore.ExtensionHandler(".dta");
      if (File.Exists(path))
        return path;
        
      path = ApplicationSearchCore.SearchFor("STATA", _indexFile);
      if (File.Exists(path))
        return path;
        
      return String.Empty;
    }

  }
}
