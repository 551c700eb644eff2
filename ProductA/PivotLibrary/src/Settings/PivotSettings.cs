namespace PivotLibrary.Settings
{
    using System.Collections.Generic;

    using Options;

    /// <summary>
    /// Class contains parameters of PIVOT process
    /// </summary>
    public class PivotSettings
    {
        /// <summary>
        /// TableSettings starts empty and OutputFileVersion starts as an empty string; all other
        /// references start as null until GetSettings fills them.
        /// </summary>
        public PivotSettings()
        {
            this.TableSettings = new Dictionary<string, TableSettings>();
            this.OutputFileVersion = string.Empty;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the table settings.
        /// </summary>
        /// <value>The table settings.</value>
        public Dictionary<string, TableSettings> TableSettings { get; set; }


        /// <summary>
        /// Gets or sets the triplet options.
        /// </summary>
        /// <value>The triplet options.</value>
        public List<TripletOptions> TripletOptions { get; set; }

        /// <summary>
        /// Gets or sets the switchers.
        /// </summary>
        /// <value>The switchers.</value>
        public List<string> Switchers { get; set; }

        /// <summary>
        /// Gets or sets the job INI file.
        /// </summary>
        /// <value>The job INI file.</value>
        public string JobIniFile { get; set; }

        /// <summary>
        /// Gets or sets the output engine.
        /// </summary>
        /// <value>The output engine.</value>
        public string OutputEngine { get; set; }

        public string ErrorMessage { get; set; }

        public bool HasErrors { get; set; }

        /// <summary>
        /// Gets or sets the work folder.
        /// </summary>
        /// <value>The work folder.</value>
        public string WorkFolder { get; set; }

        /// <summary>
        /// Gets or sets the ini folder.
        /// </summary>
        /// <value>The ini folder.</value>
        public string IniFolder { get; set; }

        /// <summary>
        /// Gets or sets the name of the module.
        /// </summary>
        /// <value>The name of the module.</value>
        public string ModuleName { get; set; }

        /// <summary>
        /// Gets or sets the file extention.
        /// </summary>
        /// <value>The extention.</value>
        public string Extention { get; set; }

        /// <summary>
        /// Gets or sets the pipe FileName.
        /// </summary>
        /// <value>The name of the pipe.</value>
        public string PipeName { get; set; }

        /// <summary>
        /// Gets or sets the custom tables order.
        /// </summary>
        /// <value>The custom tables order.</value>
        public string CustomTablesOrder { get; set; }

        /// <summary>
        /// Path to client engine
        /// </summary>
        public string PathToEngine { get; set; }

        public string FirstDataFileLabel { get; set; }

        public string OutputFileVersion { get; set; }

        public string PaperSettings { get; set; }
        #endregion
    }
}
