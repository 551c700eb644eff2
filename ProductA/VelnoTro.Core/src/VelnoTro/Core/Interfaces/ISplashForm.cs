/*
 * Splash screen with two status lines, a progress bar and Refresh.
 */
namespace VelnoTro.Core.Interfaces
{
	public interface ISplashForm
	{
		string StatusText1 { set; get; }
		string StatusText2 { set; get; }
		System.Windows.Forms.ProgressBar Bar { get; }
		void Refresh();
	}
}
