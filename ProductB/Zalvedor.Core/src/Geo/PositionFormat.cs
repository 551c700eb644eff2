using System.Globalization;

namespace Zalvedor.Core.Geo;

/// <summary>
/// A way of writing a position as text.
/// </summary>
public sealed class PositionFormat
{
    private readonly int _minuteDecimals;

    private PositionFormat(int minuteDecimals)
    {
        _minuteDecimals = minuteDecimals;
    }

    /// <summary>
    /// Degrees and minutes to three decimals: 51°30.123'N 000°07.456'W.
    /// </summary>
    public static PositionFormat MilliMinutes { get; } = new PositionFormat(3);

    public static string ToString(SPoint position, PositionFormat format) =>
        format.Part(position.GeodeticLatDegs, 2, 'N', 'S') + " " + format.Part(Wgs84.WrapLonDegrees(position.LonDegs), 3, 'E', 'W');

    private string Part(double degrees, int degreeDigits, char positive, char negative)
    {
        char hemisphere = degrees < 0 ? negative : positive;
        // Rounded as a whole number of the last minute decimal, so 59.9996' carries into the
        // next degree.
        double scale = Math.Pow(10, _minuteDecimals);
        long units = (long)Math.Round(Math.Abs(degrees) * 60 * scale);
        long whole = units / (long)(60 * scale);
        double minutes = (units - whole * (long)(60 * scale)) / scale;
        return whole.ToString(new string('0', degreeDigits), CultureInfo.InvariantCulture) + "°"
            + minutes.ToString("00." + new string('0', _minuteDecimals), CultureInfo.InvariantCulture) + "'" + hemisphere;
    }
}
