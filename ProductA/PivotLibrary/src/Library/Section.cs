/*
 * Names upper-case configuration sections as string constants. Being const, the values are copied
 * into calling assemblies at compile time, so changes need those rebuilt.
 */
namespace PivotLibrary.Library
{
	public static class Section
	{
		public const string Header = "HEADER";
		public const string Modules = "MODULES";
		public const string Options = "OPTIONS";
		public const string Semaphores = "SEMAPHORES";
		public const string OutputSheets = "OUTPUT_SHEETS";
		public const string Output = "OUTPUT";
		public const string Debug = "DEBUG";
		public const string InputsSection = "INPUTS";
		public const string CustomTabs = "CUSTOM_TABS";
	}
}
