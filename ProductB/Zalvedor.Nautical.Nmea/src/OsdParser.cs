/*
 * Turns an OSD sentence with exactly ten fields into an OsdMessage. It returns null when the field
 * count, the status letter in field 2 or the speed in field 5 does not fit.
 */
namespace Zalvedor.Nautical.Nmea
{
    public sealed class OsdParser : SentenceParser<OsdMessage>
    {
        protected override string IdentifierPattern => "OSD";

        public override OsdMessage? Parse(ref SentenceReader messageParts)
        {
            if (messageParts.Length != 10)
                return null;

            if (messageParts[2][0] != 'A')
                return null;

            var headingAngle = messageParts[1].ParseAngle();
            
            // Heading and course may stay null; only a missing speed rejects the sentence.
            var courseAngle = messageParts[3].ParseAngle();

            if ((messageParts[5].ParseDouble() is {} knots))
            {
                return new OsdMessage(
                    messageParts[0].ToString(),
                    headingAngle,
                    Core.Geo.Speed.FromKnots(knots),
                    courseAngle
                );
            }

            return null;
        }
    }
}
