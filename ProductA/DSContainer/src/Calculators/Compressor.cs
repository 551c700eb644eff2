using System;
using System.Collections.Generic;
using DSContainer.Core.Variables;
using DSContainer.Core;
using DSContainer.Formats;
using DSContainer.Core.Interfaces;

namespace DSContainer.Calculators
{
	public class Compressor
	{
		#region Constants

		/// <summary>
		/// Progress percentages reached at each stage of a numeric compression, in increasing
		/// order.
		/// </summary>
		private enum NumericCompressionStep
		{
			FindType			= 5,
			AddVar				= 25,
			Copying				= 45,
			Replace				= 100,
		};

		/// <summary>
		/// Upper bound on the display width given to a string variable.
		/// </summary>
		private const int MAX_STRING_DISPLAY_LENGTH = 40;

		#endregion

		#region Fields
		/// <summary>
		/// Shared by all calls, so two numeric compressions must not run at the same time.
		/// </summary>
		private static ProgressStep _compressionStep;

		#endregion

		#region Methods

		/// <summary>
		/// CopyTo[TYPE]Var functions variable name arguments
		/// </summary>
		internal delegate bool CopyToVarDelegate(Container container, string oldVarName, string newVarName);

		#region Compress

		/// <summary>
		/// Returns the variable's resulting type, or null when the container has no rows, the user
		/// stops, or replacement fails.
		/// </summary>
		public static VariableType? Compress(Container container, string varName)
		{
			if (null == container)
			{
				throw new ArgumentException("container");
			}

			VariableType varType = container.GetVarType(varName);

			// The type lookup above runs first, so an unknown name is handled by GetVarType even
			// when there are no rows.
			if (container.Count == 0)
			{
				return null;
			}

			if (VariableType.String == varType)
			{
				using(ProgressStep step = new ProgressStep(container))
				{
					step.SetStep(100, false);

					SetProperStringFormat(container, varName);

					container.OnProgress(100);
				}

				return VariableType.String;
			}

			return ProcessNumericType(container, varName, varType);
		}

		private static VariableType? ProcessNumericType(Container container, string varName, VariableType varType)
		{
			VariableType? compressedVarType;

			using (_compressionStep = new ProgressStep(container))
			{
				_compressionStep.SetStep(
					NumericCompressionStep.FindType);

				compressedVarType = FindCompressedVarType(container, varName);

				// Keeps the UI responsive and lets a stop request arrive before any change is
				// made.
				System.Windows.Forms.Application.DoEvents();

				// PATCH: Do nothing if VarType doesn't change
				if (compressedVarType != varType)
				{
					if (_compressionStep.StopFlag)
					{
						return null;
					}

					// Sorting is cleared while the variable is swapped and restored afterwards
					// with the saved list.
					string[] oldSortList = container.SortedVars;
					container.ClearSort();

					System.Windows.Forms.Application.DoEvents();
					// On failure the caller gets null rather than the type that was not applied.
					if (!PerformNumericCompression(container, varName, compressedVarType.Value))
					{
						compressedVarType = null;
					}

					System.Windows.Forms.Application.DoEvents();
					container.Sort(oldSortList);
				}
			}

			container.OnProgress(100);
			return compressedVarType;
		}

		/// <summary>
		/// Compress numeric variable to narrower numeric type
		/// </summary>
		/// <param name="container"></param>
		/// <param name="varName"></param>
		/// <returns></returns>
		private static bool PerformNumericCompression(
				Container container, string varName, VariableType newVarType)
		{
			// The narrow copy is built under a unique temporary name so the original stays intact
			// until the final replace.
			string tempVarName = ContainerHelper.GenerateUniqueName(
				container, varName);

			try
			{
				_compressionStep.SetStep(
					NumericCompressionStep.AddVar);

				// Add new variable to 'container' with given type 'newVarType'

				if (!container.AddVariable(newVarType, tempVarName))
				{
					return false;
				}

				// Copy formatting and ValueLabels from source to new variable

				container.SetVarFormat(
					tempVarName, container.GetVarFormat(varName));
				container.SetValueLabelsName(
					tempVarName, container.GetValueLabelsName(varName));

				_compressionStep.SetStep(
					NumericCompressionStep.Copying);

				// Copy values from oldVarName to newVarName

				if (!Copiers[newVarType](
					container, varName, tempVarName))
				{
					return false;
				}

				_compressionStep.SetStep(
					NumericCompressionStep.Replace, false);

				if (!VarGenerator.ReplaceVarWithCheck(container, tempVarName, varName))
				{
					return false;
				}
				
			}
			finally
			{
				// Runs on every exit, including early returns and exceptions, so the temporary
				// variable never survives.
				VarGenerator.DropVarWithCheck(container, tempVarName);
			}

			return true;
		}

