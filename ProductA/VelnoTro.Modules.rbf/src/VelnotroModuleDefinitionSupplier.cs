/*
 * Builds the module definition for the "rbf" tag. The explicit interface method packs an input-tab
 * type, a core configuration, about information and a validator into one ModuleTriplet. The core
 * and the about text both use the shared ModuleTag constant.
 */
namespace VelnoTro.Modules.RBF
{
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;

	using VelnoTro;
	using VelnoTro.Core;
	using VelnoTro.Core.Interfaces;
	using VelnoTro.Controls;
	using VelnoTro.Local;

	/// <summary>
	/// Supplies the module definition for RBF.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Class name imposes two levels of nesting (instead of one) of namespaces for the class")]
	public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier
	{
		private const string ModuleTag = "rbf";

		#region IVelnotroModuleDefinitionSupplier Members

		/// <summary>
		/// Being an explicit interface implementation, this can only be called through an
		/// IVelnotroModuleDefinitionSupplier reference.
		/// </summary>
		IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition()
		{
			return new ModuleTriplet
			{
				InputsType = typeof(InputTabs),                
				ProtoCore = RbfCore,
				ModuleAboutInfo = GetModuleAboutInfo(),
				TablesValidator = new RBFValidator()
			};
		}

		#endregion
		
		/// <summary>
		/// Each read builds a new ModuleProtoCore, so callers never share one instance.
		/// </summary>
		private static ModuleProtoCore RbfCore
		{
			get
			{
				// The tag goes both to the constructor and to the ModuleTag property. Multiple
				// files are allowed, and every other listed option is turned off.
				ModuleProtoCore rbfCore = new ModuleProtoCore(ModuleTag)
				{
					AllowLevels = false,
					AllowMultiFiles = true,
					AllowChanges = false,
					AllowFREQ = false,
					AllowSE = false,
					AllowSurveySettings = false,
					AllowCustomTables = false,
					ModuleTag = ModuleTag,
					DataSourcesSingle = "FACIL INDIC QUALI PAYMNT REFER CATCH",
					DataSources = string.Empty
				};

				return rbfCore;
			}
		}

		private static IModuleAbout GetModuleAboutInfo()
		{
			Person hongNguyen = new Person()
			{
				Name = "Jane Example",
				Org = "EXORG",
				Image = Properties.Resources.Portrait
			};

			// The description is looked up under MODULE_DESCRIPTIONS by the module tag.
			return new ModuleAbout(ModuleTag, TEXT.GetInterface("MODULE_DESCRIPTIONS", ModuleTag), new Person[]
			{	
				Person.MichaelLokshin, Person.DorvaliaRadyakin, Person.ZurabSajaia, null, hongNguyen, null
			});
		}
	}
}
