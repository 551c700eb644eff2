/*
 * Options for a variable input: multi-select, constants, factor variables and a level string.
 */
namespace VelnoTro.Core.Interfaces
{
	public interface IVariableInputParameters
	{
		bool AllowMultiVarSelect { get; }
		bool AllowConstants { get; }
		bool AllowFactorVariables { get; }
		
		string Level { get; }
	}
}
