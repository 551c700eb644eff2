/*
 * Chooses the compute engine for a module: a CE_NBS when NumericsByStata.UseNBS is set, otherwise
 * a CE_Stata10.
 */
using VelnoTro.Library.Stata;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.ComputingEngines
{
	class CE_Dispatcher
	{
		public static IComputeEngine GetCurrentComputeEngine(IModule module)
		{
			bool useNBSConfig = NumericsByStata.UseNBS;

			if (useNBSConfig)
				return new CE_NBS(module);
			else
				return new CE_Stata10(module);
		}
	}
}
