/*
 * Turns text expressions for generate, replace and filter into C# expression source that reads and
 * writes variables through `container` and `index`. EncodeTokens swaps literals, variable names,
 * missing markers and function names for numbered keys such as "str0" and records the originals in
 * a dictionary of per-category dictionaries. JustifyOperators rewrites comparison and logical
 * operators along the way. Numeric literals are then wrapped as StataDouble casts, and a generate
 * "if" filter becomes a conditional. DecodeTokens expands the keys into converter calls, declared
 * method names and verbatim literals, so it needs the same substitutions dictionary that
 * EncodeTokens filled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;

using VelnoTro.Core.Utils;
using DSContainer.Core;
using DSContainer.Core.Calculators;
using DSContainer.Core.Interfaces;
using DSContainer.Core.Variables;

namespace DSContainer.Calculators {
	/// <summary>
	/// The core element of the calculator which parses expressions and prepares
	/// their bodies for the actual calculation.
	/// </summary>
	public class ExpressionParser {

		/// <summary>
		/// Token boundaries: a token may only start after '(', whitespace, a comma, the start, or
		/// an operator, and never right after a digit. It must be followed by an operator, ')', a
		/// comma, "if", "or ", "and " or the end. reVarName and reMissing wrap their patterns in
		/// these two pieces.
		/// </summary>
		public const string
				REGEX_FLOATING_NUMBER = @"[-+]?(\d)+|(\d)+\.|(\d*\.?\d+([eE][-+]?\d+)?)",
				REGEX_TOKEN_PREFIX = @"(?<=\(|\s|\,|^|(?:[\-\+\*/%\\<>=\^]|!=))(?<!\d)",
				REGEX_TOKEN_SUFFIX = @"(?=\s*(?:[\-\+\*/%\\<>=\)\,\^]|!=|if|or |and |$))",
				REGEX_VAR_NAME = @"([a-zA-Z_][a-zA-Z\d_]*)";

		/// <summary>
		/// UNIQUE_SUBST_KEY prefixes every key ("str0", "str1", ...). The other names label
		/// categories in the substitutions dictionary, alongside the literal keys "missings" and
		/// "funcNames".
		/// </summary>
		private const string
				UNIQUE_SUBST_KEY = "str",
				STRING_CONSTANTS = "stringConstants",
				CHAR_CONSTANTS = "charConstants",
				VAR_NAMES = "varNames",
				RESOURCE_SECTION = "Parser";

		/// <summary>
		/// Each table is built on first access by its property getter and then reused.
		/// </summary>
		static Dictionary<VariableType, string>
				_getVarConverters,
				_setVarConverters,
				_typeConverters;
		/// <summary>
		/// A set of expresssions which convert a value from var to actual value.
		/// </summary>
		internal static Dictionary<VariableType, string> GetVarConverters {
			get {return _getVarConverters ?? (_getVarConverters = CreateGetVarConvertersTable());}
		}

		/// <summary>
		/// Format strings where {0} is the variable name. Each reads with the storage type and
		/// yields a StataDouble for numerics. For example, an Int variable "age" becomes
		/// ConvertToDouble(container.GetValue&lt;Int16&gt;("age", index)).
		/// </summary>
		static Dictionary<VariableType, string> CreateGetVarConvertersTable() {
			Dictionary<VariableType, string>
					getVarConverters = new Dictionary<VariableType, string>();
			getVarConverters[VariableType.String] = "container.GetValue<string>(\"{0}\", index)";
			getVarConverters[VariableType.Double] = "(StataDouble)container.GetValue<double>(\"{0}\", index)";
			getVarConverters[VariableType.Byte] = "ConvertToDouble(container.GetValue<sbyte>(\"{0}\", index))";
			getVarConverters[VariableType.Float] = "ConvertToDouble(container.GetValue<float>(\"{0}\", index))";
			getVarConverters[VariableType.Long] = "ConvertToDouble(container.GetValue<int>(\"{0}\", index))";
			getVarConverters[VariableType.Int] = "ConvertToDouble(container.GetValue<Int16>(\"{0}\", index))";
			return getVarConverters;
		}

		/// <summary>
		/// A set of expresssions which convert a value from actual value to var.
		/// </summary>
		internal static Dictionary<VariableType, string> SetVarConverters {
			get { return _setVarConverters ?? (_setVarConverters = CreateSetVarConvertersTable());}
		}

		/// <summary>
		/// Open-ended prefixes that the caller must close with "))". For example, Byte "x" with
		/// value v gives container.SetValue("x", index, ConvertToByte(v)).
		/// </summary>
		static Dictionary<VariableType, string> CreateSetVarConvertersTable() {
			Dictionary<VariableType, string>
					setVarConverters = new Dictionary<VariableType, string>();
			setVarConverters[VariableType.String] = "container.SetValue(\"{0}\", index, (string)(";
			setVarConverters[VariableType.Double] = "container.SetValue(\"{0}\", index, ConvertToDouble(";
			setVarConverters[VariableType.Byte] = "container.SetValue(\"{0}\", index, ConvertToByte(";
			setVarConverters[VariableType.Float] = "container.SetValue(\"{0}\", index, ConvertToFloat(";
			setVarConverters[VariableType.Long] = "container.SetValue(\"{0}\", index, ConvertToLong(";
			setVarConverters[VariableType.Int] = "container.SetValue(\"{0}\", index, ConvertToInt(";
			return setVarConverters;
		}

		/// <summary>
		/// A set of expresssions which convert a value to the given variable type.
		/// </summary>
		internal static Dictionary<VariableType, string> TypeConverters {
			get { return _typeConverters ?? (_typeConverters = CreateTypeConvertersTable()); }
		}

		/// <summary>
		/// Prefixes ending in an open parenthesis; ProcessFilterInGenerate closes them with ")".
		/// </summary>
		static Dictionary<VariableType, string> CreateTypeConvertersTable() {
			Dictionary<VariableType, string>
					typeConverters = new Dictionary<VariableType, string>();
			typeConverters[VariableType.String] = "(string)(";
			typeConverters[VariableType.Double] = "(double)ConvertToDouble(";
			typeConverters[VariableType.Byte] = "ConvertToByte(";
			typeConverters[VariableType.Float] = "ConvertToFloat(";
			typeConverters[VariableType.Long] = "ConvertToLong(";
			typeConverters[VariableType.Int] = "ConvertToInt(";
			return typeConverters;
		}
		/// <summary>
		/// Extracts the new variable name and the variables used in a generate expression.
		/// </summary>
		[DebuggerStepThrough]
		internal static ExpressionVariables ExtractVariables(string expression) {
			// A null container skips abbreviation expansion and the existence check inside
			// EncodeTokens.
			return ExtractVariables(null, expression);
		}

		/// <summary>
		/// Extracts the new variable name and the variables used in a generate expression.
		/// </summary>
		internal static ExpressionVariables ExtractVariables(IVarContainer container, string expression) {
			// Only the tokens dictionary filled by EncodeTokens is used; the encoded text is
			// discarded.
			Dictionary<string, Dictionary<string, string>>
					tokens = new Dictionary<string, Dictionary<string, string>>();
			string newVarName, valueExpression;
			// A blank expression yields null rather than an empty result.
			if (!ExtractGenerateExpressionParts(expression, out newVarName, out valueExpression))
				return null;
			ExpressionVariables
					expressionVariables = new ExpressionVariables();
			expressionVariables.LeftVar = newVarName;
			EncodeTokens(container, valueExpression, tokens, false);
			// Used as a set because IsolateSubstrings gives every occurrence its own key. "y = a +
			// a" fills two keys that both map to "a", yet RightVars ends up as ["a"].
			Dictionary<string, string>
					expressionVariablesSet = new Dictionary<string, string>();
			foreach (string tempVar in tokens[VAR_NAMES].Values)
				expressionVariablesSet[tempVar] = tempVar;
			List<string> rightExpressionVariables = new List<string>(expressionVariablesSet.Values);
			expressionVariables.RightVars = rightExpressionVariables.ToArray();
			return expressionVariables;
		}

		/// <summary>
		/// A null expression throws ArgumentException, whitespace-only input returns false, and
		/// text not shaped like "name = value" throws InvalidExpressionException.
		/// </summary>
		internal static bool ExtractGenerateExpressionParts(string expression, out string newVarName, out string valueExpression) {
			newVarName = null;
			valueExpression = null;
			if (null == expression)
				throw new ArgumentException("expression");
			if (String.Empty == expression.Trim())
				return false;
			Match
					m = ReGenerateExpression.Match(expression);
			if (!m.Success)
				throw CreateException<InvalidExpressionException>("ErrorInExpression");
			newVarName = m.Groups["name"].Value;
			valueExpression = m.Groups["expression"].Value;
			// The name is validated only after the split, so a malformed name fails here rather
			// than in the regex.
			ContainerHelper.CheckNameValidity(newVarName);
			return true;
		}


		/// <summary>
		/// Strips the outer quotes when the quote counts show the whole expression is one quoted
		/// literal, or when it holds only quotes and whitespace. For `"abc"`: 2 quotes == 2*0 pairs
		/// + 2 edge quotes - 0, so the label is abc. For `"a" + "b"`: 4 != 2, so the text is
		/// returned unchanged.
		/// </summary>
		internal static string CreateAutoVarLabel(string valueExpression) {
			int oneQuoteCount = reOneQuote.Matches(valueExpression).Count;
			int extraOneQuotesCount = reExtraOneQuote.Matches(valueExpression).Count;
			int pairQuotesCount = rePairQuotes.Matches(valueExpression).Count;
			int pairQuotesTypesCount = reExtraPairQuotes.Matches(valueExpression).Count;
			int nonLabelsCount = reQuotesOnly.Matches(valueExpression).Count;
			bool isCriteriaForLabelMet = (oneQuoteCount == 2*pairQuotesCount + extraOneQuotesCount - pairQuotesTypesCount) || (nonLabelsCount == 1);

			if (isCriteriaForLabelMet) {
				string rv = reExtraOneQuote.Replace(valueExpression, string.Empty);
				rv = rv.Replace("\"\"", "\"");
				return rv;
			} else
				return valueExpression;
		}

		static Regex
				_reGenerateExpression;
		/// <summary>
		/// Splits on the first '=' that is not part of "=="; the name cannot hold whitespace, '='
		/// or a quote. "y = x*2 if x&gt;1" gives name "y" and expression "x*2 if x&gt;1".
		/// </summary>
		internal static Regex ReGenerateExpression {
			get {return _reGenerateExpression ?? (_reGenerateExpression = new Regex(@"^\s*(?'name'[^\s=""]+)\s*=(?!=)\s*(?'expression'.*)\s*$", RegexOptions.Compiled));} }

		/// <summary>
		/// isFilter is true, so single '=' comparisons become "==" across the whole filter.
		/// </summary>
		internal static string PrepareFilterBody(IVarContainer container, string expression) {
			Dictionary<string, Dictionary<string, string>>
					substitutions = new Dictionary<string, Dictionary<string, string>>();

			expression = EncodeTokens(container, expression, substitutions, true);
			expression = ReplaceNumbersWithStataDoubles(expression);

			// EncodeTokens has already removed a leading IF, so any "if" still found is a second
			// condition inside the filter.
			if (reIf.IsMatch(expression))
				throw CreateException<InvalidExpressionException>("IfInTheMiddleOfFilter");

			return DecodeTokens(container, expression, substitutions);
		}

		/// <summary>
		/// When newVarType is null, the type is detected from the expression and written back
		/// through ref; null is returned if detection fails.
		/// </summary>
		internal static string PrepareGenerateBody(IVarContainer varContainer, string expression, bool isReplace, string newVarName, ref VariableType? newVarType) {
			if (!newVarType.HasValue) {
				VariableType? foundType = ExpressionTypeDetector.FindGenerateType(varContainer, expression);
				if (!foundType.HasValue)
					return null;
				else
					newVarType = foundType;
			}

			Dictionary<string, Dictionary<string, string>>
					substitutions = new Dictionary<string, Dictionary<string, string>>();

			expression = EncodeTokens(varContainer, expression, substitutions, false);
			expression = ReplaceNumbersWithStataDoubles(expression);

			if (isReplace) {
#pragma warning disable 168
				VariableType varType = varContainer.GetVarType(newVarName);
#pragma warning restore 168
			}
			// For replace, the fallback value is read with the existing variable's type; for
			// generate, both types are the new type.
			expression = ProcessFilterInGenerate(expression, isReplace, newVarName, (VariableType)newVarType, isReplace 
					? varContainer.GetVarType(newVarName) : (VariableType)newVarType);

			return DecodeTokens(varContainer, expression, substitutions);
		}

		/// <summary>
		/// The substitutions must come from an earlier EncodeTokens call on the same expression.
		/// </summary>
		internal static string PrepareFindTypeBody(IVarContainer container, string filterlessExpression, Dictionary<string, Dictionary<string, string>> substitutions) {
			filterlessExpression = ReplaceNumbersWithStataDoubles(filterlessExpression);
			return DecodeTokens(container, filterlessExpression, substitutions);
		}

		internal static bool IsExpressionExplicitlyNumeric(IVarContainer container, ref string expression, Dictionary<string, Dictionary<string, string>> substitutions) {
			// Through ref, the caller's expression is cut to the part before "if" when a filter is
			// present.
			Match m = reIf.Match(expression);
			expression = m.Success ? m.Groups["expression"].Value : expression;

			bool isExplicitlyString = false;
			bool isExplicitlyNumeric = false;

			foreach (KeyValuePair<string, string> pair in substitutions[VAR_NAMES]) {
				if (VariableType.String == container.GetVarType(pair.Value)) {
					isExplicitlyString = true;
					break;
				}
			}
			// True only when no referenced variable is a string and no string or char literal was
			// isolated.
			isExplicitlyNumeric = (substitutions[STRING_CONSTANTS].Count > 0 || substitutions[CHAR_CONSTANTS].Count > 0);
			return !isExplicitlyString && !isExplicitlyNumeric;
		}

		/// <summary>
		/// "x + 2.5" becomes "x + (StataDouble)(2.5d)". Keys like "str3" are left alone, because
		/// their digits follow a letter, which the lookbehind rejects. Numbers directly after
		/// "(StataDouble)" are skipped.
		/// </summary>
		internal static string ReplaceNumbersWithStataDoubles(string expression) {
			return reFloatingNumber.Replace(expression, "(StataDouble)($&d)");
		}
		/// <summary>
		/// Without a filter, the expression is returned as is. With one, "v if f" becomes "f ?
		/// &lt;type converter&gt;v) : &lt;fallback&gt;".
		/// </summary>
		static string ProcessFilterInGenerate(string expression, bool isReplace, string newVarName, VariableType newVarType, VariableType oldVarType) {
			Match m = reIf.Match(expression);
			if (m.Success) {
				string
						filter = m.Groups["filter"].Value,
						valueExpr = m.Groups["expression"].Value,
						netOldVarType = VariableTypeHelper.VarTypes[oldVarType].Name;
				object oldVarMissingValue;
				// For example, a Double generate gives "str1>... ?
				// (double)ConvertToDouble(str0*...) : " followed by the fallback.
				expression = filter + " ? " + TypeConverters[newVarType] + valueExpr + ") : ";
				if (isReplace)
					expression += "container.GetValue<" + netOldVarType + ">(\"" + newVarName + "\", index) ";
				else {
					// A new string variable falls back to an empty string literal; other types
					// fall back to the type's entry in VarTypeMissingValues.
					if (VariableType.String == newVarType)
						oldVarMissingValue = @"""""";
					else
						oldVarMissingValue = VariableTypeHelper.VarTypeMissingValues[newVarType];
					// The missing value is written as a cast to its runtime type name followed by
					// its invariant-culture text form.
					expression += string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}){1}", oldVarMissingValue.GetType(), oldVarMissingValue);
				}
			}
			return expression;
		}
		/// <summary>
		/// Pass order matters. Literals are hidden first, so their contents are not taken as names
		/// or operators. Variable names are isolated before function names; a name directly
		/// followed by '(' fails the token suffix and is left for IsolateFuncNames.
		/// </summary>
		internal static string EncodeTokens(IVarContainer container, string expressionBody, Dictionary<string, Dictionary<string, string>> substitutions, bool isFilter) {
			byte
					lastKeySubstIndex = 0;
			Dictionary<string, string>
					tempSubstitution;

			expressionBody = IsolateStringContstants(expressionBody, ref lastKeySubstIndex, out tempSubstitution);
			substitutions[STRING_CONSTANTS] = tempSubstitution;
			expressionBody = IsolateChars(expressionBody, ref lastKeySubstIndex, out tempSubstitution);
			substitutions[CHAR_CONSTANTS] = tempSubstitution;
			expressionBody = JustifyOperators(expressionBody, isFilter);
			expressionBody = IsolateVarNames(expressionBody, ref lastKeySubstIndex, out tempSubstitution);
			// Abbreviated names are expanded only when a container is given; CheckVarValidity then
			// requires each expanded name to exist.
			if (null != container)
				UnabbreviateVarNames(container, tempSubstitution);
			substitutions[VAR_NAMES] = tempSubstitution;

			expressionBody = IsolateMissings(expressionBody, ref lastKeySubstIndex, out tempSubstitution);
			substitutions["missings"] = tempSubstitution;
			expressionBody = IsolateFuncNames(expressionBody, ref lastKeySubstIndex, out tempSubstitution);
			substitutions["funcNames"] = tempSubstitution;

			if (null != container)
				CheckVarValidity(container, substitutions[VAR_NAMES]);

			// Drops a leading "IF" in any case, as in the filter "if x>1".
			expressionBody = Regex.Replace(expressionBody, @"^\s*IF\s*", "", RegexOptions.IgnoreCase);
			return expressionBody;
		}

		/// <summary>
		/// Replacement order matters. Variable keys are expanded first because the converter text
		/// they produce contains quoted names that no later key should touch. Literals go last so
		/// their contents are never scanned for keys. A key is only matched when no digit follows
		/// it, so key "str1" does not hit the front of "str10".
		/// </summary>
		static string DecodeTokens(IVarContainer container, string expressionBody, Dictionary<string, Dictionary<string, string>> substitutions) {
			// For example, key "str2" for Double variable "x" becomes
			// (StataDouble)container.GetValue<double>("x", index).
			foreach (KeyValuePair<string, string> temps in substitutions[VAR_NAMES]) {
				expressionBody = ReplaceKey(expressionBody, temps.Key, string.Format(GetVarConverters[container.GetVarType(temps.Value)], temps.Value));
			}
			foreach (KeyValuePair<string, string> funcNames in substitutions["funcNames"]) {
				expressionBody = ReplaceKey(expressionBody, funcNames.Key, funcNames.Value);
			}
			foreach (KeyValuePair<string, string> missings in substitutions["missings"]) {
				// Every missing marker becomes a StataDouble cast of one fixed constant, written
				// in invariant culture.
				expressionBody = ReplaceKey(expressionBody, missings.Key, "(StataDouble)" + Convert.ToString(8.98846567431158e+307, System.Globalization.CultureInfo.InvariantCulture));
			}
			foreach (KeyValuePair<string, string> stringConstants in substitutions[STRING_CONSTANTS]) {
				// The "@" prefix makes these C# verbatim strings, so backslashes in user text are
				// not escapes. Char constants already had their quotes switched to double quotes.
				expressionBody = ReplaceKey(expressionBody, stringConstants.Key, "@" + stringConstants.Value);
			}
			foreach (KeyValuePair<string, string> charConstants in substitutions[CHAR_CONSTANTS]) {
				expressionBody = ReplaceKey(expressionBody, charConstants.Key, "@" + charConstants.Value);
			}
			return expressionBody;
		}

		/// <summary>
		/// A MatchEvaluator is used so that '$' in the value is inserted literally instead of being
		/// read as a substitution pattern.
		/// </summary>
		static string ReplaceKey(string expressionBody, string key, string value) {
			return Regex.Replace(expressionBody, key + @"(?!\d)", delegate(Match m) { return value; });
		}

		/// <summary>
		/// Quote-counting patterns for CreateAutoVarLabel: all quotes, doubled quotes, quotes at
		/// either edge, doubled quotes at either edge, and quotes-only text.
		/// </summary>
		static readonly Regex
				reOneQuote = new Regex("\"", RegexOptions.Compiled),
				rePairQuotes = new Regex("\\\"\\\"", RegexOptions.Compiled),
				reExtraOneQuote = new Regex(@"(^\s*?\"")|(\""\s*?$)", RegexOptions.Compiled),
				reExtraPairQuotes = new Regex(@"(^\s*?\""\""[^\""])|([^\""]\""\""\s*?$)", RegexOptions.Compiled),
				reQuotesOnly = new Regex(@"^\s*?\""*\s*?$", RegexOptions.Compiled);

		/// <summary>
		/// The greedy expression group makes reIf split at the last " if ". reAnd and reOr take
		/// AND/OR only between operands, and not inside identifiers: the "or" in "color" follows a
		/// letter and is rejected.
		/// </summary>
		static readonly Regex
				reIf = new Regex(@"^(?'expression'[^\s]+.*)\s+if\b\s*(?'filter'[^\s]+.*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled),
				reFloatingNumber = new Regex(@"(?<!\(\s*StataDouble\s*\)\s*)(?<=^|\s|[\+\-\*/%=\\<>\(\^])(" + REGEX_FLOATING_NUMBER + @")(?=[\+\-\*/%=\\<>\)\^]|\s|$)", RegexOptions.Compiled),
				reVarName = new Regex(REGEX_TOKEN_PREFIX + REGEX_VAR_NAME + REGEX_TOKEN_SUFFIX, RegexOptions.Compiled),
				reMissing = new Regex(REGEX_TOKEN_PREFIX + @"(\.)" + REGEX_TOKEN_SUFFIX, RegexOptions.Compiled),
				reChar = new Regex(@"(\'.*?\')", RegexOptions.Compiled),
				reFuncName = new Regex(@"(?<=[\+\-\*/%=\\<>\s*]{0,1})([\p{L}_]\w*)(?=\s*\()", RegexOptions.Compiled),
				reStringConstant = new Regex(REGEX_TOKEN_PREFIX + @"((\"".*?\"")(?!\""))" + REGEX_TOKEN_SUFFIX, RegexOptions.Compiled | RegexOptions.IgnoreCase),
				reOr = new Regex(@"(?<![a-z\(])(?<=[\d_a-z\)]\s*)(OR)(?=\s*[\d_a-z\(])(?![a-z]\))", RegexOptions.IgnoreCase | RegexOptions.Compiled),
				reAnd = new Regex(@"(?<![a-z\(])(?<=[\d_a-z\)]\s*)(AND)(?=\s*[\d_a-z\(])(?![a-z]\))", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// Keys are copied first so the dictionary is not changed while its key collection is
		/// enumerated. A name missing from the container must be the prefix of exactly one
		/// variable. "inc" with only "income" becomes "income"; with "income" and "incid" it throws
		/// VarNameIsAmbiguous; with no match it throws VarNameIsNotRecognized.
		/// </summary>
		static void UnabbreviateVarNames(IVarContainer container, Dictionary<string, string> varNameSubstitutions) {
			string[]
					varsInExpression = new string[varNameSubstitutions.Count];
			varNameSubstitutions.Keys.CopyTo(varsInExpression, 0);
			foreach (string varKeyInExpression in varsInExpression) {
				string varNameInExpression = varNameSubstitutions[varKeyInExpression];
				if (container.DoesVarExist(varNameInExpression))
					continue;

				string foundVar = null;
				foreach (string varInCont in container.VarNames) {
					if (varInCont.StartsWith(varNameInExpression)) {
						if (null != foundVar)
							throw CreateException<ArgumentOutOfRangeException>("VarNameIsAmbiguous", varNameInExpression);
						foundVar = varInCont;
					}
				}

				if (null == foundVar)
					throw CreateException<ArgumentOutOfRangeException>("VarNameIsNotRecognized", varNameInExpression);
				varNameSubstitutions[varKeyInExpression] = foundVar;
			}
		}

		static List<string>
				_calculatorBaseMethods;
		/// <summary>
		/// Filled once by reflection with the names of the public static methods declared directly
		/// on CalculatorBase.
		/// </summary>
		static List<string> CalculatorBaseMethods {
			get {
				if (null == _calculatorBaseMethods) {
					MethodInfo[]
							methodInfos = typeof(CalculatorBase).GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public);
					_calculatorBaseMethods = new List<string>();
					foreach (MethodInfo methodInfo in methodInfos)
						_calculatorBaseMethods.Add(methodInfo.Name);
				}
				return _calculatorBaseMethods;
			}
		}

		/// <summary>
		/// Runs after abbreviation expansion, so every name left here must exist exactly.
		/// </summary>
		static void CheckVarValidity(IVarContainer container, Dictionary<string, string> varNameSubstitution) {
			foreach (string varKeyInExpression in varNameSubstitution.Values) {
				if (!container.DoesVarExist(varKeyInExpression))
					throw CreateException<ArgumentOutOfRangeException>("InvalidVariableFormat", varKeyInExpression);
			}
		}
		internal static string IsolateVarNames(string expressionBody, ref byte lastKeySubstIndex, out Dictionary<string, string> varNameSubstitution) {
			varNameSubstitution = new Dictionary<string, string>();
			expressionBody = IsolateSubstrings(expressionBody, reVarName, ref lastKeySubstIndex, ref varNameSubstitution);
			return expressionBody;
		}
		internal static string IsolateMissings(string expressionBody, ref byte lastKeySubstIndex, out Dictionary<string, string> missingNameSubstitution) {
			missingNameSubstitution = new Dictionary<string, string>();
			expressionBody = IsolateSubstrings(expressionBody, reMissing, ref lastKeySubstIndex, ref missingNameSubstitution);
			return expressionBody;
		}
		/// <summary>
		/// Every single quote in the match becomes a double quote, so 'ab' decodes to the C# string
		/// literal "ab".
		/// </summary>
		internal static string IsolateChars(string expressionBody, ref byte lastKeySubstIndex, out Dictionary<string, string> substitutions) {
			substitutions = new Dictionary<string, string>();
			expressionBody = IsolateSubstrings(expressionBody, reChar, ref lastKeySubstIndex, ref substitutions);

			string[] keys = new string[substitutions.Keys.Count];
			substitutions.Keys.CopyTo(keys, 0);
			foreach (string key in keys)
				substitutions[key] = substitutions[key].Replace('\'', '"');
			return expressionBody;
		}

		/// <summary>
		/// Each function name is replaced by the CalculatorBase method whose name matches ignoring
		/// case, so user casing is normalised to the declared casing. An unknown name throws
		/// InvalidMethodFormat.
		/// </summary>
		static string IsolateFuncNames(string expressionBody, ref byte lastKeySubstIndex, out Dictionary<string, string> funcNameSubstitution) {
			funcNameSubstitution = new Dictionary<string, string>();
			expressionBody = IsolateSubstrings(expressionBody, reFuncName, ref lastKeySubstIndex, ref funcNameSubstitution);

			string[] keys = new string[funcNameSubstitution.Count];
			funcNameSubstitution.Keys.CopyTo(keys, 0);
			foreach (string key in keys) {
				string agentFunctionName = funcNameSubstitution[key].ToLowerInvariant();
				string newFnTypeName = CalculatorBaseMethods.Find(x => x.ToLowerInvariant() == agentFunctionName);
				if (null == newFnTypeName)
					throw CreateException<ArgumentOutOfRangeException>("InvalidMethodFormat", agentFunctionName);
				funcNameSubstitution[key] = newFnTypeName;
			}
			return expressionBody;
		}

		/// <summary>
		/// Locals stand in for the ref parameters because an anonymous method cannot capture ref
		/// parameters. Blacklisted matches stay in place with no key. Every other match, duplicates
		/// included, gets a fresh key: "x + x" becomes "str0 + str1".
		/// </summary>
		static string IsolateSubstrings(string expressionBody, Regex re, ref byte lastKeySubstIndex, ref Dictionary<string, string> substringSubstitution) {
			Dictionary<string, string>
					resultSubstringSubstitution = substringSubstitution;
			byte
					i = lastKeySubstIndex;
			expressionBody = re.Replace(expressionBody, delegate(Match m) {
				string
						testedMatch = m.Value;
				if (StataVariablesBlacklist.IsBlacklisted(testedMatch))
					return m.Value;
				string
						key = UNIQUE_SUBST_KEY + (i++);
				resultSubstringSubstitution[key] = testedMatch;
				return key;
			});
			substringSubstitution = resultSubstringSubstitution;
			lastKeySubstIndex = i;
			return expressionBody;
		}

		/// <summary>
		/// Like IsolateSubstrings but with no blacklist check; each stored value keeps its
		/// surrounding quotes.
		/// </summary>
		internal static string IsolateStringContstants(string expressionBody, ref byte lastKeySubstIndex, out Dictionary<string, string> constantSubstitution) {
			Dictionary<string, string>
					resultConstantSubstitution = new Dictionary<string, string>();
			byte i = lastKeySubstIndex;
			expressionBody = reStringConstant.Replace(expressionBody, delegate(Match m) {
				string
						key = UNIQUE_SUBST_KEY + (i++);
				resultConstantSubstitution[key] = m.Value;
				return key;
			});
			constantSubstitution = resultConstantSubstitution;
			lastKeySubstIndex = i;
			return expressionBody;
		}
		internal static string JustifyOperators(string expressionBody, bool isFilter) {
			// We use a trick: we temporarily replace '<=', '>=', and '!=' 
			// with control characters that no identifier can contain
			// and then replace them back int the result string.
			expressionBody = expressionBody.Replace("<=", "\u0001");
			expressionBody = expressionBody.Replace(">=", "\u0002");
			expressionBody = expressionBody.Replace("!=", "\u0003");

			// With a filter, only the filter part gets "=" turned into "==". Collapsing "==" to
			// "=" first keeps doubled ones from becoming "====": "a==1" gives "a=1", then "a==1".
			Match m = reIf.Match(expressionBody);
			if (m.Success) {
				expressionBody = m.Groups["expression"].Value + " if " + m.Groups["filter"].Value.Replace("==", "=").Replace("=", "==");
			} else {
				// Without "if", only filter expressions are changed, so the "=" of a generate
				// value is left alone.
				if (isFilter)  {
					expressionBody = expressionBody.Replace("==", "=").Replace("=", "==");
				}
			}

			// Replacing the random things back:
			expressionBody = expressionBody.Replace("\u0001", "<=");
			expressionBody = expressionBody.Replace("\u0002", ">=");
			expressionBody = expressionBody.Replace("\u0003", "!=");

			// Escape single operators & and |
			// As both "&&" and "&" are recognized, we can change the expression like this    
			expressionBody = expressionBody.Replace("&&", "&").Replace("&", "&&");
			expressionBody = expressionBody.Replace("||", "|").Replace("|", "||");

			// The words AND and OR are turned into operators after the symbolic ones, so the "&&"
			// they produce is not doubled again.
			expressionBody = reAnd.Replace(expressionBody, "&&");
			expressionBody = reOr.Replace(expressionBody, "||");
			
			return expressionBody;
		}
		
		internal static ErrorDescriptor CreateErrorDescriptor(string messageKey, params object[] args) {
			return ContainerHelper.CreateErrorDescriptor(RESOURCE_SECTION, messageKey, args);
		}
		
		/// <summary>
		/// Messages for both helpers are looked up under the "Parser" resource section.
		/// </summary>
		internal static T CreateException<T>(string messageKey, params object[] args) where T : Exception, new() {
			return ContainerHelper.CreateException<T>(RESOURCE_SECTION, messageKey, args);
		}
	}
}
