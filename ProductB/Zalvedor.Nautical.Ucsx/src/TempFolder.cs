using System;
using System.IO;

namespace Zalvedor.Nautical.Ucsx
{
    /// <summary>
    /// Creates a randomly named work folder in the user's temporary folder and automatically
    /// deletes it on disposal or leaving scope.
    /// </summary>
    public class TempFolder : IDisposable
    {
        public string Root { get; private set; }
        public TempFolder()
        {
            //create a temporary rootFolder
            do
            {
                // Retries until the random name is unused; a folder created by another process
                // between the check and the create is not guarded against.
                Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            } while (Directory.Exists(Root));
            Directory.CreateDirectory(Root);
        }

        /// <summary>
        /// The finalizer is not suppressed, so it also runs later, but finds the folder already
        /// gone.
        /// </summary>
        public void Dispose()
        {
            if(Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
        }

        /// <summary>
        /// Finalizer removes the folder if Dispose was never called; any exception here goes
        /// unhandled.
        /// </summary>
        ~TempFolder()
        {
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
        }
    }
}
