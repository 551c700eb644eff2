/*
 * Holds the immutable result of an OSD sentence: true heading, speed over ground and true course
 * behind the heading, speed and course interfaces. Both magnetic-north variants always return null
 * because only true-north values are stored.
 */
namespace Zalvedor.Nautical.Nmea
{
    using Core.Geo;

    public sealed class OsdMessage : NmeaMessage, IHeadingMessage, ISpeedMessage, ICourseMessage
    {
        public OsdMessage(
            string identifier, 
            Angle? headingAngleFromTrueNorth,
            Speed speedOverGround, 
            Angle? courseAngleFromTrueNorth
        ) : base(identifier)
        {
            HeadingAngleFromTrueNorth = headingAngleFromTrueNorth;
            SpeedOverGround = speedOverGround;
            CourseAngleFromTrueNorth = courseAngleFromTrueNorth;
        }

        public Angle? HeadingAngleFromTrueNorth { get; }

        public Angle? HeadingAngleFromMagneticNorth => null;

        public Speed SpeedOverGround { get; }

        public Angle? CourseAngleFromTrueNorth { get; }

        public Angle? CourseAngleFromMagneticNorth => null;

        /// <summary>
        /// The course angle is left out of this text.
        /// </summary>
        public override string ToString() => $"{nameof(Identifier)}: {Identifier}, {nameof(HeadingAngleFromTrueNorth)}: {HeadingAngleFromTrueNorth}, {nameof(SpeedOverGround)}: {SpeedOverGround}";
    }
}
