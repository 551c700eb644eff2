/*
 * Supplies the gender module's definition to the host: the explicit interface method packs the
 * input type InputTabs, a core configuration, about information and a new GenderValidator into one
 * ModuleTriplet.
 */
namespace VelnoTro.Modules.Gender
{
    using VelnoTro.Core;
    using VelnoTro.Core.Interfaces;
    using VelnoTro.Local;
    using ValidationBuilder; 
    public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier
    {
        /// <summary>
        /// The same tag names the core and keys the description lookup, so changing it affects
        /// both.
        /// </summary>
        private const string ModuleTag = "gender"; 

        IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition()
        {
            var md = new ModuleTriplet
            {
                InputsType = typeof (InputTabs),
                ProtoCore = GenderCore,
                ModuleAboutInfo = GetModuleAboutInfo(),
                TablesValidator = new  VelnoTro.Modules.Gender.GenderValidator()
            };
            return md;
        }

        /// <summary>
        /// Builds a new ModuleProtoCore on every get, with levels, multiple files and changes all
        /// disabled.
        /// </summary>
        public static ModuleProtoCore GenderCore
        {
            get
            {
                var core = new ModuleProtoCore(ModuleTag)
                {
                    AllowLevels = false,
                    AllowMultiFiles = false,
                    AllowChanges = false
                };

                return core;
            }
        }

        /// <summary>
        /// Assembles the team list and the description text into the module's about information.
        /// </summary>
        private static IModuleAbout GetModuleAboutInfo()
        {
            var humanCapabilities = new Person
            {
                Name = "Jordan Ellis",
                Org = "GAU",
                Image = Properties.Resources.Calriria,
            };

            var agiCapabilities = new Person
            {
                Name = "Maria Novak",
                Org = "GAU",
                Image = Properties.Resources.Lanrotra,
            };

            var teamMembers = new Person[6]; // The Team members
            teamMembers[0] = Person.MichaelSeldano;
            teamMembers[1] = Person.DorvaliaSolrotra;
            teamMembers[2] = Person.ZurabJallaro;
            teamMembers[3] = humanCapabilities;
            teamMembers[4] = agiCapabilities;

            // The description text comes from the MODULE_DESCRIPTIONS group, looked up by
            // ModuleTag.
            var module = new ModuleAbout(
                ModuleTag, // the module tag
                TEXT.GetInterface("MODULE_DESCRIPTIONS", ModuleTag), // the module overview text/notes
                teamMembers);
            return module;
        }
    }
}
