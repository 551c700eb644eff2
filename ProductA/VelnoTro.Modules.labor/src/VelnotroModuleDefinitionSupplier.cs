/*
 * Builds the labor module's definition: an input-tab type, core settings, about information and a
 * table validator, all created fresh on each request.
 */
using System.Drawing;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;

namespace VelnoTro.Modules.Labor
{
  public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier
  {
    /// <summary>
    /// Implemented explicitly, so this method can only be called through an
    /// IVelnotroModuleDefinitionSupplier reference, not on the class itself.
    /// </summary>
    IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition()
    {
      return new ModuleTriplet
               {
                 InputsType = typeof(LaborInputTabs),
                 ProtoCore = LaborCore,
                 ModuleAboutInfo = GetModuleAboutInfo(),
                 TablesValidator = new LaborValidator()
               };
    }

    /// <summary>
    /// Each read creates a new settings object, so callers never share or mutate one instance.
    /// </summary>
    private static IModuleProto LaborCore
    {
      get
      {
        return new ModuleProtoCore("labor")
        {
          AllowLevels = false,
          AllowMultiFiles = true,
          AllowChanges = true
        };
      }
    }

    private static IModuleAbout GetModuleAboutInfo()
    {
      var firstAuthor = new Person
      {
        Name = "Ana Example",
        Org = "Example Unit",
        Image = Properties.Resources.Paci
      };
      var secondAuthor = new Person
      {
        Name = "Ben Sample",
        Org = "Example Unit",
        Image = Properties.Resources.Quaroto
      };
      var thirdAuthor = new Person
      {
        Name = "Carl Placeholder",
        Org = "Example Unit",
        Image = Properties.Resources.Ralrodor
      };

      // The "labor" key names the module and selects its localized description; the three
      // predefined authors are listed before the three built above.
      return new ModuleAbout("labor", TEXT.GetInterface("MODULE_DESCRIPTIONS", "labor"), 
        Person.MichaelSeldano, Person.DorvaliaSolrotra, Person.ZurabJallaro, firstAuthor, secondAuthor, thirdAuthor);
    }
  }
}
