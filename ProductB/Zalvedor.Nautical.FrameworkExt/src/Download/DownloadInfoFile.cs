/*
 * Saves a download's MD5 text and byte length as a two-line ASCII file, MD5 first, and parses such
 * a file back into an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Zalvedor.Nautical.FrameworkExt.Download
{
  internal class DownloadInfoFile
  {
    public DownloadInfoFile(string downloadMd5, long length)
    {
      Md5 = downloadMd5;
      Length = length;
    }

    public string Md5 { get; set; }
    public long Length { get; set; }
    internal void WriteFile(string filename)
    {
      File.WriteAllLines(filename, new List<string> { Md5, Length.ToString() }, System.Text.Encoding.ASCII);
    }

    /// <summary>
    /// Returns null when the file is absent or does not have exactly two lines. A second line that
    /// is not an integer makes Convert.ToInt64 throw.
    /// </summary>
    internal static DownloadInfoFile FromFile(string filename)
    {
      if(!File.Exists(filename))
      {
        return null;
      }
      string[] contents = File.ReadAllLines(filename);
      if(contents.Length != 2)
      {
        return null;
      }
      return new DownloadInfoFile(contents[0], Convert.ToInt64(contents[1]));
    }
  }
}
