using System.Collections.Generic;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Core
{
	public class MetaVariablesCollection
	{
		public List<IVariable> Items;

		/// <summary>
		/// Initializes a new instance of the <see cref="MetaVariablesCollection"/> class.
		/// </summary>
		public MetaVariablesCollection() {
			Items = new List<IVariable>();
		}

		/// <summary>
		/// Answers whether collections contains a variable of given name or not.
		/// </summary>
		/// <param name="VarName">Name of variable we are interested in.</param>
		/// <returns><c>true</c> if collection contains variable with given name, <c>false</c> otherwise.</returns>
		public bool ContainsVariableNamed(string VarName) {
			return (GetVariableIndex(VarName) >= 0);
		}

		public int GetVariableIndex(string VarName) {
			// Items is a public field that can be set to null, so a null list counts as not found.
			if (Items == null) { return -1; }
			for (int i=0; i < Items.Count; i++) {
				// Names match exactly and case-sensitively, and the first of any duplicate names
				// wins.
				if (Items[i].VarName == VarName) { return i; }
			}
			return -1;
		}

		/// <summary>
		/// Gives the intersection of two collections.
		/// </summary>
		/// <param name="A">The A.</param>
		/// <param name="B">The B.</param>
		public static MetaVariablesCollection Intersect(MetaVariablesCollection A, MetaVariablesCollection B)
		{
			MetaVariablesCollection intersection = new MetaVariablesCollection();
			foreach (IVariable v in A.Items)
			{
				// Keeps A's own variable objects in A's order, so Intersect(A, B) and Intersect(B,
				// A) can differ, and duplicates in A all stay.
				if (B.ContainsVariableNamed(v.VarName))
				{
					intersection.Items.Add(v);
				}
			}
			return intersection;
		}

		/// <summary>
		/// Gives the variables list.
		/// </summary>
		public string[] GiveVariablesList()
		{
			string[] var_names = new string[Items.Count];
			for (int i = 0; i < Items.Count; i++)
			{
				var_names[i] = Items[i].VarName;
			}
			return var_names;
		}
	}
}
