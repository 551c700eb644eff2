/*
 * Turns the fields of an RMC sentence into an RmcMessage, reading time, date, position, speed,
 * course and magnetic variation by fixed field index. Required fields go through the shared
 * conversion helpers, and any that fails makes the result null, so the caller tries another
 * parser. Course and variation are used without a success check.
 */
namespace Zalvedor.Nautical.Nmea
{
    using Core.Geo;

    public sealed class RmcParser : SentenceParser<RmcMessage>
    {
        /// <summary>
        /// A three-char pattern matches any five-char identifier whose talker does not start with
        /// 'P', such as "GPRMC" or "GNRMC".
        /// </summary>
        protected override string IdentifierPattern => "RMC";

        public override RmcMessage? Parse(ref SentenceReader messageParts)
        {
            // At least 12 fields are required, so indexes 0 to 10 below are always within range.
            if (messageParts.Length < 12)
                return null;

            var time = messageParts[1];
            if (!TryConvertToTimeSpan(time, out var timeSpan))
                return null;

            var dateString = messageParts[9];
            // The date is built from field 9 plus the time from field 1, so both must parse.
            if (!TryConvertToDateTime(dateString, timeSpan, out var dateTime))
                return null;

            var latString = messageParts[3];
            var ns = messageParts[4];
            if (!TryConvertToLatitude(latString, ns, out var lat))
                return null;

            var lonString = messageParts[5];
            var ew = messageParts[6];
            if (!TryConvertToLongitude(lonString, ew, out var lon))
                return null;

            // A speed field that yields null rejects the whole sentence.
            if (messageParts[7].ParseDouble() is not { } overGround)
                return null;

            var courseAngleFromTrueNorth = messageParts[8].ParseAngle();

            var magneticVariationEastwards = messageParts[10].ParseAngle();
            // Only an exact "W" negates the variation, so westward variation is stored with the
            // opposite sign.
            if (messageParts[11].ToString() == "W")
                magneticVariationEastwards = magneticVariationEastwards * -1;

            // Field 0 is passed as a string, and only the first char of field 2 is kept.
            return new RmcMessage(
                messageParts[0].ToString(),
                dateTime,
                lat,
                lon,
                messageParts[2][0],
                overGround,
                courseAngleFromTrueNorth,
                magneticVariationEastwards
            );
        }
    }
}
