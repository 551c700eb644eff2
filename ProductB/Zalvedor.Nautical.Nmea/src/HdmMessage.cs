/*
 * Heading relative to magnetic north from an HDM sentence. The true-north heading is always null.
 */
using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;
public sealed class HdmMessage : NmeaMessage, IHeadingMessage
{
	public Angle? HeadingAngleFromMagneticNorth { get; }
	public Angle? HeadingAngleFromTrueNorth => default;
	public HdmMessage(string identifier, Angle? headingAngleFromMagneticNorth) : base(identifier)
	{
		HeadingAngleFromMagneticNorth = headingAngleFromMagneticNorth;
	}

	public override string ToString() => $"{nameof(Identifier)}: {Identifier}, {nameof(HeadingAngleFromMagneticNorth)}: {HeadingAngleFromMagneticNorth}";
}
