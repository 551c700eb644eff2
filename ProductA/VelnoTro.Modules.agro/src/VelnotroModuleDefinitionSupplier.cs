/*
 * Builds the agro module's definition for the host. Each call to the interface method assembles a
 * new ModuleTriplet from the InputTabs input type, a freshly built core of feature switches, an
 * about record and a new AgroValidator; only the constant tag is shared between them.
 */
using System.Drawing;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Modules.Agro.Properties;
namespace VelnoTro.Modules.Agro
{
    public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier
    {
        /// <summary>
        /// The tag names the core and is also the key for the description text, so changing it
        /// affects both.
        /// </summary>
        private const string ModuleTag = "agro";

        #region IVelnotroModuleDefinitionSupplier Members

        IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition()
        {
            // This is an explicit interface implementation, so it can only be called through an
            // IVelnotroModuleDefinitionSupplier reference.
            var definition = new ModuleTriplet { InputsType = typeof(InputTabs), ProtoCore = AgroCore, ModuleAboutInfo = GetModuleAboutInfo(), TablesValidator = new AgroValidator() };
            return definition;
        }

        private static IModuleAbout GetModuleAboutInfo()
        {
            Person first = new Person { Name = "Maria Fields", Org = "Survey Unit", Image = Resources.Bellavik };
            Person second = new Person { Name = "Tom Rivers", Org = "Survey Unit", Image = Resources.Evrofen };
            Person third = new Person { Name = "Jane Hollis", Org = "Survey Unit", Image = Resources.Zenbetec };
            // The six contributors are listed with the three predefined people first and the three
            // built above after them.
            return new ModuleAbout(ModuleTag, TEXT.GetInterface("MODULE_DESCRIPTIONS", ModuleTag), new[] { Person.MichaelSeldano, Person.DorvaliaSolrotra, Person.ZurabJallaro, first, second, third });
        }

        private static ModuleProtoCore AgroCore
        {
            get
            {
                // Of the Allow switches, only FREQ is enabled. The concatenation yields the
                // single-source list "HH PLOT CROP PLOTCROP".
                ModuleProtoCore core = new ModuleProtoCore(ModuleTag)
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
                    DataSourcesSingle = "HH "
                                        + "PLOT "
                                        + "CROP "
                                        + "PLOTCROP"
                    
                };
                return core;
            }
        }

        #endregion IVelnotroModuleDefinitionSupplier Members
    }
}
