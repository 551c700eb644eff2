/*
 * Defines the "sp" module. An explicit interface method packs the input tab type, core flags,
 * about text with contributors and a validator into a ModuleTriplet. Every call builds new
 * objects.
 */
using VelnoTro.Core.Interfaces;
using VelnoTro.Core;
using VelnoTro.Modules.SP.Properties;
using System.Drawing;

namespace VelnoTro.Modules.SP
{
    public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier
    {
        private const string ModuleTag = "sp";

        /// <summary>
        /// Reachable only through an IVelnotroModuleDefinitionSupplier reference, because the
        /// implementation is explicit.
        /// </summary>
        IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition()
        {
            var res = new ModuleTriplet()
            {
                InputsType  = typeof(InputTabs),
                ProtoCore   = SpCore,
                ModuleAboutInfo = GetModuleAboutInfo(),
                TablesValidator = new SPValidator()
            };

            return res;
        }

        private static ModuleProtoCore SpCore
        {
            // A new core is built on every access. It allows levels and disallows multiple files,
            // changes and FREQ.
            get { return new ModuleProtoCore( ModuleTag ) { AllowLevels = true, AllowMultiFiles = false, AllowChanges = false, AllowFREQ = false }; }
        }

        /// <summary>
        /// The title comes from TEXT.GetInterface under "MODULE_DESCRIPTIONS" and the tag. The
        /// people array mixes predefined Person entries, two built here with resource images, and a
        /// trailing null element.
        /// </summary>
        private static IModuleAbout GetModuleAboutInfo()
        {
            var always = new Person() { Name = "Alex Example", Org = "Example Unit", Image = Resources.Talronex };
            var many = new Person() { Name = "Sam Sample", Org = "Example Unit", Image = Resources.Mitara };

            return new ModuleAbout
                (
                    tag: ModuleTag,
                    title: Local.TEXT.GetInterface( "MODULE_DESCRIPTIONS", ModuleTag ),

                    people: new[]
                    {
                        Person.MichaelSeldano,
                        Person.DorvaliaSolrotra,
                        Person.ZurabJallaro,
                        always,
                        many,
                        null,
                    }
                );
        }
    }
}
