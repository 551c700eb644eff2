/*
 * Flags repeated values by counting each cell value's string form in PreviousCells. Counts keep
 * growing across Validate calls until Clear empties them, so one pass carries into the next unless
 * Clear runs in between.
 */
using System.Collections.Generic;
using VelnoTro.Core.Utils;
using WinFormsGridInput.Localizers;

namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of DuplicateValidator.
	/// </summary>
	public class DuplicateValidator : IValidationRule
	{
		public DuplicateValidator()
		{PreviousCells = new Dictionary<string, int>();
		}
		
		protected IDictionary<string, int> PreviousCells { get; set; }

		#region IValidationRule interface implementation
		/// <summary>
		/// Rulename
		/// </summary>
		public string RuleName { get { return "DuplicateRowError"; } }
		public ErrorDescriptor Error { get; private set; }
		#endregion

		public ErrorDescriptor PostValidation(object element)
		{
			// Reports any value counted more than once, so the first occurrence can be flagged
			// after all cells were seen.
			foreach (var cell in PreviousCells)
			{
				if (element.ToString() == cell.Key)
				{
				  if(cell.Value > 1){
						return new ErrorDescriptor(RuleName);
					}
				}
			}
			
			return null;
		}
		
		public void Validate(object element)
		{
			
			Error = null;
			var value = element.ToString();
			// Empty strings, DBNull.Value's included, are neither counted nor flagged.
			if (string.IsNullOrEmpty(value))
				return;
			// Only second and later occurrences get an error here; for a, b, a only the third call
			// sets Error.
			if (PreviousCells.ContainsKey(value))
			{
				PreviousCells[value] = PreviousCells[value] + 1;
						Error = new ErrorDescriptor(RuleName);
			}
			else
			{
				PreviousCells[value] = 1;
			}
		}
		

		public void Clear()
		{
			Error = null;
			PreviousCells.Clear();
		}
	}
}
