/*
 * Collects error and warning descriptors added by internal callers. Errors and Warnings return new
 * array copies through List.ToArray, so callers cannot change the stored lists.
 */
using VelnoTro.Core.Utils;


namespace DSContainer.Calculators
{
	public class CheckResult
	{
		public CheckResult()
		{
			_errorList = new System.Collections.Generic.List<ErrorDescriptor>();
			_warningList = new System.Collections.Generic.List<ErrorDescriptor>();
		}

		#region Methods

		internal void AddWarning(ErrorDescriptor descriptor)
		{
			_warningList.Add(descriptor);
		}

		internal void AddError(ErrorDescriptor descriptor)
		{
			_errorList.Add(descriptor);
		}

		#endregion

		#region Properites
		System.Collections.Generic.List<ErrorDescriptor> _errorList;

		public ErrorDescriptor[] Errors
		{
			get { return _errorList.ToArray(); }
		}

		System.Collections.Generic.List<ErrorDescriptor> _warningList;

		public ErrorDescriptor[] Warnings
		{
			get { return _warningList.ToArray(); }
		}

		public bool Success
		{
			get
			{ 
				// True only when both lists are empty, so a single warning with no errors still
				// counts as a failure.
				return _errorList.Count == 0 && 0 == _warningList.Count;
			}
		}
		#endregion
	}
}
