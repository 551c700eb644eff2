using System;
using System.Security.Permissions;
using VelnoTro.Core.Utils;
using DSContainer.Core.Interfaces;
using DSContainer.Core.Serialization;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;
using System.IO;

namespace DSContainer.Core
{
    /// <summary>
    /// Contains static methods that can be used to create and load containers. Some options are available for 
    /// loading such as specifying percent completed callback for reporting loading progress and 
    /// there are overloads for loading not only from file, but also using <see cref="System.IO.BinaryReader"/> instance. 
    /// Using <see cref="System.IO.BinaryReader"/> instance you can load data from the source provided by this instance, 
    /// for example you can load container from file located on CD-ROM which is currently being read by current thread.
    /// </summary>
    public static class ContainerFacade
    {
        /// <summary>
        /// Creates container with default capacity.
        /// </summary>
        /// <returns>Created container.</returns>
        public static IContainer CreateContainer()
        {
            return new Container();
        }

        /// <summary>
        /// Creates container with the specified initial capacity.
        /// </summary>
        /// <param name="capacity">Initial container capacity in rows.</param>
        /// <returns>Created container.</returns>
        public static IContainer CreateContainer(int capacity)
        {
            return new Container(capacity);
        }

        /// <summary>
        /// Loads container from a binary file specified by a file name. 
        /// </summary>
        /// <param name="fileName">The file to read.</param>
        /// <param name="codePage">Code page for loading non-Unicode or double-byte character set strings (DBCS) from file.</param>
        /// <param name="onPercentCompleted">Delegate for percent completed notification during loading process.</param>
        /// <returns>Loaded container.</returns>
        public static Container Load(string fileName, int codePage, PercentCompletedDelegate onPercentCompleted)
        {
            // The progress delegate may be null, which the overloads without a delegate rely on
            // when they pass null.
            var container = Loader.Load(fileName, codePage, onPercentCompleted);
            return container;
        }

        /// <summary>
        /// Loads container from a binary file specified by a file name. 
        /// </summary>
        /// <param name="fileName">The file to read.</param>
        /// <param name="codePage">Code page for loading non-Unicode or double-byte character set strings (DBCS) from file.</param>
        /// <returns>Loaded container.</returns>
        public static Container Load(string fileName, int codePage)
        {
            return Loader.Load(fileName, codePage, null);
        }

        /// <summary>
        /// Loads container from the stream associated with the specified <see cref="System.IO.BinaryReader"/>.
        /// </summary>
        /// <param name="reader">The input stream.</param>
        /// <param name="codePage">Code page for loading non-Unicode or double-byte character set strings (DBCS) from stream.</param>
        /// <param name="onPercentCompleted">Delegate for percent completed notification during loading process.</param>
        /// <returns>Loaded container.</returns>
        public static Container Load(BinaryReader reader, int codePage, PercentCompletedDelegate onPercentCompleted)
        {
            var container = Loader.Load(reader, codePage, onPercentCompleted);
            return container;
        }

        /// <summary>
        /// Loads container from the stream associated with the specified <see cref="System.IO.BinaryReader"/>.
        /// </summary>
        /// <param name="reader">The input stream.</param>
        /// <param name="codePage">Code page for loading non-Unicode or double-byte character set strings (DBCS) from stream.</param>
        /// <returns>Loaded container.</returns>
        public static Container Load(BinaryReader reader, int codePage)
        {
            return Loader.Load(reader, codePage, null);
        }

        /// <summary>
        /// Reads only the header part of the file, so the returned container has its variable
        /// descriptions but no row data until LoadData is called with it.
        /// </summary>
        public static Container LoadHeader(string fileName, int codePage)
        {
            return Loader.LoadHeader(fileName, codePage);
        }

        /// <summary>
        /// Same as the file overload, but reads from the current position of the given reader,
        /// which the caller keeps owning and must close.
        /// </summary>
        public static Container LoadHeader(BinaryReader reader, int codePage)
        {
            return Loader.LoadHeader(reader, codePage);
        }

        /// <summary>
        /// Refreshes the labels of an already loaded container from the file, leaving its variables
        /// and rows as they are.
        /// </summary>
        public static void ReloadLabels(Container container, string fileName, int codePage)
        {
            Loader.ReloadLabels(container, fileName, codePage);
        }

        public static void ReloadLabels(Container container, BinaryReader reader, int codePage)
        {
            Loader.ReloadLabels(container, reader, codePage);
        }


        /// <summary>
        /// Fills the rows of a container that was produced by LoadHeader from the same source; the
        /// boolean result is passed straight through from Loader.
        /// </summary>
        public static bool LoadData(Container container, string fileName)
        {
            return Loader.LoadData(container, fileName);
        }

        /// <summary>
        /// Reads the rows from the reader's current position, so the reader must be positioned
        /// where the file overload would read data.
        /// </summary>
        public static bool LoadData(Container container, BinaryReader reader)
        {
            return Loader.LoadData(container, reader);
        }

        /// <summary>
        /// Saves specified container to file.
        /// </summary>
        /// <param name="container">The container to save.</param>
        /// <param name="fileName">A string that contains the name of the file to which to save container.</param>
        public static void Save(Container container, string fileName)
        {
            Saver.Save(container, fileName);
        }

        /// <summary>
        /// Saves the specified container to the specified <see cref="System.IO.BinaryWriter"/> stream.
        /// </summary>
        /// <param name="container">The container to save.</param>
        /// <param name="writer">The stream with which to save container.</param>
        public static void Save(Container container, BinaryWriter writer)
        {
            Saver.Save(container, writer);
        }
    }
}
