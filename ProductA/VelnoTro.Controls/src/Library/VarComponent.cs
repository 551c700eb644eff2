using System;
using System.Windows.Forms;
using VelnoTro.Local;
using VelnoTro.Config;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Controls.Variables;
using VelnoTro.Utils;

namespace VelnoTro.Library
{
    /// <summary>
    /// A Variable Name component, combining a text box and a combo box to allow for both
    /// selecting a variable from the combobox and entering a variable name in the textbox.
    /// </summary>
    public class VarComponent : VarComponentBasic
    {
        #region *IUX_Constraint implementation

        const string Alpha = "abcdefghijklmnopqrstuvwxyz";
        const string AlphaCaps = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        const string Digits = "0123456789";
        const string Other = @"(<= !>)._";

        /// <summary>
        /// For an IUX_Constraint object, this method determines whether the content is a legal Stata
        /// variable expression or varlist.
        /// </summary>
        /// <returns>An empty string if the content is legal, else a specific error message.</returns>
        protected override string IsContentOK()
        {
            // Empty input is accepted here; whether a value is required is not checked by this
            // method.
            string txt = StringValue;
            if (String.IsNullOrEmpty(txt))
                return String.Empty;

            // An exact match against the selector items, or a factor or wildcard form of one, wins
            // before any number or expression test.
            if (IsVariableName(txt))
                return String.Empty;

            // Not a variable name; must be a constant, expression, or varlist.
            string errMsg;
            if (UFormat.IsNumber(txt))
            {
                if (AllowConstants)
                    return String.Empty;
                else
                {
                    errMsg = String.Format(GetErrMsg(ERR_CONST_NOT_ALLOWED), txt);
                    return errMsg;
                }
            }

            // Only a single "variable operator number" comparison such as "age>=18" passes here;
            // "18<=age" or comparisons between two variables fall through to the error paths.
            if (IsExpression(txt))
                return String.Empty;

            if (AllowMultiVarSelect) // then a varlist is possible
            {
                // An expression (in any form) is not permissible in a varlist.
                // If there was an expression, we would have caught it already.
                // If it feels like a construct like x==3, the user should get the actual expression error message.
                // By blocking expressions and expression characters like < = and !, we will turn these into error
                // messages. They may not be intelligible, but at least the user will know something is wrong.
                if (StringContainsExpressionChar(txt, true))
                    return GetErrMsg(ERR_NO_EXPR_IN_LISTS); // if this is legitimately an expression, Stata with figure out what we mean

                // Split() with no arguments splits on any whitespace, and runs of spaces give
                // empty tokens, which the check below skips.
                string[] tokens = txt.Split();
                foreach (string tokenx in tokens)
                {
                    string token = tokenx.Trim();
                    if (String.IsNullOrEmpty(token))
                        continue;

                    if (IsANumber(token))
                    {
                        if (!AllowConstants)
                        {
                            errMsg = String.Format(GetErrMsg(ERR_CONST_NOT_ALLOWED), token);
                            return errMsg;
                        }
                        continue;
                    }

                    if (!IsVariableName(token))
                    {
                        // A token shaped like a variable name gets the "no such variable" message,
                        // with a suggestion if one exists; anything else is treated as an
                        // expression fragment.
                        return ((UStrings.IsValidStataVarname(token) ? 
                                 GetVarError(token) : 
                                 GetErrMsg(ERR_NO_EXPR_IN_LISTS)));
                    }
                }

                // Duplicates are checked only after every token is valid, so an unknown name is
                // reported before a repeated one.
                string token2 = GetDuplicateToken(txt);
                return String.IsNullOrEmpty(token2) ? String.Empty : String.Format(GetErrMsg(ERR_REPETITION_NOT_ALLOWED), token2);
            }

            // For single-value input, a well-formed but unknown name is reported first, so "agee"
            // gets a suggestion instead of a generic syntax error.
            string txtVarError = GetVarError(txt);
            if (txtVarError != String.Empty)
                return txtVarError;

            if (StringContainsExpressionChar(txt, true))
            {
                // Try to grab the presumed name and look for why it failed - might be easier to do here
                // for the user rather than leave the entire expression to Stata
                string varName = GetVarNameFromExpression(txt);
                if (varName != String.Empty)
                {
                    // We'll catch obviously bogus Stata varnames
                    if (UStrings.IsValidStataVarname(varName) && !IsVariableName(varName))
                    {
                        errMsg = String.Format(GetErrMsg(ERR_EXPR_NO_VAR), varName);
                        return errMsg;
                    }
                }

                // This might not be an expression.  For example, the user may have typed "my!ug@ addition".
                // We may not catch this here, but Stata will, and it should be intelligible to the user.
                errMsg = String.Format(GetErrMsg(ERR_EXPR_SYNTAX), txt);
                return errMsg;
            }

            // Reached only for text without expression characters, so the reported character is
            // something outside letters, digits, "(<= !>)._".
            int i = FindInvalidChar(txt);
            if (i > -1) // invalid char
            {
                errMsg = String.Format(GetErrMsg(ERR_INVALID_CHAR), txt[i]);
                return errMsg;
            }

            // Any space makes the text look like a list, which is refused here because multiple
            // selection is off.
            return GetErrMsg(RemindsVarlist(txt) ? ERR_LIST_NOT_ALLOWED : ERR_SYNTAX_ERROR);
        }
        #endregion

