/*
 * Accepts a cell only if its value matches a name in the list the supplied delegate returns for
 * Vip.Level. In multi-select mode each whitespace-separated part must match instead. The list is
 * fetched on every non-empty Validate call, and the first unmatched value is carried as the
 * error's argument.
 */
using System;
using System.Collections.Generic;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Utils;
using WinFormsGridInput.Localizers;

namespace WinFormsGridInput.Validators.Implementation
{
	/// <summary>
	/// Description of ValueFromListValidator.
	/// </summary>
	public class ValueFromListValidator : IValidationRule
	{
		private IVariableInputParameters Vip { get; set;}
		
		protected VariablesListProviderDelegate GetVariablesMethod { get; set;}
		public delegate IEnumerable<string> VariablesListProviderDelegate(string collectionID);
		

		#region IValidationRule interface implementation
		public ErrorDescriptor Error { get; private set; }
		#endregion

		public ValueFromListValidator(VariablesListProviderDelegate variablesListProvider, IVariableInputParameters vip)
		{
		   GetVariablesMethod = variablesListProvider;
		   Vip = vip;
		}
		
		public string RuleName { get { return "ErrNoVariable"; } }
		
		/// <summary>
		/// Uses an exact, case-sensitive comparison in a linear scan; each list item is cast to
		/// string.
		/// </summary>
		private bool ListContainsValue(string value, System.Collections.IEnumerable allowedVarNames){
			foreach (string s in allowedVarNames)
			{
				if (value == s) return true;
			}
			return false;
		}
		public void Validate(object element)
		{
			if (element == null || string.IsNullOrEmpty(element.ToString()))
			{
				Error = null;
				return;
			}
			var allowedVarNames = this.GetVariablesMethod(Vip.Level);
			// In single mode the whole string must equal one allowed name.
			if(!Vip.AllowMultiVarSelect) {
				string value = element.ToString();
				if(ListContainsValue(value, allowedVarNames))
				  { Error = null;  return; }
				
				Error = new ErrorDescriptor( RuleName, new string[]{value});
				return ;
			}
			//multivariable input mode
			var values = element.ToString().Split(new char[0]);
			foreach (string value in values) {
				if(! ListContainsValue(value, allowedVarNames))
				{ Error = new ErrorDescriptor( RuleName, new string[]{value}); return;}
			}
		   Error = null;
		}
		

		public void Clear()
		{
			Error = null;
		}

		public ErrorDescriptor PostValidation(object element)
		{
			return null;
		}
	}
}
