/*
 * Turns a user filter string into a compiled row test and returns the indexes of the container
 * rows that pass it. GetFilteredData has ExpressionParser rewrite the filter into a C# boolean
 * expression. It wraps that expression in generated source for a static IsFilterPassed method,
 * compiles it through ContainerTypeBuilder and calls the result once per row. Parse, compile and
 * evaluation failures do not throw: they set the out error and fall back to every row index, with
 * ProcessErrorMessage mapping the first compiler message to an error key.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using DSContainer.Core.Storage;
using DSContainer.Core;
using System.Data;
using VelnoTro.Core.Utils;
using DSContainer.Calculators;

namespace DSContainer.Core.Calculators
{
	public class FilterCalculator
	{
		/// <summary>
		/// The generated source ends right after "return ", so the prepared filter expression
		/// becomes the returned bool. The namespace and class name here must match the name looked
		/// up after compiling, and IsFilterPassed must keep the (Container, int) shape of
		/// IsFilterPassedDelegate.
		/// </summary>
		const string FILTERING_FUNCTION_PREFIX = @"
using System;
using DSContainer.Calculators;
using DSContainer.Core;

namespace DSContainer.Core.Calculators
{
	public class FilterCalculator : CalculatorBase 
	{
		public static bool IsFilterPassed(Container container, int index)
		{
			return ";

		/// <summary>
		/// Closes the return statement, method, class and namespace that the prefix opened.
		/// </summary>
		const string FILTERING_FUNCTION_SUFFIX = @";
		}
	}
}";
		/// <summary>
		/// Returns the indexes of rows that pass the filter in ascending order. Null means the
		/// progress counter reported a stop, and a non-null error means the filter was not applied
		/// and all indexes came back instead.
		/// </summary>
		public static int[] GetFilteredData(Container container, string filter, out ErrorDescriptor error)
		{
			error = null;

			// A null or empty filter keeps every row and leaves error null.
			if(String.IsNullOrEmpty(filter))
			{
				return GetWholeDatasetIndexes(container.Count);
			}

			string filterExpression;

			try
			{
				// Parser failures carry their ErrorDescriptor in the exception's Data under
				// "ErrorDescriptor"; if that entry is absent, error stays null even though
				// filtering stopped.
				filterExpression = ExpressionParser.PrepareFilterBody(container, filter);
			}
			catch (ArgumentOutOfRangeException ex)
			{
				error = ex.Data["ErrorDescriptor"] as ErrorDescriptor;
				return GetWholeDatasetIndexes(container.Count);
			}
			catch (InvalidExpressionException ex)
			{
				error = ex.Data["ErrorDescriptor"] as ErrorDescriptor;
				return GetWholeDatasetIndexes(container.Count);
			}

			filterExpression = FILTERING_FUNCTION_PREFIX + filterExpression + FILTERING_FUNCTION_SUFFIX;

			CompilerResults results = ContainerTypeBuilder.Compile(new string[] { filterExpression });

			// Only the first compiler error is translated into a descriptor; the rest are dropped.
			if (results.Errors.HasErrors)
			{
				error = ProcessErrorMessage(results);
				return GetWholeDatasetIndexes(container.Count);
			}

			// Looks up the class emitted by the prefix inside the compiled assembly, not this
			// class, which shares its full name.
			Type calculatorType = results.CompiledAssembly.GetType("DSContainer.Core.Calculators.FilterCalculator");
			MethodInfo isFilterPassedMethod = calculatorType.GetMethod("IsFilterPassed");

			IsFilterPassedDelegate isFilterPassedMethodDelegate = 
					(IsFilterPassedDelegate)Delegate.CreateDelegate(typeof(IsFilterPassedDelegate), isFilterPassedMethod);

			// Capacity is set to the row count because at most every row passes, so the list never
			// has to grow.
			List<int> filteredDataIndexes = new List<int>(container.Count);

			try
			{
				ProgressCounter progressCounter = new ProgressCounter(container);
				for(int rowIndex = 0; rowIndex < container.Count; rowIndex ++)
				{
					// A false report ends the run with null rather than a partial list.
					if(!progressCounter.ReportIncrement(rowIndex))
					{
						return null;
					}

					if(isFilterPassedMethodDelegate(container, rowIndex))
					{
						filteredDataIndexes.Add(rowIndex);
					}
				}
			}
			catch (InvalidCastException ex)
			{
				// A cast failure while evaluating any row discards the matches gathered so far and
				// returns the full index set, with the descriptor taken from the exception.
				error = ex.Data["ErrorDescriptor"] as ErrorDescriptor;
				return GetWholeDatasetIndexes(container.Count);
			}

			return filteredDataIndexes.ToArray();
		}

		/// <summary>
		/// Keys are regular expressions tested against compiler messages, and values are error keys
		/// passed to ExpressionParser.CreateErrorDescriptor. Only the first pattern defines the
		/// "name" group, which captures the unknown identifier. The table is rebuilt on every call.
		/// </summary>
		private static Dictionary<String,String> CreateErrorMessageCorrespondenceTable()
		{
			Dictionary<String,String> dict = new Dictionary<string,string>();		

			dict[@"The name '(?<name>[\p{L}_]\w*)' does not exist in the current context"] = "InvalidVariableFormat";
			dict[@"Invalid expression term"] = "ErrorInExpression";
			dict[@"; expected"] = "UseAndOr";
			dict[@"Only assignment, call, increment, decrement, and new object expressions can be used as a statement"] = "UseAndOr";
			dict[@"Constant value '.*' cannot be converted to a 'bool'"] = "ErrorInExpression";
			dict[@"Cannot implicitly convert type \'string|double|char\' to 'bool'"] = "ErrorInExpression";
			dict[@"Newline in constant"] = "ErrorInExpression";
			dict[@"Too many characters in character literal"] = "ErrorInExpression";
			dict[@"Operator \'==|!=|<=|<|>=|>' cannot be applied to operands of type 'double' and 'string'"] = "ComparisonOfIncompatibleTypes";
			return dict;
		}

		/// <summary>
		/// Converts the first error text to the error descriptor with localized error message.
		/// </summary>
		/// <param name="results"> Results of the expression compilation containing errors. </param>
		/// <returns>Error descriptor with error message corresponding to the first error in the error text.</returns>
		private static ErrorDescriptor ProcessErrorMessage(CompilerResults results)
		{
			string firstErrorText = results.Errors[0].ErrorText;
			
			// The first pattern in the dictionary's enumeration that matches decides the error
			// key.
			foreach(KeyValuePair<string, string> errorMatcher in CreateErrorMessageCorrespondenceTable())
			{
				Regex errorRegex = new Regex(errorMatcher.Key);
				Match errorMatch = errorRegex.Match(firstErrorText);

				if(errorMatch.Success)
				{
					// For patterns without a "name" group, Groups["name"] is an unsuccessful group
					// with an empty value.
					return ExpressionParser.CreateErrorDescriptor(errorMatcher.Value, errorMatch.Groups["name"]);
				}
			}

			// A message that no pattern recognizes falls back to the generic key.
			return ExpressionParser.CreateErrorDescriptor("ErrorInExpression");
		}
		
		/// <summary>
		/// Builds the identity mapping that serves as the no-filter and failure result: count 3
		/// gives {0, 1, 2}, and count 0 gives an empty array.
		/// </summary>
		private static int[] GetWholeDatasetIndexes(int count)
		{
			int[] wholeDataIndexes = new int[count];
			for(int i = 0; i < count; i++)
			{
				wholeDataIndexes[i] = i;
			}
			
			return wholeDataIndexes;
		}
	}
}
