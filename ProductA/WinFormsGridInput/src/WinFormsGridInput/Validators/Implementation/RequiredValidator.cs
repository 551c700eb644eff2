/*
 * Reports CellRequired for a missing cell value and has no post-validation step.
 */
using VelnoTro.Core.Utils;
using WinFormsGridInput.Localizers;

namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of RequiredValidator.
	/// </summary>
	public class RequiredValidator: IValidationRule
	{
		#region IValidationRule interface implementation
		public string RuleName { get { return "CellRequired"; } }
		public ErrorDescriptor Error { get; private set; }
		#endregion
	
		public ErrorDescriptor PostValidation(object element){
			return null;
		}
		
		public void Validate(object element)
		{
			// DBNull.Value's ToString is empty, so DB nulls fail here, as do null and empty
			// strings.
			if (element == null || string.IsNullOrEmpty(element.ToString()))
			{
				Error = new ErrorDescriptor(RuleName);
				
			    return;
			}
			// Error is reset on success, so one instance can be reused across cells.
			Error = null;
		}
		
		public void Clear()
		{
			Error = null;
		}
	}
}
