using VelnoTro.Core.Interfaces;
using VelnoTro.Library;

namespace VelnoTro.Modules
{
    /// <summary>
    /// The square progress of VelnoTro.Core (form icon animation) as the tables view's progress indicator.
    /// </summary>
    public class VelnotroSquareProgress : SquareProgress, IProgressIndicator
    {
    }
}
