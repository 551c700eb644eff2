/*
 * Concrete, memberless subclass that makes the abstract CommonMExt instantiable as a module.
 */
using VelnoTro.Modules.CustomTabs;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Modules.Common {
    public class MiddleModule : CommonMExt {
    }
}
