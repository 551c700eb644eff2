/*
 * Abstract base for compute engines: subclasses must prepare, run and clean up a job file, while
 * CheckResults does nothing unless overridden.
 */
namespace VelnoTro.ComputingEngines
{
	abstract class CE_Primitive : IComputeEngine
	{

		public abstract int ExecuteJobFile(string jobFileIni);

		public abstract void PrepareJobFileDependencies(string jobFileIni);

		public abstract void CleanUpAfterJobDone(string jobFileIni);

		public virtual void CheckResults(string jobFileIni)
		{
			// Do nothing
		}
	}
}
