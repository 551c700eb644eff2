namespace VelnoTro.Core.Config
{
	/// <summary>
	/// Named colours of messages, tables and tree nodes; AColor.GetColorItem gives the colour of each.
	/// </summary>
	public enum VelnotroColorItem
	{
		velnotroGreen, velnotroBlue, velnotroRed, Orange, Error,
		OutputBG, OutputDebug, OutputInput, OutputError, OutputResult, OutputText,
		Table_ErrorFG, Table_FeasibleBG, Table_FeasibleFG, Table_NotFeasibleBG, Table_NotFeasibleFG,
		Table_OKFG, Table_SelectedBG, Table_SelectedFG,
		GroupBG, GroupFG, GroupPartiallySelected, ConditionBG, GenerateButtonFace,
		TableName, TableName_Bk, TableName_Bk_Conditional, TableName_Bk_Feasible, TableName_Bk_Infeasible,
		TableName_Bk_Selected, TableName_ComputedDone, TableName_ComputedSquare, TableName_Feasible,
		TableName_GroupPartial, TableName_Infeasible, TableName_Selected
	}
}
