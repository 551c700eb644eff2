/*
 * Holds the immutable result of an RMC sentence: a timestamp, latitude and longitude as doubles, a
 * status character, speed, true course and magnetic variation. The constructor converts the raw
 * speed into a Speed, and Quality is derived from Status each time it is read.
 */
namespace Zalvedor.Nautical.Nmea
{
    using System;
    using Core.Geo;

    public sealed class RmcMessage : NmeaMessage, IPositionMessage, ICourseMessage, ISpeedMessage,
        IDateTimeMessage, IMagneticVariationMessage
    {
        public RmcMessage(
            string identifier,
            DateTimeOffset dateTime,
            double latitude, 
            double longitude,
            char status, 
            double speedOverGround,
            Angle? courseAngleFromTrueNorth,
            Angle? magneticVariationEastwards
        ) : base(identifier)
        {
            DateTime = dateTime;
            Latitude = latitude;
            Longitude = longitude;
            Status = status;
            // The speed argument is taken as knots and stored already converted.
            SpeedOverGround = Speed.FromKnots(speedOverGround);
            CourseAngleFromTrueNorth = courseAngleFromTrueNorth;
            MagneticVariation = magneticVariationEastwards;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public DateTimeOffset DateTime { get; }

        public char Status { get; }

        /// <summary>
        /// 'A' maps to Valid and 'V' maps to Warning; any other status, including '\0', yields
        /// Unspecified.
        /// </summary>
        public PositionQuality Quality => Status switch
        {
            'A' => PositionQuality.Valid,
            'V' => PositionQuality.Warning,
            _ => PositionQuality.Unspecified
        };

        public Speed SpeedOverGround { get; }

        public Angle? MagneticVariation { get; }

        public Angle? CourseAngleFromTrueNorth { get; }

        /// <summary>
        /// Only the true-north course is stored, so the magnetic variant is always null.
        /// </summary>
        public Angle? CourseAngleFromMagneticNorth => null;

        public override string ToString() => $"{nameof(Identifier)}: {Identifier}, {nameof(DateTime)}: {DateTime}, {nameof(Latitude)}: {Latitude}, {nameof(Longitude)}: {Longitude}, {nameof(Status)}: {Status}, {nameof(SpeedOverGround)}: {SpeedOverGround}, {nameof(CourseAngleFromTrueNorth)}: {CourseAngleFromTrueNorth}, {nameof(MagneticVariation)}: {MagneticVariation}";
    }
}
