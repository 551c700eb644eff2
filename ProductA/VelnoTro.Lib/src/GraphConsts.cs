/*
 * Shared constants: a code page, a data-name suffix and font sizes.
 */
namespace VelnoTro.Lib
{
	public class GraphConsts
	{
		public const int CodePage = 1252;
		
		public const string DataSuffix = "_DATA";

		public const int NormalFont = 10;
		public const int SmallFont = 6;
		public const int VerySmallFont = 6;
	}
}
