using System;

using DSContainer.Core;
using DSContainer.Core.Variables;

namespace DSContainer.Calculators
{
	/// <summary>
	/// Additional info for 'generate' data management.
	/// </summary>
	public class ExpressionVariables
	{
		private string _leftVar;
		/// <summary>
		/// Destination variable
		/// </summary>
		public string LeftVar
		{
			get { return _leftVar; }
			internal set { _leftVar = value; }
		}

		private string[] _rightVars;
		/// <summary>
		/// Source variables
		/// </summary>
		public string[] RightVars
		{
			get { return _rightVars; }
			internal set { _rightVars = value; }
		}

		internal ExpressionVariables()
		{
		}

		/// <summary>
		/// Records the destination and the source variables named in a generate expression.
		/// </summary>
		internal ExpressionVariables(string leftVar, string[] rightVars)
		{
			LeftVar = leftVar;
			RightVars = rightVars;
		}
	}

	/// <summary>
	/// Additional info for data management after variable generation.
	/// </summary>
	public class GenerateResult
	{
		/// <summary>
		/// Name of created variable
		/// </summary>
		private string _varName;

		/// <summary>
		/// Name of created variable
		/// </summary>
		public string VarName
		{
			get { return _varName; }
			private set { _varName = value; }
		}


		/// <summary>
		/// Name of temporary variable
		/// </summary>
		private string _tempVarName;

		/// <summary>
		/// Name of temporary variable
		/// </summary>
		public string TempVarName
		{
			get { return _tempVarName; }
			internal set { _tempVarName = value; }
		}


		/// <summary>
		/// Type of created variable
		/// </summary>
		private VariableType? _varType;

		/// <summary>
		/// Type of created variable
		/// </summary>
		public VariableType? VarType
		{
			get { return _varType; }
			internal set { _varType = value; }
		}


		/// <summary>
		/// Type of variable, which was overrided during variable generation
		/// </summary>
		private VariableType? _oldVarType;

		/// <summary>
		/// Type of variable, which was overrided during variable generation
		/// </summary>
		public VariableType? OldVarType
		{
			get { return _oldVarType; }
			internal set { _oldVarType = value; }
		}


		/// <summary>
		/// Result type of variable generation operation
		/// </summary>
		private GenerateResultType _resultType;

		/// <summary>
		/// Result type of variable generation operation
		/// </summary>
		public GenerateResultType ResultType
		{
			get { return _resultType; }
			private set { _resultType = value; }
		}


		private int _testRowIndex;
		/// <summary>
		/// Index of row, where test generation was performed.
		/// </summary>
		public int TestRowIndex
		{
			get { return _testRowIndex; }
			internal set { _testRowIndex = value; }
		}

		/// <summary>
		/// Test row index starts at -1, meaning no test generation row has been set.
		/// </summary>
		internal GenerateResult(string varName, GenerateResultType resultType, VariableType? varType)
		{
			VarName = varName;
			ResultType = resultType;
			VarType = varType;
			TestRowIndex = -1;
		}

		/// <summary>
		/// An empty result with type None and no variable name.
		/// </summary>
		internal GenerateResult()
		{
			ResultType = GenerateResultType.None;
			VarName = null;
			TestRowIndex = -1;
		}
	}
}
