/*
 * Holds folder names as const strings, compiled into every caller.
 */
namespace PivotLibrary.Library
{
	public static class Folders
	{
		public const string Ini = "INI";
		public const string Debug = "Debug";
		public const string Output = "Output";
	}
}
