namespace PivotLibrary.Style
{
	/// <summary>
	/// StylePriority defines the hierarchy of style definition.<br/>
	/// </summary>
	public enum StylePriority
	{
		// Prime is always used
		Prime = 1,

		/// <summary>
		/// Each level is ten times the previous one, so one higher level outweighs several lower
		/// ones when combined.
		/// </summary>
		Basic = 10,//Basic Styles - StyleMap[0]

		VariableName = 100,//Variable Label/Labels - StyleMap[1]

		Group = 1000,//Group Styles - StyleMap[2]

		Variable = 10000,//Variable Styles - StyleMap[3]

		Merge = 100000//Merge Styles - StyleMap[4]
	}
}
