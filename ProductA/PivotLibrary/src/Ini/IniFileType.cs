namespace PivotLibrary.Ini
{
	/// <summary>
	/// One of the ini files required to create the report.
	/// </summary>
	public enum IniFileType
	{
		/// <summary>
		/// The jobfile.ini.
		/// </summary>
		JobFile = 1,

		/// <summary>
		/// The file that contains the substitution conditions.
		/// </summary>
		Subst = 2,

		/// <summary>
		/// The strings file.
		/// </summary>
		Strings,

		/// <summary>
		/// The default strings file.
		/// </summary>
		StringsDefault,

		/// <summary>
		/// The velnotro file.
		/// </summary>
		Velnotro,

		/// <summary>
		/// The velnotro file type.
		/// </summary>
		VelnotroTree,

		/// <summary>
		/// The Table List ini file.
		/// </summary>
		TableList,

		/// <summary>
		/// The itemtype.ini file.
		/// </summary>
		Template,

		/// <summary>
		/// The varlabels.ini file.
		/// </summary>
		VarLabels,

		/// <summary>
		/// The default.style file.
		/// </summary>
		DefaultStyle,

		/// <summary>
		/// The printrules.ini file.
		/// </summary>
		PrintRules,

		/// <summary>
		/// The fields.ini file.
		/// </summary>
		Fields,
	}
}
