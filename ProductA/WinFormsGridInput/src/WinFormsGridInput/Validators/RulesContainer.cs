/*
 * Holds an ordered list of validation rules for one element and offers lookups and combined error
 * text over it. On first use of the type, its static constructor scans every assembly loaded in
 * the AppDomain. It instantiates each IValidationRule implementer once to read its RuleName and
 * maps that name to the type, so InstantiateRuleByName can create fresh rules from a name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using WinFormsGridInput.Localizers;
using System.Reflection;

namespace WinFormsGridInput.Validators
{
	public class RulesContainer : List<IValidationRule>
	{
		/// <summary>
		/// Counts instantiations across all containers and is used only in the trace output.
		/// </summary>
		private static int _counter;
		private static readonly Dictionary<string, Type> RulesMap = new Dictionary<string, Type>(); 
		static RulesContainer() { InitAllAvalibleRules(); }
		
  //Creates a rule instance by their name
		public static IValidationRule InstantiateRuleByName(string ruleName)
		{
			if (RulesMap.ContainsKey(ruleName))
			{
				Type t = RulesMap[ruleName];
				// Creates a new instance on each call; a name that is not registered gives null.
				return InstantiateRule(t);
			}
			return null;
		}

		/// <summary>
		/// Search all avaliable IvalidationRule implementers in current AppDomain assemblies and registers them in static RulesMap dictionary
		/// </summary>
		protected static void InitAllAvalibleRules()
		{
			var loadingType = typeof(IValidationRule);
			try
			{
				// Only assemblies already loaded when the static constructor runs are scanned.
				foreach (
					var assembly in
						AppDomain.CurrentDomain.GetAssemblies())
				{
					foreach (Type t in GetLoadableTypes(assembly))
					{
						
						// Types without a public parameterless constructor, such as
						// ValueFromListValidator, throw in Activator and are skipped. A second
						// type reporting a name already in the map is skipped too, because
						// Dictionary.Add throws on a duplicate key, so the first registration
						// wins.
						if (loadingType.IsAssignableFrom(t) && t != loadingType) {
							try
							{
								var rule = InstantiateRule(t);
								var ruleName = rule.RuleName;
								RulesMap.Add(ruleName, t);
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
		
		private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException ex)
			{
				// Keeps the types that did load; entries that failed are null in ex.Types.
				var types = new List<Type>();
				foreach (var type in ex.Types)
					if (type != null)
						types.Add(type);
				return types;
			}
			catch (Exception)
			{
				return new Type[0];
			}
		}
		
		private static IValidationRule InstantiateRule(Type t)
		{
			_counter++;
            Trace.WriteLine("Instantiating rule: " + t.FullName + " " + _counter.ToString(CultureInfo.InvariantCulture));
			var rule = Activator.CreateInstance(t) as IValidationRule;
			return rule;
		}
		
		/// <summary>
		/// Indexer method
		/// </summary>
		/// <param name="ruleName"> Rulename </param>
		/// <returns> Rule </returns>
		public IValidationRule this [string ruleName]
		{
			get
			{
				// Returns the first rule with that name, so a validator's RemoveRule removes only
				// that one.
				foreach (var rule in this)
				{
					if (rule.RuleName == ruleName)
					{
						return rule;
					}
				}
				return null;
			}
		}
		public bool IsValid
		{
			get
			{
				// True when no rule holds an error, and also for an empty container.
				foreach (var validationRule in this)
				{
					if (validationRule.Error != null)
						return false;
				}
				return true;
			}
		}
		public string GetErrorText(ILocalizer localizer)
		{
			if (Count == 0)
			{
				return string.Empty;
			}
			
			StringBuilder sb = new StringBuilder();
			
			foreach (var rule in this)
			{
					// Each non-empty error text goes on its own line, in rule order.
					if (rule.Error != null)
					{
						string ruleErrorString = rule.Error.ToString();
						if(!string.IsNullOrEmpty(ruleErrorString))
							sb.AppendLine(ruleErrorString);
					}
			}
			
			var res = sb.ToString();
			if (!string.IsNullOrEmpty(res))
				res.Remove(res.LastIndexOf(Environment.NewLine));
			return res;
		}
	}
}
