namespace PivotLibrary.Ini
{
    /// <summary>
    /// Class contains information about files that should exist at the work directory.
    /// </summary>
    public class PivotFile
    { 
        /// <summary>
        /// By default a file is required, is an INI file, and is treated as present.
        /// </summary>
        public PivotFile()
        {
            this.IsRequired = true;
            this.IsIni = true;
            this.IsAbsent = false;
        }
        #region Properties

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is required.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is required; otherwise, <c>false</c>.
        /// </value>
        public bool IsRequired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is absent.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is absent; otherwise, <c>false</c>.
        /// </value>
        public bool IsAbsent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is Ini file.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is Ini file; otherwise, <c>false</c>.
        /// </value>
        public bool IsIni { get; set; }

        /// <summary>
        /// Gets or sets the type of the file is Ini file.
        /// </summary>
        /// <value>The type of the file.</value>
        public IniFileType FileType { get; set; }

        #endregion
    }
}
