/*
 * Declares a callback over a batch of files, a progress step, a variable name, an expression and a
 * label, returning success as a bool.
 */
using VelnoTro.Lib.Data;
using DSContainer.Calculators;

namespace VelnoTro.Lib.FileControls {
	public delegate bool PerformGenerationDelegate(IVelnotroFile[] filesToProcess, ProgressStep step, string varName, string expression, string label);
}
