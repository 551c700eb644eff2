using System.Windows.Forms;

namespace VelnoTro.Core.Interfaces
{
	/// <summary>
	/// A window that dialogs take as owner and copy their right-to-left layout from.
	/// </summary>
	public interface IDialogOwner : IWin32Window
	{
		RightToLeft RightToLeft { get; }
		bool RightToLeftLayout { get; }
	}

	/// <summary>
	/// The program's main window as the modules and their parts see it (Configuration.MainFormReference).
	/// </summary>
	public interface IMainForm : IDialogOwner
	{
		ToolStripMenuItem ToolsItem { get; }
		ToolStripMenuItem ModulesItem { get; }
		TabControl ModulesTabHolder { get; }
		IProgressDisplay ProgDisplay { get; }
		bool KeyPreview { get; set; }
		event KeyEventHandler KeyDown;

		void IntegrateModuleToMainForm(IModule m);
		void IntegrateCustomTabMenuItem(ToolStripMenuItem controllingMenuItem);
		void RefreshMRUs(string moduleTag);
		void SetStatusText(string newStatusText);
		void UpdateDebugStatus();
		void UpdateTitle();
	}
}
