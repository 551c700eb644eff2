/*
 * Checks a cell's string form with CellCheck.CHECK_VarNumExpr and stores a non-empty returned
 * token as the error.
 */
using VelnoTro.Core;
using  VelnoTro.Core.Utils;
namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of VarnumexprValidator.
	/// </summary>
	public class VarnumexprValidator: IValidationRule
	{
		#region IValidationRule interface implementation
		public string RuleName { get { return "varnumexpr"; } }
		public ErrorDescriptor PostValidation(object element){
			return null;
		}
		
		public ErrorDescriptor Error { get; private set; }

		#endregion
		
		public void Validate(object element)
		{
			// Empty values, DBNull included, are accepted without the check.
			if(string.IsNullOrEmpty(element.ToString())){
				Error= null;
				return;
			}
			var errorToken = CellCheck.CHECK_VarNumExpr(element.ToString());
			// Only an empty token means success.
			Error = errorToken == "" ? null : new ErrorDescriptor(errorToken);
		}
		
		public void Clear()
		{
			Error = null;
		}
	}
}
