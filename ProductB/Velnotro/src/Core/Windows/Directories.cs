/*
 * Moves a directory on Windows, renaming it in one step when both paths share a root and moving
 * its files one at a time otherwise. Both routes retry on IOException and then clear access-rule
 * protection on what was moved, so it takes its permissions from its new parent. DeleteDirectory
 * deletes recursively and then waits until the directory no longer exists.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Threading;

namespace Velnotro.Core.Windows
{
  public static class Directories
  {
    public static void Move(string from, string to)
    {
      if (IsOnSameDisk(from, to))
      {
        MoveWhenBothOnSameDisk(from, to);
      }
      else
      {
        MoveFileByFile(from, to);
      }
    }

    public static bool IsOnSameDisk(string path1, string path2)
    {
      var disk1 = Path.GetPathRoot(path1);
      var disk2 = Path.GetPathRoot(path2);
      // The roots are compared ignoring case, so "C:\a" and "c:\b" count as the same disk.
      return disk1.Equals(disk2, StringComparison.InvariantCultureIgnoreCase);
    }

    public static void DeleteDirectory(string to)
    {
      if (Directory.Exists(to))
      {
        Directory.Delete(to, true);

        // This spins until the deletion shows up in Directory.Exists before returning to the
        // caller.
        while (Directory.Exists(to))
        {
          Thread.SpinWait(100);
        }
      }
    }

    private static void MoveFileByFile(string from, string to)
    {
      // Only files directly inside the source folder are moved; its subdirectories and the source
      // folder itself are left in place.
      Directory.CreateDirectory(to);

      var dirInfo = new DirectoryInfo(from);
      foreach (var file in dirInfo.GetFiles())
      {
        // Each file gets up to 11 attempts with 50 ms between them; the IOException from the 11th
        // attempt is rethrown.
        for (var tryCount = 0; tryCount <= 10; tryCount += 1)
        {
          try
          {
            string fileName = Path.Combine(to, file.Name);
            file.MoveTo(fileName);

            while (File.Exists(to))
            {
              Thread.SpinWait(100);
            }

            ResetFileAccessControl(fileName);

            // file was successfully moved
            break;
          }
          catch (IOException)
          {
            if (tryCount == 10)
            {
              throw;
            }
            else
            {
              Thread.Sleep(50);
              continue;
            }
          }
        }
      }
    }

    public static void ResetFileAccessControl(string path)
    {
      var fileInfo = new FileInfo(path);
      FileSecurity fileSecurity = fileInfo.GetAccessControl();
      // Turning protection off makes the item take inherited rules from its new parent; the second
      // argument only matters when protection is being turned on.
      fileSecurity.SetAccessRuleProtection(false, false);
      fileInfo.SetAccessControl(fileSecurity);
    }

    public static void ResetDirectoryAccessControl(string path)
    {
      var directoryInfo = new DirectoryInfo(path);
      DirectorySecurity fileSecurity = directoryInfo.GetAccessControl();
      fileSecurity.SetAccessRuleProtection(false, false);
      directoryInfo.SetAccessControl(fileSecurity);
    }

    private static void MoveWhenBothOnSameDisk(string from, string to)
    {
      // CreateDirectory also creates any missing parents, and Delete removes only the leaf, so the
      // parents remain for Directory.Move. If the destination already exists and holds entries,
      // Delete throws here, outside the retry loop.
      Directory.CreateDirectory(to); // have to create to, delete it and then move as directory.move doesn't work if the destination exists
      Directory.Delete(to);

      for (var tryCount = 0; tryCount <= 10; tryCount += 1)
      {
        try
        {
          Directory.Move(from, to);

          // This waits until the source path is gone before the access rules of the destination
          // are reset.
          while (Directory.Exists(from))
          {
            Thread.SpinWait(100);
          }

          ResetDirectoryAccessControl(to);

          // directory was successfully moved
          break;
        }
        catch (IOException)
        {
          if (tryCount == 10)
          {
            throw;
          }
          else
          {
            Thread.Sleep(50);
            continue;
          }
        }
      }
    }
  }
}
