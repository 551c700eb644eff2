using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ValidationBuilder;
using VelnoTro.Core.Tables;

namespace VelnoTro.Core.Interfaces
{
	/// <summary>
	/// Lets subscribers rewrite the module's tag string before the tables are validated.
	/// </summary>
	public delegate string GenTags(string existingTags);

	/// <summary>
	/// An analysis module: its page, menu entries, messages and the work of one job.
	/// </summary>
	public interface IModule
	{
		IModuleInfo ModuleInfo { get; }
		IModuleProto ThisModuleProto { get; }
		TabPage Page { get; }
		ToolStripMenuItem MenuItem { get; set; }
		ToolStripMenuItem GroupMenuItem { get; set; }
		DockStyle Dock { get; set; }
		Point Location { get; set; }
		Size Size { get; set; }
		int TabIndex { get; set; }

		IEnumerable<IVelnotroTable> Tables { get; }
		ITablesProcessor TablesProcessor { get; }

		void UpdateModuleAttributes();
		void UpdateFeasibility(string reason);
		void SetTablesValidator(ITablesValidator validator);
		void DoModuleCustomization();
		void LoadFromIniFile(string iniFileName);
		void ResetModule();

		void AddMessage(string messageText);
		void AddMessage(string messageText, Color messageColor);
		void AddMessage(string messageText, VelnoTro.Core.Config.VelnotroColorItem colorItem);
		void ClearMessagesGrid();
		void CopyMessagesFile();
		void SetStatusText(string statusText);

		void DisableControls();
		void EnableControls();
		void CancelErrorForInput(string inputTag);
		void FieldEventGeneric(string reasonTag);

		void SaveToJobIniFile();
		bool InspectJobFile();
		void ListenForClients(Thread engineThread);
		void SendTerminalMessageToPipe();
		void DoCleanUp();
	}

	/// <summary>
	/// The module as the dispatcher, the main window and the input tabs drive it.
	/// </summary>
	public interface IModuleExt : IModule
	{
		event EventHandler Generate;
		event GenTags GenerateTags;
		event LevChanged LevelChanged;
		event EventHandler AfterLoad;
		event EventHandler AtCleanUp;
		event EventHandler BeforeExecuteJob;

		bool IsBusy { get; }
		bool SwitchingPermitted { set; }

		void IntegrateTabIntoModule(IVelnotroModuleDefinition moduleDefinition);
		void UpdateModuleCustomPagesMenuItems(bool isCurrentModule);
		void LocalizeModule();
		string GetModuleTags();
		bool GetDebugMode();
		void SetModuleDebugMode(bool debugMode);
		void SetSurveySettings(StataSurveySetting s);
		void TryShowVariablesList(string collectionID);
		void RefreshTranslationsOfAllDatasets();
		bool ConfirmClear();
		void SaveToProjectIniFile(string fileName);
		void SaveToPortableProjectFile(string fileName);
		void WorkInBatchMode(VelnotroBatchJob batch);
	}

	/// <summary>
	/// Marks a module class that is complete (data, inputs and tables).
	/// </summary>
	public interface IFullModule
	{
	}
}
