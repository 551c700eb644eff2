/*
 * Registers the module with the host. The explicit interface method fills a ModuleTriplet with the
 * input tab type, a freshly built ModuleProtoCore, the about information and a new FSSMValidator,
 * and returns it as the module definition.
 */
using System.Drawing;

using VelnoTro.Core;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Modules.FSSM
{
    public class VelnotroModuleDefinitionSupplier:IVelnotroModuleDefinitionSupplier 
    {
        /// <summary>
        /// Implement the interface so that we give VelnoTro what it needs to enable us as a module
        /// </summary>
        IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition()
        {
            ModuleTriplet module = new ModuleTriplet();
            // A Type is stored here, not an instance, so the host decides when to create the
            // inputs.
            module.InputsType = typeof(InputTabs);
            module.ProtoCore = FssmCore;
            module.ModuleAboutInfo = GetModuleAboutInfo();
            module.TablesValidator = new FSSMValidator();

            return module;
        }
        /// <summary>
        /// Each get builds and returns a new ModuleProtoCore, so changes made to one returned
        /// object do not carry over to later reads.
        /// </summary>
        public static ModuleProtoCore FssmCore
        {
            get
            {
                ModuleProtoCore retVal = new ModuleProtoCore("fssm");
                retVal.AllowLevels = false;
                retVal.AllowMultiFiles = false;
                retVal.AllowChanges = false;
                retVal.AllowFREQ = false;
                retVal.AllowSE = false;
                retVal.DataSources = string.Empty;
                // This is the only Allow flag set to true here, and it matches the custom_table
                // and F1 to F9 branches in FSSMValidator.
                retVal.AllowCustomTables = true;
                retVal.AllowFilter = false;
                retVal.AllowMissingValues = false;
                retVal.AllowSurveySettings = false;
                retVal.AllowIfConditions = false;
                retVal.DataSourcesSingle = "HH IND FOOD COUNTRY";
                return retVal;
            }
        }
        /// <summary>
        /// Specifies people and institutions for the VelnoTro Splash box.
        /// </summary>
        /// <returns>Module about information</returns>
        private static IModuleAbout GetModuleAboutInfo()
        {   
            VelnoTro.Core.Person MethodDevs = new VelnoTro.Core.Person()  
            {
                Name = "Alex Rivera",
                Org = "Sample Institute",
                Image = VelnoTro.Modules.FSSM.Properties.Resources.Galvidex
            };
            VelnoTro.Core.Person MethodDevs2 = new VelnoTro.Core.Person()
            {
                Name = "Sam Porter",
                Org = "Sample Institute",
                Image =VelnoTro.Modules.FSSM.Properties.Resources.Eldero
            };
            // The person entries follow the two strings, with the two built above placed last and
            // the second-built one first.
            return new ModuleAbout("fssm", "",
                Person.MichaelSeldano, Person.DorvaliaSolrotra,Person.ZurabJallaro, MethodDevs2,MethodDevs);
        }
    }
}
