/*
 * Lets an object move the chart using a supplied fly-to navigator.
 */
using Velnotro.OverlayModel;

namespace Velnotro.Abstractions.Services;

public interface INavigable
{
    void MoveChart(IFlyTo navigator);
}
