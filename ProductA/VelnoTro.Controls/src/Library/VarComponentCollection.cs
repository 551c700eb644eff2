/*
 * Declares parameterless handler delegates and the contract for variable-picking controls, which
 * can flag errors and toggle multi-variable, constant and factor-variable input.
 */
using VelnoTro.Core.Interfaces;
using VelnoTro.Core;

namespace VelnoTro.Library
{
	public delegate void UpdateComboHandler();
	public delegate void CloseComboHandler();

	public interface IVarSelectingComponent : IVarlistAwareComponent
	{
		void SetErrorCondition(bool value);
        System.Windows.Forms.Control Parent { get; }
        bool AllowMultiVarSelect { get;	set; }
        bool AllowConstants { get; set; }
        bool AllowFactorVariables {get; set; }
        void Touch();
	}
}
