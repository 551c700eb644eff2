/*
 * Kinds of AENP data change: permits or publications only.
 */
namespace Velnotro.Core.Events
{
    public enum AenpChange
    {
        Permits,
        Publications
    }
}
