/*
 * Lets the user pick where to save a ZIP report, then packs the files of the work folder's Debug
 * subfolder into it. If the save dialog is not confirmed, no archive is created.
 */
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;

using VelnoTro;


namespace VelnoTro
{
	public static class DebugArchive
	{
		public static void SaveDebugArchive(string workFolder)
		{
			string archiveName = GetDebugArchiveName();
			// GetDebugArchiveName returns an empty name when the dialog is cancelled, and that
			// case skips archiving.
			if (archiveName != string.Empty)
				CreateDebugArchive(workFolder, archiveName);

		}

		private static void CreateDebugArchive(string workFolder, string archiveName)
		{
			string debugFolder = GetDebugFolder(workFolder);
			FastZip archiver = new FastZip();

			// Passing false for recursion means only files directly in the Debug folder go into
			// the ZIP, not its subfolders.
			archiver.CreateZip(archiveName, debugFolder, false, string.Empty);
		}

		private static string GetDebugArchiveName()
		{
			SaveFileDialog SD = new SaveFileDialog();
			SD.FileName = "ErrorReport.zip";
			SD.DefaultExt = "zip";
			SD.Filter = "ZIP|*.zip";

			// The dialog is owned by the main form, so it opens modally over it.
			if (SD.ShowDialog(VelnoTro.Config.Configuration.MainFormReference) != DialogResult.OK)
				return string.Empty;

			return SD.FileName;
		}
		public static string GetDebugFolder(string workFolder)
		{
			string str;
			// For a work folder "C:\work" this gives "C:\work\Debug", the folder TModuleInfo makes; a
			// trailing separator on the input would double it.
			str = string.Format("{0}{1}Debug", workFolder, Path.DirectorySeparatorChar);
			return str;
		}
	}
}
