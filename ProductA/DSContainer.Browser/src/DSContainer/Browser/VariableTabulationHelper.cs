/*
 * Opens the tabulation form for the tables, taking the main form's size when one is set and
 * mirroring the layout for right-to-left languages.
 */
using System.Windows.Forms;

namespace DSContainer.Browser
{
	public class VariableTabulationHelper
	{
		public static void ShowTabulation(tabulate.FreqTable[] tabs)
		{
			var vt = new tabulate.VarTabulaForm();
			var f = (Form)VelnoTro.Config.Configuration.MainFormReference;
			if (f != null)
			{
				vt.Size = f.Size;
			}
			// Two tables give width 800 (200 each plus 400); the height is 80% of the form's
			// height.
			var targetSize = new System.Drawing.Size(200*tabs.Length + 300 + 100,
				(int) System.Math.Floor(vt.Height*0.80));
			vt.RightToLeft = VelnoTro.Local.LanguageManager.CurrentLanguageIsRightToLeft
				? RightToLeft.Yes
				: RightToLeft.No;
			vt.RightToLeftLayout = VelnoTro.Local.LanguageManager.CurrentLanguageIsRightToLeft;
			vt.Show(tabs, targetSize);
		}
	}
}
