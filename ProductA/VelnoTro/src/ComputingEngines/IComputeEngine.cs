/*
 * Declares the job-file operations a compute engine provides, each taking the path of the job's
 * INI file.
 */
namespace VelnoTro.ComputingEngines
{
    internal interface IComputeEngine
    {
        void PrepareJobFileDependencies(string jobFileIni);
        int ExecuteJobFile(string jobFileIni);
        void CleanUpAfterJobDone(string jobFileIni);
        void CheckResults(string jobFileIni);
    }
}
