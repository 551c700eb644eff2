/*
 * Rule that leaves empty text without error and otherwise hands the text to
 * CellCheck.Check_NumListShortExpList, where an empty result means valid and any other text
 * becomes the ErrorDescriptor. PostValidation never reports anything, and DBNull has empty text,
 * so it passes.
 */
using System;
using VelnoTro.Core;
using VelnoTro.Core.Utils;

namespace WinFormsGridInput.Validators.Implementation
{
	public class NumlistShortexplistValidator : IValidationRule
	{
        public string RuleName { get { return "numlistshortexplist"; } }

		public ErrorDescriptor Error { get; private set; }

        public ErrorDescriptor PostValidation(object element)
        {
            return null;
        }

        public void Validate(object element)
        {
            if (String.IsNullOrEmpty(element.ToString()))
            {
                Error = null;
                return;
            }
            String res = CellCheck.Check_NumListShortExpList(element.ToString());
            Error = (res == String.Empty) ? null : new ErrorDescriptor(res, null);
        }

        public void Clear()
        {
            Error = null;
        }
	}
}
