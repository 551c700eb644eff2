/*
 * Exposes one parameterless, void ProcessBatch operation for export providers to implement.
 */
namespace PivotLibrary.Export
{
	public interface IExportProvider
	{
		void ProcessBatch();
	}
}