		/// <summary>
		/// Compress 'varName' varible to different set of numeric variable types.
		/// </summary>
		/// <param name="container"></param>
		/// <param name="varName"></param>
		/// <returns></returns>
		private static VariableType FindCompressedVarType(Container container, string varName)
		{
			VarTypeInfo varInfo = ExploreVar(container, varName);

			if (varInfo.AreAllMissings)
			{
				return VariableType.Byte;
			}

			if (!varInfo.IsInt)
			{
				return varInfo.VarType;
			}

			VariableType[] variableTypes = 
				new VariableType[] {
					VariableType.Byte, 
					VariableType.Int,
					VariableType.Long};

			foreach (VariableType variableType in variableTypes)
			{
				double min = Convert.ToDouble(
					VariableTypeHelper.VarTypeMinValues[variableType]);
				double missing = Convert.ToDouble(
					VariableTypeHelper.VarTypeMissingValues[variableType]);

				// A value equal to the type's missing value would read back as missing, so the
				// maximum must stay strictly below it.
				if (min <= varInfo.Min && missing > varInfo.Max)
				{
					return variableType;
				}
			}

			// Integer values too large for Long keep the original type.
			return varInfo.VarType;
		}

		private class VarTypeInfo
		{
			private double _min;

			internal double Min
			{
				get { return _min; }
				set { _min = value; }
			}
			private double _max;

			internal double Max
			{
				get { return _max; }
				set { _max = value; }
			}

			private bool _isInt;

			internal bool IsInt
			{
				get { return _isInt; }
				set { _isInt = value; }
			}

			private bool _areAllMissings;

			internal bool AreAllMissings
			{
				get { return _areAllMissings; }
				set { _areAllMissings = value; }
			}


			private VariableType _varType;

			internal VariableType VarType
			{
				get { return _varType; }
				set { _varType = value; }
			}
		}

		/// <summary>
		/// Return type info for 'varName'
		/// </summary>
		/// <param name="container"></param>
		/// <param name="varName"></param>
		/// <returns></returns>
		private static VarTypeInfo ExploreVar(Container container, string varName)
		{
			VariableType varType = container.GetVarType(varName);

			System.IComparable missingValue = 
				VariableTypeHelper.VarTypeMissingValues[varType] as System.IComparable;

			double min = 0;
			double max = 0;
			bool isInt = true;
			bool areAllMissings = true;

			for (int index = 0; index < container.Count; ++index)
			{
				if (missingValue.CompareTo(container[varName, index]) > 0)
				{
					double val = Convert.ToDouble(container[varName, index]);

					// Fractional values differ from their truncation, which clears isInt; values
					// beyond int range also clear it.
					int intVal = (int) val;

					// The first non-missing value seeds both min and max.
					if (areAllMissings)
					{
						min = val;
						max = val;
					}
					else
					{
						if (val < min)
						{
							min = val;
						}

						if (val > max)
						{
							max = val;
						}
					}

					isInt &= val == intVal;
					areAllMissings = false;
				}
			}

			VarTypeInfo varInfo = new VarTypeInfo() {
				Max = max, Min = min, IsInt = isInt, AreAllMissings = areAllMissings, 
				VarType = varType};

			return varInfo;
		}

		#endregion

		#region Copiers list
		/// <summary>
		/// Copy functions for each target numeric VarType.
		/// </summary>
		private static Dictionary<VariableType, CopyToVarDelegate> Copiers
		{
			get
			{
				if (null == _copiers)
				{
					// Built once on first use; a target type not listed here makes the indexer
					// throw.
					_copiers = new Dictionary<VariableType, CopyToVarDelegate>();;

					_copiers[VariableType.Byte] = CopyToByteVar;
					_copiers[VariableType.Int] = CopyToIntVar;
					_copiers[VariableType.Long] = CopyToLongVar;
				}

				return _copiers;
			}
		}

