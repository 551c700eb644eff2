/*
 * Table tree that localizes, expands or collapses all, adds or removes custom nodes, saves and
 * loads their list through an ini file, and exposes its display.
 */
namespace VelnoTro.Core.Interfaces
{
	public interface ITablesSystem
	{
		void Localize();
		void MyExpandAll();
		void MyCollapseAll();

		void AddCustomNode(string tableTitle, string customSettings);
		void RemoveAllCustomNodes();

		void SaveCustomTablesList(string iniFileName);
		void LoadCustomTablesList(string iniFileName);

		ITreeDisplayingComponent TreeDisplay { get; }
    }
}
