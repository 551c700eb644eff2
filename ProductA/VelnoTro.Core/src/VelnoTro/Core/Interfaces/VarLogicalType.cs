/*
 * Logical variable kinds, numbered from 1, so the zero default names none.
 */
namespace VelnoTro.Core.Interfaces
{
	public enum VarLogicalType
	{
		Integer = 1,
		Noninteger = 2,
		String = 3
	}
}
