/*
 * Creates a TVelnotroFile on a worker thread while the UI keeps pumping messages, and resolves the
 * per-module Data folder that holds its shadow copy. Addddd stores its arguments in the post
 * fields, starts TryCreateNewFile and spins on Application.DoEvents until that thread ends. The
 * worker reads those fields, builds the shadow path, and records either success or the caught
 * exception in X. RegisterModulesDispatcher must be called before GetCreateModuleDataFolder,
 * because the static dispatcher is used without a null check.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using VelnoTro.Lib.Data;
using VelnoTro.Library;

namespace VelnoTro.Lib.FileControls
{
    public class FileWorker
    {
        /// <summary>
        /// Holds the exception caught by the last creation attempt; Addddd resets it to null at the
        /// start of each call.
        /// </summary>
        public Exception X { get; private set; }

        /// <summary>
        /// Shared by all instances; set through RegisterModulesDispatcher.
        /// </summary>
        protected static IModulesDispatcher ModulesDispatcher;

        public static void RegisterModulesDispatcher(IModulesDispatcher dispatcher)
        {
            ModulesDispatcher = dispatcher;
        }

        #region private Fields

        private readonly string _pModuleTag;
        private readonly ProgressDisplay _progressDisplay;
        private readonly string _collectionID;
        /// <summary>
        /// Addddd resets this to false; nothing in this class sets it to true.
        /// </summary>
        public bool ErrorMessageShown;
        private bool _newFileCreatedFlag;
        private TVelnotroFile _newVelnotroFile;
        private int _filesCount;

        #endregion

        #region post fields

        /// <summary>
        /// Carries the arguments of Addddd to the worker thread, whose entry method takes no
        /// parameters.
        /// </summary>
        private string _postFileName = String.Empty;
        private string _postLabel = String.Empty;

        #endregion

        public FileWorker(string moduleTag, ProgressDisplay progressDisplay, string collectionID)
        {
            _pModuleTag = moduleTag;
            _progressDisplay = progressDisplay;
            _collectionID = collectionID;
        }

        public TVelnotroFile Addddd(string fileName, string label, int filesCount)
        {
            ErrorMessageShown = false;
            _newFileCreatedFlag = false;
            X = null;

            //start loading
            var thread = new Thread(TryCreateNewFile);
            // These fields are assigned before Start, so the worker thread sees the values for
            // this call.
            _postFileName = fileName;
            _postLabel = label;
            _filesCount = filesCount;
            thread.Start();

            // Blocks the caller until the worker finishes while still processing window messages.
            while (thread.IsAlive)
            {
                Application.DoEvents();
            }

            // On failure null is returned, and the cause is available in X.
            if (!_newFileCreatedFlag)
            {
                return null;
            }

            return _newVelnotroFile;

        }

        private void TryCreateNewFile()
        {
            string fileName = _postFileName;
            string label = _postLabel;

            try
            {
                string folderData = GetCreateModuleDataFolder(_pModuleTag);
                // The shadow name is derived from the file count and the collection ID.
                string shadowName = DatasetsContainer.GetShadowNameI(_filesCount, _collectionID);
                // folderData ends with a separator, so plain concatenation forms a valid path.
                string shadow_copy = string.Format("{0}{1}", folderData, shadowName);

                _newVelnotroFile = new TVelnotroFile(fileName, shadow_copy, label, _progressDisplay);
                _newFileCreatedFlag = true;
            }
            catch (Exception x)
            {
                this.X = x;
                String msg = x.Message;
                Trace.WriteLine(msg);
                _newFileCreatedFlag = false;
            }
        }

        public static string GetCreateModuleDataFolder(string moduleTag)
        {
            var mod = ModulesDispatcher.GetModuleInstanceByTagP(moduleTag);
            string wf = Path.GetDirectoryName(mod.ModuleInfo.WorkFolder);
            // Example: a WorkFolder of root\mod\work\x gives the directory root\mod\work, and the
            // method returns root\mod\work\Data\ with a trailing separator.
            string ret = string.Format("{0}{1}Data{1}", wf, Path.DirectorySeparatorChar);
            // The folder is created on first use; later calls find it already present.
            if (!Directory.Exists(ret))
            {
                Directory.CreateDirectory(ret);
            }

            return ret;
        }
    }
}
