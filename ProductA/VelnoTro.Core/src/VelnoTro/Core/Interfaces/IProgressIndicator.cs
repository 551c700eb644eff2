/*
 * Progress indicator that is started, stepped, stopped, placed and shown or hidden.
 */
namespace VelnoTro.Core.Interfaces
{
	public interface IProgressIndicator
	{
		void StartProgress();
		void StopProgress();
		void Step();
		System.Drawing.Point Location { set; get; }
		bool Visible { set; get; }
	}
}
