/*
 * Extension methods that decide which application-data folders and files go into a support
 * archive, and that name the archive. Each Include method chains calls on the LogZip it receives
 * and returns it, so a caller can stack several sets before the archive is built.
 * AddGeneralInformation hands the zip's General part and a registry key to GeneralInformation.
 * SupportZipPath builds a time-stamped file name with a suffix for each optional area that was
 * selected.
 */
using Velnotro.Core.Services;
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace Velnotro.Core.SupportZip
{
  public static class VelnotroSpecificLogZip
  {
    public static void AddGeneralInformation(this LogZip zipper, Microsoft.Win32.RegistryKey reg)
    {
      var general = new GeneralInformation(zipper.General, [reg]);
      general.Make();
    }

    public static LogZip IncludeGeneral(this LogZip lz)
    {
      return lz.IncludeContentsOf("Logs")
        .IncludeContentsOf("EmailActivation")
        .IncludeFileListFor("NavAreas")
        .IncludeFile("backuprestorelog.txt")
        .IncludeFileListFor("Ukho\\Catalogues");
    }

    public static LogZip IncludeAenp(this LogZip lz)
    {
      return lz.IncludeContentsOf("aenp\\logs")
        .IncludeContentsOf("aenp\\permits")
        .IncludeFileListFor("aenp\\updates")
        .IncludeFileListFor("aenp\\publications");
    }

    public static LogZip IncludeCharts(this LogZip lz)
    {
      return lz.IncludeContentsOf("SENC2\\Permits")
      .IncludeContentsOf("SENC2\\Logs", TimeSpan.FromDays(30.0))
      .IncludeContentsOf("SENC2\\UCS\\Permits")
      .IncludeFileListFor("SENC2\\UCS\\Catalogs")
      .IncludeFileListFor("SENC2\\UCS\\Supplements");
    }

    public static LogZip IncludeChartsFullDetail(this LogZip lz)
    {
      // This lists the whole SENC2\UCS tree, rather than only the Catalogs and Supplements
      // subfolders that IncludeCharts lists.
      return lz.IncludeFileListFor("SENC2\\UCS");
    }

    public static LogZip IncludeWeather(this LogZip lz)
    {
      return lz.IncludeContentsOf("WeatherRouteOpt")
        .IncludeFileListFor("Grib");
    }

    public static string SupportZipPath(string root, DateTime utc, bool aenp, bool charts, bool chartsDetail, bool weather)
    {
      // The T and Z are copied literally and the value is not converted, so the caller must pass a
      // UTC time for the Z to be true. The invariant culture keeps the digits and separators fixed
      // on every machine.
      var fileName = utc.ToString("yyyyMMddTHHmmssZ", CultureInfo.InvariantCulture) + "_Support";
      if (aenp)
      {
        fileName += "_AENP";
      }
      if (charts)
      {
        fileName += "_Chart";
      }
      if (chartsDetail)
      {
        fileName += "_ChartDetail";
      }
      if (weather)
      {
        fileName += "_Weather";
      }
      fileName += ".zip";

      // Suffixes always come in the order AENP, Chart, ChartDetail, Weather; with only aenp and
      // weather set the result is root\Support\<stamp>_Support_AENP_Weather.zip.
      return Path.Combine(root, "Support", fileName);
    }
  }
}
