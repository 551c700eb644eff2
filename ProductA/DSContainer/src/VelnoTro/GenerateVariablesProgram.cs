using System.Collections.Generic;

namespace DSContainer.Core.VelnoTro
{
	/// <summary>
	/// The data management a user applied to a dataset, one Stata command a line, kept so it can
	/// be applied again to a fresh copy of the file.
	/// </summary>
	public class GenerateVariablesProgram : List<string>
	{
		/// <summary>
		/// expression is "name = value [if filter]".
		/// </summary>
		public void AddGenerate(string expression)
		{
			Add("generate " + expression);
		}

		public void AddDrop(string varName)
		{
			Add("drop " + varName);
		}

		public void AddSetLabel(string varName, string label)
		{
			Add(string.Format("label variable {0} \"{1}\"", varName, label));
		}
	}
}
