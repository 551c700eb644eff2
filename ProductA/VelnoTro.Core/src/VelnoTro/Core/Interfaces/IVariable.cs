/*
 * Describes a variable by name, raw type code, label and logical type.
 */
namespace VelnoTro.Core.Interfaces
{
    public interface IVariable
	{
		string VarName { get; }
		byte VarType { get; }
		string VarLabel { get; }
		VarLogicalType LogicalType { get; }
	}
}
