/*
 * Registers the finhealth module by handing the host one definition. It ties together the input
 * tabs type, a configured core, about information and FinhealthValidator.
 */
using SpreadsheetGear;
using SpreadsheetGear.Charts;

using VelnoTro.Core;
using VelnoTro.Core.Interfaces;

using VelnoTro.Lib;
using VelnoTro.Local;

using Out.Editable;


namespace VelnoTro.Modules.Finhealth
{
	#region VelnotroModuleDefinitionSupplier
	public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier 	{
		/// <summary>
		/// A new ModuleTriplet, core, about object and validator are built on every call, so calls
		/// share no state.
		/// </summary>
		IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition() {
			return new ModuleTriplet () 
			{ InputsType = typeof(InputTabs) 
				, ProtoCore = FinhealthCore
				, ModuleAboutInfo = GetModuleAboutInfo()
				, TablesValidator = new FinhealthValidator ()  
			};
		}
		private const string ModuleTag = "finhealth";

		/// <summary>
		/// Each access creates a fresh core, so changing the flags on a returned object does not
		/// affect later definitions.
		/// </summary>
		static ModuleProtoCore FinhealthCore 
		{
			get 
			{
				ModuleProtoCore finhealth = new ModuleProtoCore(ModuleTag);
				finhealth.AllowLevels = false;
				finhealth.AllowMultiFiles = false;
				finhealth.AllowChanges = false;
				return finhealth;
			}
		}


		static IModuleAbout GetModuleAboutInfo() 
		{
			Person adamDormeria = new Person {Name = "Alex Doe", Org = "Research Group", Image = Properties.Resources.Dormeria };
			Person marcelRalnebex = new Person {Name = "Sam Roe", Org = "Research Group", Image = Properties.Resources.Ralnebex };
			string tag = ModuleTag;
			// The description comes from the MODULE_DESCRIPTIONS interface text, keyed by the
			// module tag.
			string description = TEXT.GetInterface("MODULE_DESCRIPTIONS", ModuleTag);
			Person [] coworkers = {  Person.MichaelSeldano, Person.DorvaliaSolrotra, Person.ZurabJallaro, null, adamDormeria, marcelRalnebex};
			return new ModuleAbout(tag, description, coworkers);
		} 
	}
	#endregion
}
