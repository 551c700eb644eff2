/*
 * Builds the livestock module's definition for the host through the supplier interface. The
 * interface method puts four things into a ModuleTriplet: the input tab type, a newly built
 * ModuleProtoCore, the about info and a validator. ModuleTag names the module in both the core and
 * the about info, and also keys the localized description. Every call creates fresh objects and
 * shares no state between calls.
 */
using VelnoTro.Core.Interfaces;
using VelnoTro.Core;
using System.Windows.Forms;
using VelnoTro.Local;
using VelnoTro.Modules.Livestock.Properties;


namespace VelnoTro.Modules.Livestock
{
    public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier
    {
        /// <summary>
        /// The same tag is used for the core's name, the about info and the description lookup, so
        /// changing it affects all three.
        /// </summary>
        private const string ModuleTag = "livestock";

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through
        /// IVelnotroModuleDefinitionSupplier.
        /// </summary>
        IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition()
        {
            // A new validator and a new core are built on each call, so callers never share
            // instances.
            ModuleTriplet tripletLivestock = new ModuleTriplet()
            {
                InputsType = typeof(InputTabs),
                ProtoCore = LivestockCore,
                ModuleAboutInfo = GetModuleAboutInfo(),
               TablesValidator = new LivestockValidator()
            };
            return tripletLivestock;
        }

        private static IModuleAbout GetModuleAboutInfo()
        {
            Person firstAuthor = new Person { Name = "Jane Doe", Org = "RSRCH", Image = Resources.Bellavik };
            Person secondAuthor = new Person { Name = "John Roe", Org = "RSRCH", Image = Resources.Evrofen };

			// Looks up the localized text in the "MODULE_DESCRIPTIONS" section, keyed by the
			// module tag.
			string livestockModuleDescription = VelnoTro.Local.TEXT.GetInterface("MODULE_DESCRIPTIONS", ModuleTag);

            // The author array is passed as written: three shared Person entries, a null entry,
            // then the two locally built authors.
            return new ModuleAbout(ModuleTag, livestockModuleDescription, new[]
                                                         {
                                                             Person.MichaelLokshin, 
                                                             Person.DorvaliaRadyakin,
                                                             Person.ZurabSajaia, 
                                                             null,
                                                             firstAuthor, secondAuthor
                                                         });
        }

        /// <summary>
        /// This getter constructs a new ModuleProtoCore on every access rather than caching one.
        /// </summary>
        private static ModuleProtoCore LivestockCore
        {
            get
            {
                // Of all the Allow flags, only AllowFREQ is true. DataSources is empty, while
                // DataSourcesSingle holds space-separated names.
                ModuleProtoCore livestockCore = new ModuleProtoCore(ModuleTag)
                {
                    AllowLevels = false,
                    AllowMultiFiles = false,
                    AllowChanges = false,
                    AllowFREQ = true,
                    AllowSE = false,
                    AllowFilter = false,
                    AllowCustomTables = false,
                    AllowSurveySettings = false,
                    AllowMissingValues = false,
                    AllowIfConditions = false,
                    DataSources = string.Empty,
                    DataSourcesSingle = "HH LVSTK TLUREF PRODUCT"
                };
                return livestockCore;
            }
        }


    }
}
