// Stand-in for velnotro_install.exe, the Windows installer of VelnoTro that the update site serves.
// Called as the real one is ("/S /D=<installation folder>"), it records the installation in
// <folder>/velnotro_install.log; it installs no files.
using System;
using System.IO;

namespace VelnotroInstall
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string all = string.Join(" ", args);
            int d = all.IndexOf("/D=", StringComparison.OrdinalIgnoreCase);
            if (d < 0)
            {
                Console.Error.WriteLine("usage: velnotro_install /S /D=<installation folder>");
                return 1;
            }
            string folder = all.Substring(d + 3).Trim();
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "velnotro_install.log"),
                DateTime.Now.ToString("s") + " installed (" + all + ")" + Environment.NewLine);
            return 0;
        }
    }
}
