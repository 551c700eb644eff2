/*
 * Decides whether an expression yields a string or a number. It first reduces a generate form to
 * its expression group and encodes tokens. If the expression is explicitly numeric, Double is
 * returned at once. Otherwise the prepared expression is wrapped in a small C# class, compiled,
 * and run against a mockup that returns each variable's missing value, and the type is judged from
 * the result. Any exception on the way yields null.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using DSContainer.Core;
using DSContainer.Core.Variables;
using DSContainer.Core.Storage;
using DSContainer.Core.Interfaces;

namespace DSContainer.Calculators
{
	/// <summary>
	/// ExpressionTypeDetector calculator class for ExpressParser, determinates the return type of the Expression (string or number)
	/// </summary>
	public class ExpressionTypeDetector
	{
		#region Constants
		/// <summary>
		/// Must match the namespace and class in the prefix text; otherwise GetType finds nothing
		/// and the later GetMethod call throws, which FindGenerateType turns into null.
		/// </summary>
		private const string SAMPLE_CALCULATOR_TYPE_NAME = 
			"DSContainer.Core.Calculators.ValueCalculator";

		/// <summary>
		/// The generated method declares index as 0 so that prepared expression code referring to
		/// index compiles.
		/// </summary>
		private const string SAMPLE_CALCULATION_FUNCTION_PREFIX = @"
using System;
using DSContainer.Calculators;
using DSContainer.Core;
using DSContainer.Core.Interfaces;

namespace DSContainer.Core.Calculators
{
	public class ValueCalculator : CalculatorBase 
	{
		public static object CalculateSampleValue(IValueContainer container)
		{
			int index = 0;
			return ";

		private const string SAMPLE_CALCULATION_FUNCTION_SUFFIX = @";
		}
	}
}";

		#endregion

		#region Definitions
		private delegate object SampleCalculatorDelegate(IValueContainer container);
		#endregion

		#region Methods
		#region FindGenerateType
		public static VariableType? FindGenerateType(IVarContainer container, string expression)
		{
			Match matchGenerate = ExpressionParser.ReGenerateExpression.Match(expression);
			if (matchGenerate.Success)
			{
				expression = matchGenerate.Groups["expression"].Value;
			}

			Dictionary<string, Dictionary<string, string>> substitutions =
				new Dictionary<string, Dictionary<string, string>>();

			try
			{
				// first encode all complex substrings
				// then check if expression is numeric
				// if it is - we're done
				// otherwise we should prepare sample calculator.
				expression = ExpressionParser.EncodeTokens(container, expression, substitutions, false);

				// Passed by ref, so the expression may be rewritten here before it reaches
				// PrepareCalculator.
				bool isNumeric = ExpressionParser.IsExpressionExplicitlyNumeric(container, ref expression, substitutions);

				if (isNumeric)
				{
					return VariableType.Double;
				}

				SampleCalculatorDelegate sampleCalculator =
					PrepareCalculator(container, expression, substitutions);

				return CalculateSampleType(container, sampleCalculator);
			}
			catch
			{
				return null;
			}
		}

		private static VariableType? CalculateSampleType(
			IVarContainer container, SampleCalculatorDelegate sampleCalculator)
		{
			// Get type of test expression evaluation
			object sampleValue =
				sampleCalculator(new SampleCalculatorMockup(container));

			// A null sample result is also taken as a string.
			if (null == sampleValue || typeof(string) == sampleValue.GetType())
			{
				return VariableType.String;
			}

			// Double is always used as numeric result type.
			return VariableType.Double;
		}

		private static SampleCalculatorDelegate PrepareCalculator(IVarContainer container, string expression, 
			Dictionary<string, Dictionary<string, string>> substitutions)
		{
			expression = ExpressionParser.PrepareFindTypeBody(
				container, expression, substitutions);

			string codeString = 
				SAMPLE_CALCULATION_FUNCTION_PREFIX
				+ expression
				+ SAMPLE_CALCULATION_FUNCTION_SUFFIX;

			// Compiling...
			CompilerResults result = ContainerTypeBuilder.Compile(codeString);
			// Returning null here makes CalculateSampleType invoke a null delegate, which throws,
			// and the catch in FindGenerateType then returns null.
			if (result.Errors.HasErrors)
			{
				return null;
			}

			// Getting the method itself
			Type calculatorType = result.CompiledAssembly.GetType(
				SAMPLE_CALCULATOR_TYPE_NAME);

			MethodInfo calculateMethod = calculatorType.GetMethod("CalculateSampleValue");

			// Binds the static method directly, so its signature must stay object
			// CalculateSampleValue(IValueContainer).
			return (SampleCalculatorDelegate)Delegate.CreateDelegate(
				typeof(SampleCalculatorDelegate), calculateMethod);
		}
		#endregion
		#endregion
	}
}
