namespace Velnotro.Abstractions
{
    /// <summary>
    /// Chart colour scheme for different lighting conditions.
    /// </summary>
    public enum PaletteMode
    {
        Day,
        Dusk,
        Night,
        /// <summary>
        /// The settings' default name for the daylight palette.
        /// </summary>
        Light = Day
    }
}
