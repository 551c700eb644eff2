namespace Velnotro.Core.Ais
{
    /// <summary>
    /// The AIS transponder class of a vessel.
    /// </summary>
    public enum AisClass
    {
        A,
        /// <summary>
        /// Update maps every class letter other than 'A' to B.
        /// </summary>
        B
    }
}
