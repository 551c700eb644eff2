/*
 * Checks a cell's string form with CellCheck.CHECK_VariablesList and reports a failure together
 * with the checked value.
 */
using  VelnoTro.Core;
using  VelnoTro.Core.Utils;

namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of VarlistValidator.
	/// </summary>
	public class VarlistValidator: IValidationRule
	{
		#region IValidationRule interface implementation
		public string RuleName { get { return "varlist"; } }
		public ErrorDescriptor Error { get; private set; }


		#endregion
		
		public ErrorDescriptor PostValidation(object element){
			return null;
		}
			
		public void Validate(object element)
		{
			// Empty values, DBNull included, pass without the check.
			if(string.IsNullOrEmpty(element.ToString())){
				Error= null;
				return;
			}
			var value = element.ToString();		
			var errorToken = CellCheck.CHECK_VariablesList(value);
			// The checked value is passed as the descriptor's argument along with the token.
			Error = errorToken == "" ? null : new ErrorDescriptor(errorToken,new string[]{value});
		}
		
		public void Clear()
		{
			Error = null;
		}
	}
}
