/*
 * Declares a sink for info, error, warning and pivot text messages.
 */
namespace PivotLibrary.Communication
{
	public interface ICommunicationProvider
	{
		void WriteInfo(string message);
		void WriteError(string message);
		void WriteWarn(string message);
		void WritePivot(string message);
	}
}
