/*
 * Checks a cell's string form with CellCheck.CHECK_VarExpr and turns a non-empty returned token
 * into the error.
 */
using VelnoTro.Core;
using  VelnoTro.Core.Utils;
namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of VarexprValidator.
	/// </summary>
	public class VarexprValidator: IValidationRule
	{
		
		#region IValidationRule interface implementation
		public string RuleName { get { return "varexpr"; } }
		public ErrorDescriptor Error { get; private set; }

		#endregion
		
		public ErrorDescriptor PostValidation(object element){
			return null;
		}
		
		public void Validate(object element)
		{
			// Empty values, DBNull included, pass and clear Error without calling the check.
			if(string.IsNullOrEmpty(element.ToString())){
				Error= null;
				return;
			}
			var errorToken = CellCheck.CHECK_VarExpr(element.ToString());
			// Only an empty token means the value passed.
			Error = errorToken == "" ? null : new ErrorDescriptor(errorToken);
		}
		
		
	
		public void Clear()
		{
			Error = null;
		}
	}
}