        #region error messages

        const int ERR_CONST_NOT_ALLOWED = 1;
        const int ERR_NO_EXPR_IN_LISTS = 2;
        const int ERR_NO_VAR = 3;
        const int ERR_NO_VAR_SUGG = 4;
        const int ERR_EXPR_NO_VAR = 5;
        const int ERR_EXPR_SYNTAX = 6;
        const int ERR_INVALID_CHAR = 7;
        const int ERR_LIST_NOT_ALLOWED = 8;
        const int ERR_REPETITION_NOT_ALLOWED = 9;
        /// <summary>
        /// 99 stays apart from the 1-9 range; each code must have a tag in GetErrTag, or the lookup
        /// falls back to "UNKNOWN_ERROR".
        /// </summary>
        const int ERR_SYNTAX_ERROR = 99;

        /// <summary>
        /// Messages come from the localized text resource under the VARCOMPONENT_COMPONENT section,
        /// keyed by the tag name.
        /// </summary>
        static string GetErrMsg(int errCode)
        {
            string tagName = GetErrTag(errCode);
            string msg = TEXT.GetInterface("VARCOMPONENT_COMPONENT", tagName);
            return msg;
        }

        static string GetErrTag(int errCode)
        {
            switch (errCode)
            {
                case ERR_CONST_NOT_ALLOWED: return "ErrConstNotAllowed";
                case ERR_NO_EXPR_IN_LISTS: return "ErrNoExprInLists";
                case ERR_NO_VAR: return "ErrNoVariable";
                case ERR_NO_VAR_SUGG: return "ErrNoVariableSugg";
                case ERR_EXPR_NO_VAR: return "ErrExprNoVar";
                case ERR_EXPR_SYNTAX: return "ErrExprSyntax";
                case ERR_INVALID_CHAR: return "ErrInvalidChar";
                case ERR_LIST_NOT_ALLOWED: return "ErrListNotAllowed";
                case ERR_REPETITION_NOT_ALLOWED: return "ErrRepetitionNotAllowed";
                case ERR_SYNTAX_ERROR: return "ErrSyntaxError";
                default: return "UNKNOWN_ERROR";
            }
        }

        /// <summary>
        /// Returns an empty string when the content is not a well-formed Stata name, so callers can
        /// treat empty as "no specific variable error".
        /// </summary>
        string GetVarError(string content)
        {
            string errMsg = String.Empty;
            if (UStrings.IsValidStataVarname(content))
            {
                string suggestion = SuggestVar(content);
                errMsg = String.IsNullOrEmpty(suggestion) ? 
                         String.Format(GetErrMsg(ERR_NO_VAR), content) : 
                         String.Format(GetErrMsg(ERR_NO_VAR_SUGG), content, suggestion);
            }

            return errMsg;
        }
        #endregion

