/*
 * Builds the module's definition for the host as a triplet that joins the input tab type, a new
 * core with its feature flags, the about information and a table validator, all tied to one module
 * tag.
 */
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Modules.Poverty.Properties;

namespace VelnoTro.Modules.Poverty
{
    public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier
    {
        /// <summary>
        /// The same tag names the core and the about entry, and it is the key for the description
        /// text lookup.
        /// </summary>
        const string ModuleTag = "poverty";

        /// <summary>
        /// Implemented explicitly, so this method is reachable only through the interface; each
        /// call builds new objects.
        /// </summary>
        IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition()
        {
            var mt = new ModuleTriplet();
            mt.InputsType = typeof(InputTabs);
            mt.ProtoCore = PovertyCore;
            mt.ModuleAboutInfo = GetModuleAboutInfo();
            mt.TablesValidator = new PovertyValidator();
            return mt;
        }

        static IModuleAbout GetModuleAboutInfo()
        {
            var pr = new Person { Name = "Jordan Ellis", Org = "Research Unit", Image = Resources.Ravallion };

            return new ModuleAbout(ModuleTag, TEXT.GetInterface("MODULE_DESCRIPTIONS", ModuleTag), Person.MichaelLokshin, Person.DorvaliaRadyakin, Person.ZurabSajaia, null, pr, null);
        }
    
        /// <summary>
        /// Each read creates a new core, so separate definitions never share flag state.
        /// </summary>
        private static ModuleProtoCore PovertyCore
        {
            get
            {
                return new ModuleProtoCore(ModuleTag)
                {
                    AllowLevels = true,
                    AllowMultiFiles = true,
                    AllowChanges = true,
                    AllowFREQ = true,
                    AllowSE = true
                };
            }
        }
    }
}