		private static Dictionary<VariableType, CopyToVarDelegate> _copiers = null;

		#endregion

		/// <summary>
		/// copy values from 'oldVarName'
		/// to 'newVarName' variable (with 'newVarType' type)
		/// </summary>
		/// <param name="container">Current container object</param>
		/// <param name="oldVarName">Source variable</param>
		/// <param name="newVarName">Target variable</param>
		/// <returns>false if execution is cancelled by user</returns>
		private static bool CopyToNumericVar(
			Container container, string oldVarName, string newVarName, Converter<object, object> converter)
		{
			System.IComparable oldMissingValue = 
				VariableTypeHelper.VarTypeMissingValues[container.GetVarType(oldVarName)] 
					as System.IComparable;

			object newMissingValue = 
				VariableTypeHelper.VarTypeMissingValues[container.GetVarType(newVarName)];

			ProgressCounter counter = new ProgressCounter(container);

			for (int rowIndex = 0; rowIndex < container.Count; ++rowIndex)
			{
				// Returns false when the progress handler asks to stop, leaving the target partly
				// filled.
				if (!counter.ReportIncrement(rowIndex))
				{
					return false;
				}

				if (0 < oldMissingValue.CompareTo(container[oldVarName, rowIndex]))
				{
					container[newVarName, rowIndex] = converter(
						container[oldVarName, rowIndex]);
				}
				else
				{
					container[newVarName, rowIndex] = newMissingValue;
				}

			}

			return true;
		}

		#region CopyToXXXVar functions

		/// <summary>
		/// copy values from 'oldVarName'
		/// to 'newVarName' variable with type VariableType.Long
		/// </summary>
		/// <param name="container">Current container object</param>
		/// <param name="oldVarName">Source variable</param>
		/// <param name="newVarName">Target variable</param>
		/// <returns>false if execution is cancelled by user</returns>
		private static bool CopyToLongVar(Container container, string oldVarName, string newVarName)
		{
			return CopyToNumericVar(
				container, oldVarName, newVarName,
				delegate(object value) { 
					return Convert.ToInt32(value); });
		}

		/// <summary>
		/// copy values from 'oldVarName'
		/// to 'newVarName' variable with type VariableType.Int
		/// </summary>
		/// <param name="container">Current container object</param>
		/// <param name="oldVarName">Source variable</param>
		/// <param name="newVarName">Target variable</param>
		/// <returns>false if execution is cancelled by user</returns>
		private static bool CopyToIntVar(Container container, string oldVarName, string newVarName)
		{
			return CopyToNumericVar(
				container, oldVarName, newVarName, 
				delegate(object value) 
				{ 
					return Convert.ToInt16(value); 
				});
		}

		/// <summary>
		/// Copy values from 'oldVarName'
		/// to 'newVarName' variable with type VariableType.Byte
		/// </summary>
		/// <param name="container">Current container object</param>
		/// <param name="oldVarName">Source variable</param>
		/// <param name="newVarName">Target variable</param>
		/// <returns>false if execution is cancelled by user</returns>
		static bool CopyToByteVar(Container container, string oldVarName, string newVarName)
		{
			return CopyToNumericVar(
				container, oldVarName, newVarName, delegate(object value)
				{ 
					return Convert.ToInt32(value); 
				});
		}

		#endregion

		/// <summary>
		/// Adjust formatting for string variable
		/// </summary>
		public static void SetProperStringFormat(Container container, string varName)
		{
			// Limit to MAX_STRING_DISPLAY_LENGTH
			int maxLen = container.CalculateMaxStringVarLength(varName);
			int varNameLen = varName.Length;
			
			if (maxLen < varNameLen)
			{
				maxLen = varNameLen;
			}

			if (maxLen > MAX_STRING_DISPLAY_LENGTH)
			{
				maxLen = MAX_STRING_DISPLAY_LENGTH;
			}

			FormatInfo formatInfo = 
				FormatTranslator.ParseStataFormat(container.GetVarFormat(varName));

			formatInfo.TotalWidth = maxLen;

			container.SetVarFormat(varName, formatInfo.ToString());
		}

		#endregion
	}
}
