/*
 * Checks a cell's string form with CellCheck.CHECK_Expression and turns a non-empty returned token
 * into the error descriptor.
 */
using VelnoTro.Core;
using  VelnoTro.Core.Utils;
namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of ExpressionValidator.
	/// </summary>
	public class ExpressionValidator: IValidationRule
	{
		#region IValidationRule interface implementation
		public string RuleName { get { return "expression"; } }
		public ErrorDescriptor Error { get; private set; }

		#endregion
		
		public void Validate(object element)
		{
			// Empty values pass unchecked; DBNull counts as empty because its ToString is empty.
			if(string.IsNullOrEmpty(element.ToString())){
				Error= null;
				return;
			}
			var errorToken = CellCheck.CHECK_Expression(element.ToString());
			// Only an empty token means success; any other token becomes the descriptor's key.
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
