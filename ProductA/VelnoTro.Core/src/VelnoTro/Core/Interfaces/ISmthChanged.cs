/*
 * Declares two parameterless change-notification delegates and one that passes the new level as an
 * int.
 */
namespace VelnoTro.Core.Interfaces
{
	public delegate void SmthChanged();
	public delegate void LevChanged(int newLevel);
	public delegate void ChngChanged();
}
