namespace VelnoTro.Modules
{
	/// <summary>
	/// Two kinds of settings file: a project file and a job file.
	/// </summary>
	public enum IniFileType { ProjectFile, JobFile }
}
