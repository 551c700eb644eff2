namespace VelnoTro.Modules
{
	/// <summary>
	/// Kinds of settings file: a project file, a job file (Main) and a portable project file.
	/// </summary>
	public enum IniFileType { ProjectFile, JobFile, Main = JobFile, Portable }
}
