/*
 * Contract to save an AisVessel's details and restore them onto one.
 */
namespace Velnotro.Core.Ais
{
    public interface IPersistAisInfo
    {
        void Restore(AisVessel v);
        void Persist(AisVessel v);
    }
}
