/*
 * Creates, on first access, a single working folder per process that holds the program's session
 * files. Unless configuration names a redirection folder, a fresh temporary folder is made and
 * filled from velnotro_session.zip in the program directory, and the finalizer deletes it. A
 * redirected folder is used as it is and is never deleted. Static helpers build paths under the
 * folder, including its ADO, INI and per-module ADAM subfolders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Utils;

namespace VelnoTro
{
	public class VelnoTro_Session
	{
		/// <summary>
		/// Sentinel default for the configuration read: any configured value other than this string
		/// turns redirection on.
		/// </summary>
		const string IRV = "!@#$IMPOSSIBLE_REDIRECTION_VALUE$#@!";

		private static bool _SessionIsRedirected = false;

		static VelnoTro_Session _SingleSession;

		public static bool SessionIsRedirected
		{
			get
			{
				return _SessionIsRedirected;

			}
		}

		public static VelnoTro_Session GetSession
		{
			get
			{
				if (_SingleSession == null)
				{
					Trace.WriteLine("SESSION >> Creating new session");
					string Redir = Configuration.ReadStringValue("APPLICATIONS", "VELNOTRO_session", IRV);

					_SessionIsRedirected = !(Redir == IRV);

					// The instance is stored before the folder checks, so AdoFolder, IniFolder and
					// SessionFolder, which call GetSession again, get this instance instead of
					// starting another creation.
					_SingleSession = new VelnoTro_Session();

					if (_SessionIsRedirected)
					{
						Trace.WriteLine("Session is going to be redirected");
						// The separator is appended so that AdoFolder and IniFolder can add their
						// names directly.
						_SingleSession._SessionFolder = Redir + Path.DirectorySeparatorChar;
						// Missing ADO or INI subfolders are only reported in a message box; the
						// session is still created.
						if (!Directory.Exists(AdoFolder))
						{
							MessageBox.Show("No ADO subfolder in the session redirection folder");
						}
						if (!Directory.Exists(IniFolder))
						{
							MessageBox.Show("No INI subfolder in the session redirection folder");
						}
					}
					else
					{
						Trace.WriteLine("Session is not going to be redirected");
						_SingleSession._SessionFolder = UFile.MyGetNewTempFolderName(@"SESSION");
						Directory.CreateDirectory(_SingleSession._SessionFolder);
						Trace.WriteLine("New session folder created: " + _SingleSession._SessionFolder);

						Trace.WriteLine("Unpacking session files");
						UnpackSession();
					}
					Directory.CreateDirectory(SessionFolder + Path.DirectorySeparatorChar + @"Modules");

				}
				return _SingleSession;
			}
		}


		string _SessionFolder = "";
		public static string SessionFolder
		{
			get
			{
				return GetSession._SessionFolder;
			}
		}
		public static string AdoFolder
		{
			get
			{
				return GetSession._SessionFolder + @"ADO\";
			}
		}

		public static string IniFolder
		{
			get
			{
				return GetSession._SessionFolder + @"INI\";
			}
		}



		~VelnoTro_Session()
		{
			// Deletes the temporary folder only for a non-redirected session. Any failure to
			// delete is caught, so the finalizer never throws.
			if (!_SessionIsRedirected)
			{
				Trace.WriteLine("SESSION >> Destroying singleton");
				try
				{
					Directory.Delete(_SessionFolder, true);
				}

				catch
				{

				}
			}
			else
			{
				Trace.WriteLine("SESSION >> No cleanup is necessary for a redirected session");
			}
		}

		public static string GetIniFileFullName(string IniFile)
		{
			return IniFolder + IniFile;
		}

		public static string FileInSessionFolder(string filename)
		{
			string result = SessionFolder + Path.DirectorySeparatorChar + filename;
			// Collapses repeated backslashes left by joining. On Windows, folder "s\" plus the
			// separator plus "\ADAM\m\f" gives "s\\\ADAM\m\f": one pass leaves "s\\ADAM\m\f" and a
			// second pass gives "s\ADAM\m\f", hence the loop.
			while (result.Replace(@"\\",@"\")!=result)
			{
				result = result.Replace(@"\\",@"\");

			}


			return result;
		}

		public static string FileInAdamFolder(string filename, string moduleTag)
		{
			return FileInSessionFolder(@"\ADAM\" + moduleTag + @"\" + filename);
		}


		
		private static void UnpackSession()
		{
			UnpackSessionZip();
		}


		private static bool UnpackSessionZip()
		{
			string SessionZipFileName = @"velnotro_session.zip";
			SessionZipFileName = Configuration.FileInProgramDirectory(SessionZipFileName);

			if (File.Exists(SessionZipFileName))
			{
				try
				{
					ICSharpCode.SharpZipLib.Zip.FastZip zp = new ICSharpCode.SharpZipLib.Zip.FastZip();
					zp.CreateEmptyDirectories = true;
					// Empty file and directory filters extract every entry, overwriting existing
					// files, keeping empty directories and restoring file times.
					zp.ExtractZip(SessionZipFileName, _SingleSession._SessionFolder, ICSharpCode.SharpZipLib.Zip.FastZip.Overwrite.Always, null, @"", @"", true);
				}
				catch (Exception e)
				{
					// Failures are shown to the user and reported as false, not thrown.
					MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			else
			{
				string tempStr = "Corrupt installation. File " + "velnotro_session.zip" +
				                 " is not found. Please re-install VelnoTro";
				MessageBox.Show(tempStr, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		public static string GetRedirFolderShort()
		{
			// Lower-cases the path, strips a few fixed drive prefixes and a trailing "\beta\" to
			// give a short label; other paths keep their full lower-case form.
			String redir = SessionFolder.ToLower();
			redir = redir.Replace(@"\\", @"\");
			redir = redir.Replace(@"x:\sandbox\", "");
			redir = redir.Replace(@"x:\dorvalia\_brunches\", "");
			redir = redir.Replace(@"x:\dorvalia\_branches\", "");

			if (redir.EndsWith(@"\beta\"))
			{
				redir = redir.Remove(redir.Length - (@"\beta\").Length);
			}

			return redir;
		}

		// We need this function to get the 'previews' (i.e. images files with charts)
		public static string GetPreviewFile(string moduleTag, string tableTag)
		{
			// Looks first for png_previews\<table>.png under the module's ADAM folder. Failing
			// that, it returns png_previews\<module>_<table>.png without checking that this file
			// exists; for module "m1" and table "t5" the two names are t5.png and m1_t5.png.
			string filename = string.Format(@"\png_previews\{0}.png", tableTag);
			string completeName = FileInAdamFolder(filename, moduleTag);

			if (File.Exists(completeName))
			{
				return completeName;

			}
			else
			{
				filename = string.Format(@"\png_previews\{0}_{1}.png", moduleTag, tableTag);
				completeName = FileInAdamFolder(filename, moduleTag);
				return completeName;
			}
		}
	}
}
