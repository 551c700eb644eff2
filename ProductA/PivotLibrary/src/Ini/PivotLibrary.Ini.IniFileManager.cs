/*
 * Keeps one process-wide set of CachedIniFile wrappers, each over a CIni that decodes as UTF-8:
 * the job file set by PreInit and one per INI entry of the options passed to Init. The indexer
 * serves the job file at any time and other types only after Init. Clear replaces the instance
 * with a new, empty one.
 */
using System;
using System.Collections.Generic;

namespace PivotLibrary.Ini
{
    public class IniFileManager
    {
        private static IniFileManager _instance = new IniFileManager();
        readonly Dictionary<IniFileType, CachedIniFile> _files;
        private CachedIniFile _jobFile;
        private bool _initialized;
        private IniFileManager()
        {
            _files = new Dictionary<IniFileType, CachedIniFile>();
        }
        public static IniFileManager Instance { get { return _instance; } }
        public static void Clear()
        {
            _instance = new IniFileManager();
        }
        public void PreInit(string jobFile)
        {
            _jobFile = new CachedIniFile(new CIni(jobFile) { Unicode = true });
        }
        public void Init(IniFilesCollection options)
        {
            _initialized = true;
            foreach (var pivotFile in options)
            {
                if (!pivotFile.IsIni) continue;
                // An absent file is registered with a null CIni; a repeated file type makes Add
                // throw.
                _files.Add(pivotFile.FileType, new CachedIniFile((pivotFile.IsAbsent) ? null : new CIni(pivotFile.FileName) { Unicode = true }));
            }            
        }
        public CachedIniFile this[IniFileType type]
        {
            get
            {
                if(!_initialized && type != IniFileType.JobFile)
                {
                    throw new Exception("Ini files manager should be initialized before using");
                }
                // Before PreInit the job-file slot is null.
                return type == IniFileType.JobFile ? _jobFile : _files[type];
            }
        }

    }
}
