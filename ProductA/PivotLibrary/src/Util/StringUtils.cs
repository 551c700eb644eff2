using System;
using System.Collections.Generic;
using System.Linq;

namespace PivotLibrary.Util
{
	public static class StringUtils
	{
		/// <summary>
		/// Splits the user specified string by the separator. Preserves the separators contained within brackets.
		/// </summary>
		/// <param name="s">The string to be split.</param>
		/// <param name="separator">The character to split on.</param>
		/// <returns>An array of the separated items in the initial string.</returns>
		public static string[] MySplitString(string s, char separator)
		{
			var productList = new List<string>();
			// Depth persists across pieces, so a bracket opened in one piece still counts after it
			// is cut off.
			var depth = 0;

			while (s.Length > 0)
			{
				string currentProduct = "";
				for (int i = 0; i < s.Length; i++)
				{
					char c = s[i];
					// Only (, { and [ count as brackets here; angle brackets do not.
					if ("({[".IndexOf(c) >= 0) depth++;
					if (")}]".IndexOf(c) >= 0) depth--;

					// A separator inside brackets stays part of the current piece, e.g.
					// "a,(b,c),d" splits into "a", "(b,c)", "d".
					if (c == separator && depth == 0)
					{
						currentProduct = s.Substring(0, i);
						s = s.Substring(i + 1);
						break;
					}
				}

				// An empty piece, as from a leading or doubled separator, is not added; the rest
				// of the string becomes the final item instead.
				if (currentProduct != "")
					productList.Add(currentProduct);
				else
				{
					productList.Add(s);
					s = "";
				}
			}

			return productList.ToArray();
		}

		/// <summary>
		/// This test checks that brackets have the closing counterpart.
		/// </summary>
		/// <param name="templateLine">The line to check.</param>
		public static void CheckParenthesisBalanced(string templateLine)
		{
			var stack = new Stack<char>();
			var openingParentheses = "([{<";
			var closingParentheses = ")]}>";

			foreach (var character in templateLine)
			{
				var openIndex = openingParentheses.IndexOf(character);

				if (openIndex >= 0) stack.Push(character);
				else if (closingParentheses.IndexOf(character) >= 0)
				{
					if (stack.Count == 0) throw new Exception(string.Format("Closing '{0}' found without opening pair", character));

					// The closing bracket must match the most recently opened one, so "([)]"
					// fails.
					if (!(stack.Peek() == openingParentheses[closingParentheses.IndexOf(character)]))
					{
						throw new Exception(string.Format("Brackets are not balanced. '{0}' found where '{1}' was expected", character, stack.Peek()));
					}
					else
						stack.Pop();
				}
			}

			// Reports only the innermost unclosed bracket.
			if (stack.Count != 0) throw new Exception(string.Format("'{0}' was not closed", stack.Peek()));

		}
	}
}
