/*
 * Small contracts for writing and reading values by section and key, and for modules that reset or
 * load from an ini file.
 */
namespace VelnoTro.Core.Interfaces
{
	public interface IValueWriter
	{
		void WriteValue(string section, string key, string value);
	}
	
	public interface IValueReader
	{
		string ReadValue(string section, string key, string value);
	}

	public interface IUserReadyModule
	{
		void UserResetModule();
		void UserLoadFromIniFile(string iniFileName);
	}
}
