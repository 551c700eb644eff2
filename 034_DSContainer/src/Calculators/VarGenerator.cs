using DSContainer.Core;

namespace DSContainer.Calculators
{
	/// <summary>
	/// Replacing and dropping variables for the data management commands.
	/// </summary>
	public class VarGenerator
	{
		/// <summary>
		/// Puts sourceVarName in the place, label and name of targetVarName, which is dropped.
		/// Returns false when either variable is missing or the drop fails.
		/// </summary>
		public static bool ReplaceVarWithCheck(Container container, string sourceVarName, string targetVarName)
		{
			if (!container.DoesVarExist(sourceVarName) || !container.DoesVarExist(targetVarName))
			{
				return false;
			}
			return ContainerHelper.ReplaceVariable(container, sourceVarName, targetVarName);
		}

		/// <summary>
		/// Drops the variable if it exists, without reporting progress.
		/// </summary>
		public static void DropVarWithCheck(Container container, string varName)
		{
			ContainerHelper.TryQuietDropVariable(container, varName);
		}
	}
}
