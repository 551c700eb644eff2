/*
 * Checks a cell's string form with CellCheck.CHECK_VarNum and stores a non-empty returned token as
 * the error.
 */
using VelnoTro.Core;
using  VelnoTro.Core.Utils;
using WinFormsGridInput.Localizers;

namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of VarnumValidator.
	/// </summary>
	public class VarnumValidator: IValidationRule
	{
		#region IValidationRule interface implementation
		public string RuleName { get { return "varnum"; } }
		public ErrorDescriptor Error { get; private set; }

		#endregion
		
		public void Validate(object element)
		{
			// Empty values and DBNull pass and clear any earlier Error.
			if(string.IsNullOrEmpty(element.ToString())){
				Error= null;
				return;
			}
			var errorToken = CellCheck.CHECK_VarNum(element.ToString());
			// An empty token means valid; otherwise it becomes the error key.
			Error = errorToken == "" ? null : new ErrorDescriptor(errorToken);
		}
		public ErrorDescriptor PostValidation(object element){
			return null;
		}
		
		public void Clear()
		{
			Error = null;
		}
	}
}
