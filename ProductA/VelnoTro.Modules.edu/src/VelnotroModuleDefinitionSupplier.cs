/*
 * Supplies the edu module's definition to the host: the explicit interface method bundles an
 * input-tabs type, a prototype core, about-information and a validator into one ModuleTriplet. The
 * core comes from a static property with levels, multiple files and changes all turned off. The
 * about-information pairs the "edu" key with a localized description and a list of contributors.
 */
using System.Windows.Forms;
using VelnoTro.Controls;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Modules.Edu.Properties;

namespace VelnoTro.Modules.Edu {
    public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier {
        #region IVelnotroModuleDefinitionSupplier Members

        IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition() {
            var result = new ModuleTriplet();
            result.InputsType = typeof(EduInputTabs);
            result.ProtoCore = (IModuleProto) EduCore;
            result.ModuleAboutInfo = GetModuleAboutInfo();
            result.TablesValidator = new EduValidator();
            return result;
        }

        #endregion

        /// <summary>
        /// Each read builds a new instance, so callers never share or alter one cached core.
        /// </summary>
        public static VelnoTro.Core.ModuleProtoCore EduCore {
            get {
                var result = new ModuleProtoCore(@"edu");
                result.AllowLevels = false;
                result.AllowMultiFiles = false;
                result.AllowChanges = false;
                return result;
            }
        }

        private static IModuleAbout GetModuleAboutInfo() {
            var emilio = new Person { Name = @"Alex Rowan", Org = @"Learning Unit", Image = Resources.Lanletra };
            var harry = new Person { Name = @"Sam Kettering", Org = @"Learning Unit", Image = Resources.Garvario };
            // The description is looked up under the same "edu" key that names the core.
            return new ModuleAbout(@"edu", TEXT.GetInterface(@"MODULE_DESCRIPTIONS", @"edu"),
                                   Person.MichaelLokshin, Person.DorvaliaRadyakin, Person.ZurabSajaia, emilio, harry, null);
        }
    }
}
