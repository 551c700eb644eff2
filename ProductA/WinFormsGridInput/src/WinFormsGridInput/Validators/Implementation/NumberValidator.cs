/*
 * Checks a cell's string form with CellCheck.CHECK_Number and keeps a non-empty returned token as
 * the error; it has no post step.
 */
using VelnoTro.Core;
using  VelnoTro.Core.Utils;
namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of NumberValidator.
	/// </summary>
	public class NumberValidator: IValidationRule
	{
		#region IValidationRule interface implementation
		public string RuleName { get { return "number"; } }
		public ErrorDescriptor Error { get; private set; }

		#endregion
	
		
		public ErrorDescriptor PostValidation(object element){
			return null;
		}
		
		public void Validate(object element)
		{
			// DBNull and empty strings skip the check and clear Error.
			if( string.IsNullOrEmpty(element.ToString())){
				Error= null;
				return;
			}
			var errorToken = CellCheck.CHECK_Number(element.ToString());
			// An empty token means valid; otherwise the token is the error key.
			Error = errorToken == "" ? null : new ErrorDescriptor(errorToken);
		}
		
		public void Clear()
		{
			Error = null;
		}
	}
}
