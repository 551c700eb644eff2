/*
 * Supplies the health module's definition to the host, bundling the input tab type, a fixed core
 * configuration, about information and the table validator.
 */
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using System.Drawing;
using ValidationBuilder;

namespace VelnoTro.Modules.Health {
	public class VelnotroModuleDefinitionSupplier: IVelnotroModuleDefinitionSupplier {

		IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition() {
			ModuleTriplet mti = new ModuleTriplet();
			mti.InputsType = typeof(HealthInputTabs);
			mti.ProtoCore = HealthCore;
			mti.ModuleAboutInfo = GetModuleAboutInfo();
			mti.TablesValidator = new HealthValidator();
			return mti;
		}
						
		/// <summary>
		/// Each read builds a new core that disables levels, multiple files and changes.
		/// </summary>
		private static IModuleProto HealthCore{ 
			get{ ModuleProtoCore mpc = new ModuleProtoCore("health");
			mpc.AllowLevels = false;
			mpc.AllowMultiFiles = false;
			mpc.AllowChanges = false;
			return mpc;
			}
		}

		private static IModuleAbout GetModuleAboutInfo() {
			// The array mixes predefined entries, a null slot and two entries built inline with an
			// organisation and a resource image. ModuleAbout receives it unchanged.
			Person[] people = {
						Person.MichaelSeldano,
						Person.DorvaliaSolrotra,
						Person.ZurabJallaro,
						null,
						new Person() { Name = "Jordan Field", Org = "RESEARCH", Image = global::VelnoTro.Modules.Health.Properties.Resources.Dormeria },
						new Person() { Name = "Casey North", Org = "RESEARCH", Image = global::VelnoTro.Modules.Health.Properties.Resources.Ralnebex }
						};
			return new ModuleAbout(
				"health",
				TEXT.GetInterface("MODULE_DESCRIPTIONS", "health"),
				people
				);

		}
	}
}
