/*
 * Stands in for a real container while a compiled sample expression runs. Every value read returns
 * the missing value for that variable's type, whatever the index. Existence, type, name and count
 * queries pass through to the wrapped container.
 */
using DSContainer.Core.Variables;
using DSContainer.Core.Interfaces;

namespace DSContainer.Calculators
{
	/// <summary>
	/// Sample mockup for getting varible values and
	/// types needed for generate
	/// </summary>
	internal class SampleCalculatorMockup : IValueContainer, IVarContainer
	{
		private IVarContainer _container;

		public SampleCalculatorMockup(IVarContainer container)
		{
			_container = container;
		}

		public object GetValue(string name, int index)
		{
			return 
				VariableTypeHelper.VarTypeMissingValues[_container.GetVarType(name)];
		}

		public T GetValue<T>(string name, int index)
		{
			// The cast throws when T differs from the boxed missing value's type.
			return (T)
				VariableTypeHelper.VarTypeMissingValues[_container.GetVarType(name)];
		}

		public bool DoesVarExist(string name)
		{
			return _container.DoesVarExist(name);
		}

		public VariableType GetVarType(string name)
		{
			return _container.GetVarType(name);
		}

		public string[] VarNames
		{
			get { return _container.VarNames; }
		}

		public int VarCount
		{
			get { return _container.VarCount; }
		}
	}
}
