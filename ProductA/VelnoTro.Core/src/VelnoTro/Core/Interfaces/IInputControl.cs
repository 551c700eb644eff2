using System.Windows.Forms;
using VelnoTro.Utils;

namespace VelnoTro.Core.Interfaces
{
	/// <summary>
	/// A module input: tagged, saved to and loaded from the project file, able to show an error.
	/// </summary>
	public interface IInputControl : ITaggedInput
	{
		string Name { get; }
		bool Enabled { get; set; }
		event KeyEventHandler KeyDown;

		string StringValue { get; }
		void SetStringValue(string value);
		string ProduceTags { get; }

		IModule AssignedParentModule { get; }
		void SetParentModule(IModule m);
		void SaveToFile(cIni iniFile);
		void LoadFromFile(cIni iniFile);
		void AssignProperTexts();

		void ClearErrorCondition();
		void SetErrorCondition();
		void SetErrorCondition(string msg);
		void SetHilite(bool value);
	}

	/// <summary>
	/// A grid input, whose cells ("owner.cell" tags) can show their own errors.
	/// </summary>
	public interface IInputGridControl : IInputControl
	{
		void SetErrorExtended(string cellTag, string msg);
	}

	/// <summary>
	/// A variable picker; multi-variable fields are split into several INI keys.
	/// </summary>
	public interface IInputVarComboMarkup
	{
		bool AllowMultiVarSelect { get; }
	}

	/// <summary>
	/// Marks controls whose text the form localizer leaves alone.
	/// </summary>
	public interface IVarComponentMarkup
	{
	}

	/// <summary>
	/// The editing control a grid cell hosts.
	/// </summary>
	public interface IGridEditor
	{
		string StringValue { get; set; }
		string DisplayValue { get; }
		void InitializeControl(object arg);
		void PrepareControl();
		void OnKeyPressed(KeyPressEventArgs e);
		void OnAltDown();
	}

	public interface IConditionInfo
	{
		bool IsGroup { get; set; }
		string ConditionText { get; set; }
		bool IsFeasible { get; set; }
	}

	/// <summary>
	/// Edits the if-condition of the selected table or group.
	/// </summary>
	public interface IConditionEditor
	{
		event SetConditionDelegate SetConditionPressed;
		bool Visible { get; set; }
		void SetInfo(IConditionInfo info);
		void Localize();
	}

	/// <summary>
	/// Shows the description of the selected table.
	/// </summary>
	public interface IDescriptionListener
	{
		string Text { set; }
		void Localize();
	}

	/// <summary>
	/// A data pane of a module (one per collection of datasets).
	/// </summary>
	public interface IFileListControl
	{
		string CollectionId { get; }
		bool Enabled { get; set; }
		System.Drawing.Font GridFont { set; }
		string TagsProvider { get; }
		event SmthChanged SomethingChanged;

		string[] GetShadowDatasetNames();
		System.Collections.Generic.List<string> GetOriginalDatasetNames();
		bool LoadFromIniFile(string iniFileName);
		void WriteToIniFile(string iniFileName, bool writeTempFiles);
		void LocalizeMessages();
		void RefreshTranslationsOfAllDatasets();
		void SwitchToDatasetsPage();
		void SwitchToVariablesPage(string collectionID);
	}

	public interface IFileChecker
	{
		bool MayAddFile(string filename);
	}

	public interface IFilterChangeHandler
	{
		void Filter_Change(string newFilter);
	}
}
