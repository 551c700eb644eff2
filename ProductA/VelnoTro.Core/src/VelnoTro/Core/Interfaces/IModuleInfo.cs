namespace VelnoTro.Core.Interfaces
{
	/// <summary>
	/// A module's names, folders and job files.
	/// </summary>
	public interface IModuleInfo
	{
		string ModuleName { get; }
		string WorkFolder { get; }
		string FN_Job { get; }
		string FN_Output { get; set; }
		string FN_Project { get; set; }
		string FN_StopSignal { get; }
		string FN_Testing { get; }
		int ReportingLevel { get; }
		bool TestJobFilesOnly { get; }
		bool ModuleIsLoading { get; set; }
		bool ChangedSettings { get; set; }
		bool ProjectNameIsReal { get; }

		void ResetProjectName();
		void PrepareJobFile();
		void WorkFolderSetDirty();
		bool WorkFolderIsDirty();
		string GetJobFileDescription();
	}

	/// <summary>
	/// What a module offers: its tag, the parts of the user interface it allows, and its data sources.
	/// </summary>
	public interface IModuleProto
	{
		string ModuleTag { get; }
		bool AllowMultiFiles { get; }
		bool AllowLevels { get; }
		bool AllowChanges { get; }
		bool AllowSE { get; }
		bool AllowFREQ { get; }
		bool AllowCustomTables { get; }
		bool AllowFilter { get; }
		bool AllowIfConditions { get; }
		bool AllowMissingValues { get; }
		bool AllowSurveySettings { get; }
		string DataSources { get; }
		string DataSourcesSingle { get; }
	}

	/// <summary>
	/// The four parts a module plug-in supplies.
	/// </summary>
	public interface IVelnotroModuleDefinition
	{
		System.Type InputsType { get; }
		IModuleProto ProtoCore { get; }
		IModuleAbout ModuleAboutInfo { get; }
		ValidationBuilder.ITablesValidator TablesValidator { get; }
	}

	/// <summary>
	/// The About box entry of a module.
	/// </summary>
	public interface IModuleAbout
	{
		string ModuleTag { get; }
		string ModuleDescription { get; }
		Person[] Authors { get; }
	}

	public interface IPerson
	{
		string Name { get; }
		string Org { get; }
		System.Drawing.Image Image { get; }
	}

	/// <summary>
	/// A module found in the program's ADAM folder.
	/// </summary>
	public interface IModuleEntry
	{
		string ModuleTag { get; }
		string ModuleName { get; }
	}

	public interface IModuleEntrySupplier
	{
		IModuleEntry GetModuleEntryInfo(string moduleTag);
	}

	public delegate IModuleEntry IModuleEntryDelegate(string moduleTag);

	public interface IVelnotroWorker
	{
		void DoEverything();
	}
}
