/*
 * Heading relative to true north from an HDT sentence. The magnetic-north heading is always null.
 */
using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;
public sealed class HdtMessage : NmeaMessage, IHeadingMessage
{
	public Angle? HeadingAngleFromTrueNorth { get; }
	public Angle? HeadingAngleFromMagneticNorth => default;
	public HdtMessage(string identifier, Angle? headingAngleFromTrueNorth) : base(identifier)
	{
		HeadingAngleFromTrueNorth = headingAngleFromTrueNorth;
	}

	public override string ToString() => $"{nameof(Identifier)}: {Identifier}, {nameof(HeadingAngleFromTrueNorth)}: {HeadingAngleFromTrueNorth}";
}
