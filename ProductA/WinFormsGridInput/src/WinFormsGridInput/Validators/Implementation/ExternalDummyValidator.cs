using System;
using VelnoTro.Core.Utils;
using WinFormsGridInput.Localizers;

namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of ExternalDummyValidator.
	/// </summary>
	public class ExternalDummyValidator: IValidationRule
	{
		private readonly string ruleTag;
		
		public ExternalDummyValidator(string errorTag)
		{
			ruleTag = errorTag;
		}
		#region IValidationRule interface implementation
		/// <summary>
		/// The tag passed to the constructor is also the rule name.
		/// </summary>
		public string RuleName { get { return ruleTag; } }
		/// <summary>
		/// Error descriptor for created dummy error is 
		/// a)tag and arguments separated with \t when the tag starts with ZZZ
		/// b)simple ruleTag without arguments otherwise
		/// </summary>
		public ErrorDescriptor Error {
			get {
				// Builds the error on every read, so Error is never null and this rule always
				// reports as invalid. For "ZZZx\ta\tb" it gives key "ZZZx" with arguments a and b.
				if (this.RuleName.StartsWith("ZZZ")) {
					var m1 = this.RuleName.Split('\t');
					var mm1 = new string[m1.Length - 1];
					for (int k = 1; k < m1.Length; k++) { mm1[k - 1] = m1[k]; }
					return new ErrorDescriptor (m1[0],mm1);
				} else {
					return new ErrorDescriptor(this.RuleName,new string[]{});
				}
			} 
		}
		
		#endregion
		public void Validate(object element)
		{
		}
		
		public void Clear()
		{
		}
		
		public ErrorDescriptor PostValidation(object element)
		{
			return null;
		}
	}
}
