/*
 * Sanitizes file names and deletes files and directories, retrying on IOException and spinning
 * until the entry no longer exists. Recursive deletion removes a directory's files, then its
 * subdirectories depth-first, then the emptied directory itself. It reuses the single-file and
 * non-recursive deletes with the same retry budget and checks a cancellation token before each
 * entry.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace Zalvedor.Nautical.FrameworkExt
{
	public static class IoHelper
	{
		public static string MakeValidFileName(string name)
		{
			string invalidPattern = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
			// The first alternative replaces trailing dots, and any invalid characters just before
			// them, with one underscore; the second replaces each run of invalid characters, so
			// "a:b." becomes "a_b_".
			string fileNameExpression = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidPattern);

			return Regex.Replace(name, fileNameExpression, "_");
		}

		public static void DeleteFile(String path, Int32 maxTries = Int32.MaxValue)
		{
			// Only an IOException on the final attempt is rethrown; other exception types escape
			// at once.
			for (Int32 i = 0; i <= maxTries; i++)
			{
				try
				{
					File.Delete(path);
					while (File.Exists(path))
					{
						Thread.SpinWait(100);
					}
				}
				catch (IOException)
				{
					if (i == maxTries)
					{
						throw;
					}

					Thread.SpinWait(50);
					continue;
				}
				break;
			}
		}

		public static void DeleteDirectory(String path, Boolean recursive = false, Int32 maxTries = Int32.MaxValue)
		{
			DeleteDirectory(path, CancellationToken.None, recursive, maxTries);
		}
		public static void DeleteDirectory(String path, CancellationToken cancellationToken, Boolean recursive = false, Int32 maxTries = Int32.MaxValue)
		{
			if (recursive)
			{
				RecursiveDelete(path, cancellationToken, maxTries);
				return;
			}
			for (Int32 i = 0; i <= maxTries; i++)
			{
				try
				{
					// A non-empty directory makes this throw IOException, so it is retried like a
					// locked entry.
					Directory.Delete(path);
					while (Directory.Exists(path))
					{
						Thread.SpinWait(100);
					}
				}
				catch (IOException)
				{
					if (i == maxTries)
					{
						throw;
					}

					Thread.SpinWait(50);
					continue;
				}
				break;
			}
		}

		private static void RecursiveDelete(String path, CancellationToken cancellationToken, Int32 maxTries)
		{
			if (!Directory.Exists(path))
			{
				return;
			}

			DirectoryInfo directory = new DirectoryInfo(path);
			foreach (FileInfo file in directory.EnumerateFiles())
			{
				cancellationToken.ThrowIfCancellationRequested();

				// Files go first so the directory is empty by its own non-recursive delete.
				DeleteFile(file.FullName, maxTries);
			}

			foreach (DirectoryInfo subDirectory in directory.EnumerateDirectories())
			{
				cancellationToken.ThrowIfCancellationRequested();

				RecursiveDelete(subDirectory.FullName, cancellationToken, maxTries);
			}

			DeleteDirectory(path, false, maxTries);
		}

		public static void CleanDirectory(String path)
		{
			if (Directory.Exists(path))
			{
				// No retry here; any exception from the delete or create propagates to the caller.
				Directory.Delete(path, true);
				while (Directory.Exists(path))
				{
					Thread.SpinWait(100);
				}
			}
			Directory.CreateDirectory(path);
			while (!Directory.Exists(path))
			{
				Thread.SpinWait(100);
			}
		}
	}
}
