/*
 * States of the tables control; AT_Generating shares its value with Generating, so the two compare
 * equal.
 */
namespace VelnoTro.Library.TablesRelated
{
	public enum VelnoTro_TablesControl_States
	{
		Generating = 1,
		Interacting = 2,
		Stopping = 3,
		AT_Generating = Generating,
		AT_ReadyForGenerate = 4,
		AT_NotInitilized = 5
	}
}
