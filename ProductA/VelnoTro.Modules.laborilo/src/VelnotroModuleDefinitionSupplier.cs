/*
 * Builds the definition of the "laborilo" module by filling a ModuleTriplet with its input tab
 * type, a core configuration, about info and a validator. The host can reach it only through an
 * IVelnotroModuleDefinitionSupplier reference, because the method is an explicit interface
 * implementation.
 */
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Modules;
using ValidationBuilder;

namespace VelnoTro.Modules.Laborilo
{
    public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier
    {
        IVelnotroModuleDefinition
            IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition()
        {
            ModuleTriplet d = new ModuleTriplet();
            d.InputsType = typeof(LaboriloInputTabs);
            d.ProtoCore = LaboriloCore;
            d.ModuleAboutInfo = GetModuleAboutInfo();
            d.TablesValidator = new LaboriloValidator();
            return d;
        }


        /// <summary>
        /// Each get constructs a new ModuleProtoCore, so every definition receives its own instance
        /// with levels off and multiple files and changes enabled.
        /// </summary>
        static ModuleProtoCore LaboriloCore
        {
            get
            {
                ModuleProtoCore mpc = new ModuleProtoCore("laborilo");
                mpc.AllowLevels = false;
                mpc.AllowMultiFiles = true;
                mpc.AllowChanges = true;
                return mpc;
            }
        }


        static IModuleAbout GetModuleAboutInfo()
        {
            string id = "laborilo";
            // The description text is looked up under the MODULE_DESCRIPTIONS group, keyed by the
            // same module id used for the core.
            string desc = TEXT.GetInterface("MODULE_DESCRIPTIONS", "laborilo");
            return new ModuleAbout(id, desc, new Person[] { Person.MichaelLokshin, Person.DorvaliaRadyakin, Person.ZurabSajaia });
        }

    }
}
