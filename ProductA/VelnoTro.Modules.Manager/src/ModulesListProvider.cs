/*
 * Builds and caches the list of module entries found as .adam zip archives in the program's ADAM
 * directory, naming each one from a MODULE/NAME value in ini files packed inside the archive.
 * GetModuleEntries fills the static cache on first use through RefreshModuleEntries and then hooks
 * GetModuleEntryByTag into TEXT.ModulesConnector; later calls return that same list until
 * RefreshModuleEntries replaces it. For each archive, GetModuleName has ExtractFile and
 * DecompressAndWriteFile copy the English and current-language tables ini to temporary files,
 * reads the name from both, deletes them, and prefers the local name.
 */
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using VelnoTro.Local;
using System.IO;
using VelnoTro.Utils;
using System;
using VelnoTro.Config;
using VelnoTro.Core.Utils;

namespace VelnoTro.Modules.Manager
{
    public class ModulesListProvider : Core.Interfaces.IModuleEntrySupplier
    {
        /// <summary>
        /// Shared by every caller and every instance; null until the first load, then replaced as a
        /// whole on each refresh.
        /// </summary>
        private static List<ModuleEntry> _cache;

        public static List<ModuleEntry> GetModuleEntries()
        {
            if (_cache != null) return _cache;

            RefreshModuleEntries();
            // Set only on the call that fills the cache and only after the list exists, so if
            // loading throws the connector stays unassigned.
            TEXT.ModulesConnector = GetModuleEntryByTag;

            return _cache;
        }

        public static void RefreshModuleEntries()
        {
            var adamPath = Configuration.FileInProgramDirectory("ADAM" + Path.DirectorySeparatorChar);

            // The cache is reset before the directory is read, so when the exceptions below are
            // thrown they leave an empty, non-null list, and later GetModuleEntries calls return
            // it without reloading.
            _cache = new List<ModuleEntry>();
            FileInfo[] info;

            try
            {
                info = new DirectoryInfo(adamPath).GetFiles("*.adam");
            }
            catch (DirectoryNotFoundException dnf)
            {
                Log.WriteException(dnf);
                throw new Exception("Modules directory is not found: " + adamPath);
            }

            // Only a folder with no *.adam files at all is fatal; files that match the mask but
            // are not zip archives are skipped in the loop.
            if (info.Length == 0)
            {
                throw new Exception("No modules." +
                                    "Program must be reinstalled");
            }

            foreach (var fileInfo in info)
            {
                var filename = fileInfo.FullName;

                if (!UFile.IsZipFileType(filename)) continue;

                // For example, Stock.adam gives the tag stock, and GetModuleEntryByTag compares
                // tags case-sensitively against this lower-cased form.
                string moduleTag = Path.GetFileNameWithoutExtension(filename).ToLower();
                ModuleEntry moduleEntry = new ModuleEntry { ModuleTag = moduleTag, ModuleName = GetModuleName(filename), Enabled = true };

                _cache.Add(moduleEntry);
            }

            _cache.Sort();
        }

        public static ModuleEntry GetModuleEntryByTag(string tag)
        {            
            // Going through GetModuleEntries makes a lookup before any load fill the cache first;
            // an unknown tag, or one in a different case, returns null.
            var entries = GetModuleEntries();
            foreach (var entry in entries)
            {
                if (entry.ModuleTag == tag)
                    return entry;
            }            

            return null;
        }

        private static string GetModuleName(string adamFile)
        {
            var fileEnglish = UFile.MyGetTempFileName("MODMAN");
            var fileLocal = UFile.MyGetTempFileName("MODMAN");
            ExtractFile(adamFile, fileEnglish, fileLocal);

            var cIni = new cIni(fileEnglish);
            // Passed as the default value, and the comparison below uses it to decide whether the
            // local ini supplied a name.
            var reservStr = "*^&*(^&%^&*%^&$%&#$";
            var englishName = cIni.ReadValue("MODULE", "NAME", reservStr);

            // Each temp file is removed from the ini cache and deleted right after its single
            // value is read.
            cIni.DropFromCache(fileEnglish);
            File.Delete(fileEnglish);

            cIni = new cIni(fileLocal);
            var nameLocal = cIni.ReadValue("MODULE", "NAME", reservStr);

            cIni.DropFromCache(fileLocal);
            File.Delete(fileLocal);

            // When the local ini is missing from the archive or has no NAME, the English name is
            // used; if neither has one, the default marker itself is returned.
            var retval = nameLocal == reservStr ? englishName : nameLocal;
            return retval;
        }

        private static void ExtractFile(string source, string fileEnglish, string fileLocal)
        {
            // With the language eng, both tests below match the same entry: the first copy
            // consumes it, so the local file gets no data and GetModuleName falls back to the
            // English name.
            var local = Configuration.GetVelnoTroLanguage().ToLower();

            ZipInputStream zis = null;
            try
            {
                zis = new ZipInputStream(File.OpenRead(source));

                ZipEntry ze;
                while (((ze = zis.GetNextEntry())) != null)
                {
                    // Only the base name is compared, so the ini is found at any folder depth;
                    // directory entries have an empty name and are skipped.
                    var fileName = Path.GetFileName(ze.Name);
                    if (string.IsNullOrEmpty(fileName)) continue;

                    if (fileName.ToLower() == "tables_eng.ini")
                    {
                        DecompressAndWriteFile(fileEnglish, zis);
                    }

                    if (fileName.ToLower() == "tables_" + local + ".ini")
                    {
                        DecompressAndWriteFile(fileLocal, zis);
                    }
                }
            }
            finally
            {
                if (zis != null)
                    ((Stream)zis).Close();
            }
        }
        private static void DecompressAndWriteFile(string destination, ZipInputStream source)
        {
            FileStream dest = null;

            try
            {
                dest = File.Create(destination);
                // Copies the current zip entry in 16 KB chunks until Read returns 0, which marks
                // the end of that entry.
                var buffer = new byte[16384];
                while (true)
                {
                    var count = source.Read(buffer, 0, buffer.Length);
                    if (count > 0) dest.Write(buffer, 0, count);
                    else break;
                }
            }
            finally
            {
                if (dest != null) dest.Close();
            }
        }

        #region Implementation of IModuleEntrySupplier

        /// <summary>
        /// Reaches the same static cache as the static methods, so every instance sees the same
        /// entries.
        /// </summary>
        public Core.Interfaces.IModuleEntry GetModuleEntryInfo(string moduleTag)
        {
            return GetModuleEntryByTag(moduleTag);
        }

        #endregion
    }
}
