/*
 * Checks a cell's string form with CellCheck.CHECK_NumberList and stores a non-empty returned
 * token as the error.
 */
using VelnoTro.Core;
using  VelnoTro.Core.Utils;
namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of NumlistValidator.
	/// </summary>
	public class NumlistValidator: IValidationRule
	{
		#region IValidationRule interface implementation
		public string RuleName { get { return "numlist"; } }
		public ErrorDescriptor Error { get; private set; }


		#endregion
		
		public ErrorDescriptor PostValidation(object element){
			return null;
		}
		
		public void Validate(object element)
		{
			// Empty input, DBNull included, passes and clears any earlier Error.
			if( string.IsNullOrEmpty(element.ToString())){
				Error= null;
				return;
			}
			var errorToken = CellCheck.CHECK_NumberList(element.ToString());
			// The token alone forms the descriptor, with no arguments.
			Error = errorToken == "" ? null : new ErrorDescriptor(errorToken);
		}
		
		public void Clear()
		{
			Error = null;
		}
	}
}
