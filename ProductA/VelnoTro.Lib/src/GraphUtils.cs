/*
 * Counts consecutively numbered variables or files by formatting a mask with 1, 2, 3 and so on
 * until one is missing.
 */
using DSContainer.Core;

namespace VelnoTro.Lib
{
	public class GraphUtils
	{
		public static int VarCountByMask(Container dataset, string mask)
		{
			// Example: mask v{0} with v1 and v2 present and v3 absent stops at i=3 and returns 2.
			int i = 1;
			while (dataset.DoesVarExist(string.Format(mask, i)))
			{
				i++;
			}
			i--;
			return i;
		}

		public static int FileCountByMask(string folder, string mask)
		{
			int cnt = 1;
			while (System.IO.File.Exists(string.Format(folder + mask, cnt)))
				cnt++;

			cnt--;//we should return number of EXISTING files
			return cnt;

		}
	}
}
