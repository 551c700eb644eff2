using System;
using System.Windows.Forms;

namespace VelnoTro.Core.Interfaces
{
	/// <summary>
	/// The modules dispatcher as the controls reach it: the current module, the one a control belongs to, and the protos.
	/// </summary>
	public interface IModulesDispatcher
	{
		IModuleProto CreatingModuleProto { get; set; }
		IModuleProto[] ModuleProtosP { get; }
		IModule CurrentModuleP { get; }

		IModuleExt GetCurrentModule();
		IModule GetModuleInstanceByTagP(string moduleTag);
		int ModuleTagToIndexP(string moduleTag);
		IModuleExt DetermineParentModuleP(Control c);
		IModule DetermineParentModuleStub(Control c);
		string ModuleTypeToTagStub(Type mt);
	}

	/// <summary>
	/// A custom page of a module's input tabs (missing values, survey, filter, custom tables).
	/// </summary>
	public interface IModuleCustomTab
	{
		ToolStripMenuItem ControllingMenuItem { get; }
		void Localize();
		void ResetStatus();
		void UpdateVisibility();
	}

	/// <summary>
	/// Asks whether the table of a tree node may be selected.
	/// </summary>
	public delegate bool FeasibleConfirmator(object node);

	/// <summary>
	/// A node of the tables tree: a group or a table.
	/// </summary>
	public interface ILogicalNode
	{
		string ModuleName { get; set; }
		string NodeTag { get; set; }
		VelnoTro.Core.Tables.IVelnotroTable Table { get; set; }
		object RepresentationNode { get; set; }
		ILogicalNode ParentNode { get; set; }
		System.Collections.Generic.List<ILogicalNode> ChildNodes { get; }
		bool IsAGroup { get; }

		bool IsCheckable();
		int GetNumberOfSelectedChildren();
		int GetNumberOfFeasibleChildren();
		int GetNumberOfAllChildren();
		void RecalculateChildrenStats();
		VelnoTro.Core.Tables.TableTreeStats GetNodeStats();
	}
}