        static bool RemindsVarlist(string s)
        {
            bool remindsVarlist = s.IndexOf(' ') >= 0 /* we have spaces */;
            return remindsVarlist;
        }

        string SuggestVar(string s)
        {
            foreach (string item in Selector.Items)
            {
                // The match is case-sensitive and the first item in selector order wins; "inc"
                // suggests "income" if it comes before "incwage".
                if (item.StartsWith(s))
                    return item;
            }

            return String.Empty;
        }

        static int FindInvalidChar(string s) // if not found, else position
        {
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (!IsCharValid(c))
                    return i;
            }
            return -1;
        }

        static bool IsANumber(string s)
        {
            return UFormat.IsNumber(s);
        }

        bool IsVariableName(string s)
        {
            foreach (string item in Selector.Items)
            {
                if (item == s)
                    return true;

                if (!AllowFactorVariables)
                    continue;

                // Factor prefixes are accepted in both cases: with item "sex", "i.sex", "I.sex",
                // "c.sex" and "C.sex" all match.
                string factorVarI = "i." + item;
                string factorVarI2 = "I." + item;
                string factorVarC = "c." + item;
                string factorVarC2 = "C." + item;
                if (s == factorVarI || s == factorVarI2 || s == factorVarC || s == factorVarC2)
                    return true;

                /* Allow for wildcards */
                if (s.EndsWith("*"))
                    if (item.StartsWith(s.Substring(0, s.Length - 1)))
                        return true;
            }

            return false;
        }

        bool IsExpression(string s)
        {
            // "#" is used below as the operator marker, so input that already has one is refused
            // to avoid false matches.
            if (s.Contains("#"))
                return false;

            // Order matters: if "=" came before "==", the text "x==3" would become "x##3" and give
            // four tokens instead of three.
            string[] exprElements = { "==", "!=", "~=", ">=", "<=", "<>", "<", ">", "=" }; // longer strings before shorter: longest first
            foreach (string element in exprElements)
                s = s.Replace(element, "#");

            // Spaces are stripped so that "x == 3" and "x==3" both become "x # 3" before
            // tokenizing.
            s = s.Replace(" ", "");
            s = s.Replace("#", " # ");

            string[] tokens = s.Split();
            if (tokens.GetLength(0) != 3)
                return false;

            if (!IsVariableName(tokens[0]))
                return false;

            return tokens[1] == "#" && UFormat.IsNumber(tokens[2]);
        }

        static bool IsCharValid(char c)
        {
            char[] valids = (Alpha + AlphaCaps + Digits + Other).ToCharArray();
            foreach (char valid in valids)
                if (valid == c)
                    return true;
            return false;
        }

        static bool StringContainsExpressionChar(string s, bool includeParenthesis)
        {
            char[] chars = includeParenthesis ? new[] { '(', '<', '=', '!', '>', ')' } : new[] { '<', '=', '!', '>' };

            foreach (char c in chars)
                if (s.Contains(c.ToString()))
                    return true;

            return false;
        }

        static string GetVarNameFromExpression(string s)
        {
            string varName = string.Empty;
            // The loop grows a prefix one character at a time and stops at the first expression
            // character; if the text starts with one, the result is empty.
            for (int i = 1; i <= s.Length; i++)
            {
                var substring = s.Substring(0, i);
                if (StringContainsExpressionChar(substring, true))
                    break; // we have reached characters like >, we are done.
                varName = substring;
            }

            return varName;
        }

        static string GetDuplicateToken(string s)
        {
            if (String.IsNullOrEmpty(s))
                return string.Empty;

            // Tokens are compared exactly, so "x" and "X" are not duplicates; empty tokens from
            // repeated spaces are not counted because a duplicate needs matching text.
            string[] tokens = s.Split();
            for (int i = 0; i < tokens.Length; i++)
                for (int j = i + 1; j < tokens.Length; j++)
                    if (tokens[i] == tokens[j])
                        return tokens[i];

            return string.Empty;
        }
    }
}
