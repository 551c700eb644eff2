/*
 * Plain holder grouping a module's inputs type, prototype core, about info and tables validator as
 * one module definition.
 */
using System;
using VelnoTro.Core.Interfaces;
using ValidationBuilder;

namespace VelnoTro.Modules
{
	public class ModuleTriplet : IVelnotroModuleDefinition
	{
		#region IVelnotroModuleDefinition Members

		public Type InputsType { get; set; }
		public IModuleProto ProtoCore { get; set; }
		public IModuleAbout ModuleAboutInfo { get; set; }
		public ITablesValidator TablesValidator { get; set; }

		#endregion
	}
}
