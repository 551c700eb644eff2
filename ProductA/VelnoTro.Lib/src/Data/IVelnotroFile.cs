/*
 * Declares the contract for a data file that is also a variable container. It exposes the file's
 * dataset, its various file names, a label, disk and memory sizes, observation and variable
 * counts, and a generation program. It also declares the calls that create variables, refresh the
 * file and handle its shadow copy.
 */
using VelnoTro.Core.Interfaces;
using DSContainer.Core.VelnoTro;
using DSContainer.Core.Interfaces;
using DSContainer.Calculators;

namespace VelnoTro.Lib.Data {
	public interface IVelnotroFile:IVarContainer {
		IDataset CoreData { get; }
		string UserVisibleFN { get; }
		/// <summary>
		/// Only the shadow copy name and the label are settable among the names.
		/// </summary>
		string ShadowCopyFN { get; set; }
		string DownloadFN { get; }
		string Label { get; set; }
		long Disksize { get; }
		int ReqMemoryKB { get; }
		int ReqMemoryOpenKB { get; }
		int Nobs { get; }
		int Nvars { get; }
		GenerateVariablesProgram GenerateVariablesProgram { get; }
		void CreateVars();
		void RefreshFile();
		void KeepShadow();
		void RefreshInfoFromShadow();
        int CodePage { get; set; }
	}
}
