using VelnoTro.Core.Interfaces;
using System;
using System.Windows.Forms;

namespace VelnoTro.Core
{
	/// <summary>
	/// Summary description for IModuleProto.
	/// </summary>
    public class ModuleProtoCore : IModuleProto
    {
        #region - properties


        public string ModuleTag
        {
            set; get;
        }

        // controls whether the multifile button in IH would be available
        public bool AllowMultiFiles
        {
            set; get;
        }

        // controls whether the Independent Vars tab would be available
        public bool AllowLevels
        {
            set; get;
        }

        public bool AllowChanges
        {
            set;get;
        }

        // Controls whether the Stata Engine tab would be available
        public bool AllowSE
        {
            set; get;
        }

        // Controls whether the frequency variable
        public bool AllowFREQ
        {
            set; get;
        }

        // applies to IncTabs
        public bool AllowCustomTables
        {
            set;get;
        }

        // applies to IncTabs
        public bool AllowFilter
        {
            set; get;
        }

        // aplies to IncTabs
        public bool AllowIfConditions
        {
            set; get;
        }

        // applies to IncTabs
        public bool AllowMissingValues
        {
            set; get;
        }

        // applies to IncTabs
        public bool AllowSurveySettings
        {
            set; get;
        }

        // overrides DataSources "_EMPTY" passed down
        // from parents to child
        public string DataSources
        {
            set; get;
        }

        // single is to be used when multiple files is not allowed
        public string DataSourcesSingle
        {
            set; get;
        }
        #endregion

        //============ CONSTRUCTORS ============
        #region - constructor
        /// <summary>
        /// Constructor for base class IH.
        /// </summary>
        public ModuleProtoCore(string tag)
        {
            // Feature switches default to on, except AllowMultiFiles, AllowLevels and
            // AllowChanges, which stay false unless set.
            AllowFREQ = true;
            AllowSE = true;
            // Stored lower-case, like the tag TEXT.ModuleNameByTag passes to the module lookup; a
            // null tag throws.
            ModuleTag = tag.ToLower();

            AllowCustomTables = true;
            AllowFilter = true;
            AllowIfConditions = true;
            AllowMissingValues = true;
            AllowSurveySettings = true;
		    DataSources = "_EMPTY";
            // Starts empty rather than null.
            DataSourcesSingle = "";
        }
        #endregion
    }
}
