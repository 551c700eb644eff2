using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Reflection;
using DSContainer.Core;
using DSContainer.Core.Interfaces;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;

namespace DSContainer.Calculators
{
	/// <summary>
	/// Stata's generate and replace ("name = expression [if filter]"): the expression is compiled
	/// at run time into a calculator that fills a new variable row by row.
	/// </summary>
	public class VarGenerator
	{
		private const string CALCULATOR_TYPE_NAME = "DSContainer.Core.Calculators.ValueCalculator";

		private const string CALCULATION_FUNCTION_PREFIX = @"
using System;
using DSContainer.Calculators;
using DSContainer.Core;

namespace DSContainer.Core.Calculators
{
	public class ValueCalculator : CalculatorBase 
	{
		public static void Calculate(Container container, int index)
		{
			";

		private const string CALCULATION_FUNCTION_SUFFIX = @"));
		}
	}
}";

		/// <summary>
		/// Generates the variable named on the left of the expression. An existing variable is
		/// replaced only when confirmReplacement agrees; with no confirmReplacement it is left as
		/// it is.
		/// </summary>
		public static GenerateResult Generate(Container container, ConfirmReplacementDelegate confirmReplacement, string expression)
		{
			string varName, valueExpression;
			try
			{
				if (!ExpressionParser.ExtractGenerateExpressionParts(expression, out varName, out valueExpression))
				{
					return new GenerateResult(null, GenerateResultType.BadSynax, null);
				}
			}
			catch (InvalidExpressionException)
			{
				return new GenerateResult(null, GenerateResultType.BadSynax, null);
			}
			catch (ArgumentOutOfRangeException)
			{
				return new GenerateResult(null, GenerateResultType.BadSynax, null);
			}

			bool isReplace = container.DoesVarExist(varName);
			VariableType? oldVarType = isReplace ? container.GetVarType(varName) : null;
			if (isReplace)
			{
				if (null == confirmReplacement)
				{
					return new GenerateResult(varName, GenerateResultType.VariableExistsAndGenerationNotAllowed, oldVarType);
				}
				if (!confirmReplacement(varName))
				{
					return new GenerateResult(varName, GenerateResultType.ReplaceCanceled, oldVarType);
				}
			}

			VariableType? varType = null;
			ValueCalculatorDelegate calculator = null;
			string tempVarName = ContainerHelper.GenerateUniqueName(container, varName);
			try
			{
				string body = ExpressionParser.PrepareGenerateBody(container, valueExpression, isReplace, varName, ref varType);
				if (null != body)
				{
					calculator = PrepareCalculator(string.Format(ExpressionParser.SetVarConverters[varType.Value], tempVarName) + body);
				}
			}
			catch (InvalidExpressionException)
			{
			}
			catch (ArgumentOutOfRangeException)
			{
			}
			if (null == calculator)
			{
				return new GenerateResult(varName, GenerateResultType.BadSynax, null);
			}

			if (!container.AddVariable(varType.Value, tempVarName))
			{
				return new GenerateResult(varName, GenerateResultType.BadSynax, null);
			}
			bool isDone = false;
			try
			{
				var counter = new ProgressCounter(container);
				for (int index = 0; index < container.Count; index++)
				{
					if (!counter.ReportIncrement(index))
					{
						return new GenerateResult();
					}
					calculator(container, index);
				}

				if (isReplace)
				{
					ReplaceVarWithCheck(container, tempVarName, varName);
				}
				else if (tempVarName != varName)
				{
					container.RenameVariable(tempVarName, varName);
				}
				isDone = true;
			}
			catch (InvalidCastException)
			{
				return new GenerateResult(varName, GenerateResultType.BadSynax, null);
			}
			finally
			{
				// Stopped or failed part way: the half-filled variable goes.
				if (!isDone)
				{
					DropVarWithCheck(container, tempVarName);
				}
			}

			return new GenerateResult(varName, isReplace ? GenerateResultType.Replacement : GenerateResultType.Adding, varType)
			{
				TempVarName = tempVarName,
				OldVarType = oldVarType
			};
		}

		/// <summary>
		/// True when the expression would generate a new variable in each of the containers: it
		/// parses, its variables exist, and the name it defines is not taken yet.
		/// </summary>
		public static bool IsExpressionApplicable(string expression, params IVarContainer[] containers)
		{
			if (null == containers || String.IsNullOrEmpty(expression))
			{
				return false;
			}
			foreach (var container in containers)
			{
				string varName, valueExpression;
				try
				{
					if (!ExpressionParser.ExtractGenerateExpressionParts(expression, out varName, out valueExpression))
					{
						return false;
					}
				}
				catch (Exception)
				{
					return false;
				}
				if (container.DoesVarExist(varName) || !ExpressionTypeDetector.FindGenerateType(container, valueExpression).HasValue)
				{
					return false;
				}
			}
			return true;
		}

		private static ValueCalculatorDelegate PrepareCalculator(string statement)
		{
			CompilerResults results = ContainerTypeBuilder.Compile(CALCULATION_FUNCTION_PREFIX + statement + CALCULATION_FUNCTION_SUFFIX);
			if (results.Errors.HasErrors)
			{
				return null;
			}
			MethodInfo calculate = results.CompiledAssembly.GetType(CALCULATOR_TYPE_NAME).GetMethod("Calculate");
			return (ValueCalculatorDelegate)Delegate.CreateDelegate(typeof(ValueCalculatorDelegate), calculate);
		}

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
