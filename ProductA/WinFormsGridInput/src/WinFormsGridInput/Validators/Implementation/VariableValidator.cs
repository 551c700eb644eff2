/*
 * Checks a cell's string form with CellCheck.CHECK_Variable and turns a returned token into the
 * error descriptor.
 */
using VelnoTro.Core;
using  VelnoTro.Core.Utils;
namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of VariableValidator.
	/// </summary>
	public class VariableValidator: IValidationRule
	{
		#region IValidationRule interface implementation
		public string RuleName { get { return "variable_dummy"; } }
		public ErrorDescriptor Error { get; private set; }

		#endregion
		
		public ErrorDescriptor PostValidation(object element){
			return null;
		}
		
		public void Validate(object element)
		{
			// Empty values, DBNull included, are accepted unchecked.
			if(string.IsNullOrEmpty(element.ToString())){
				Error= null;
				return;
			}
			var errorToken = CellCheck.CHECK_Variable(element.ToString());
			// Unlike the sibling validators, both a null and an empty token count as success here.
			Error = string.IsNullOrEmpty(errorToken) ? null : new ErrorDescriptor(errorToken);
			
			
		}
		
		
	
		public void Clear()
		{
			Error = null;
		}
	}
}
