/*
 * Builds the module definition on each request as a ModuleTriplet that pairs the InputTabs type
 * with a newly built povineq core and a new PovIneqValidator.
 */
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Modules.PovIneq;

namespace VelnoTro.Modules.Povineq {
    /// <summary>
    /// Supplies the <see cref="IVelnotroModuleDefinition"/> for the module.
    /// </summary>
    public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier {
        /// <summary>
        /// Implemented explicitly, so it is reachable only through the supplier interface.
        /// </summary>
        IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition() {
            ModuleTriplet triplet = new ModuleTriplet();
            triplet.InputsType = typeof(InputTabs);
            triplet.ProtoCore = PovineqCore;
            triplet.TablesValidator = new PovIneqValidator();
            return triplet;
        }
        /// <summary>
        /// Each get builds a new core, so callers never share one instance's settings.
        /// </summary>
        private static ModuleProtoCore PovineqCore {
            get {
                ModuleProtoCore core = new ModuleProtoCore("povineq");
                core.AllowLevels = true;
                core.AllowMultiFiles = true;
                core.AllowChanges = true;
                core.AllowFREQ = true;
                core.AllowSE = true;
                return core; 
            }
        }
    }
}
