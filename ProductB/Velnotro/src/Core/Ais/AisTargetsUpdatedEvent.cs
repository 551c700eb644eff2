/*
 * Carries the outcome of one AIS update pass; HasUpdates depends only on the two flags, and only
 * UpdatedTargets starts as an empty list.
 */
namespace Velnotro.Core.Ais;

public class AisTargetsUpdatedEvent
{
    public AisTargetsUpdatedEvent()
    {
        UpdatedTargets = new List<AisTarget>();
    }

    public bool RecievedMessages { get; set; }
    public bool LostVessels { get; set; }

    public IList<AisTarget> NewTargets { get; set; }
    public IList<AisTarget> UpdatedTargets { get; set; }
    public IList<AisTarget> RemovedTargets { get; set; }

    public bool HasUpdates => RecievedMessages || LostVessels;
}
