/*
 * Kinds of ADP data change: permits, SDK data or catalogues.
 */
namespace Velnotro.Core.Events
{
    public enum AdpChange
    {
        Permits,
        SDKData,
        Catalogues
    }
}
