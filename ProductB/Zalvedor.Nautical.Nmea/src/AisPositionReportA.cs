using System;
using System.Collections.Generic;
using System.Text;
using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// Represents a message type 1,2 or 3.
/// </summary>
/// <remarks>see more <seealso cref="AisPositionReport"/></remarks>
public sealed record AisPositionReportA(
	bool isOwnShip,
	byte messageType,
	byte repeatIndicator,
	uint mmsi,

	byte navStatus,
	int rot,
	uint sog,
	byte posAcc,

	int lon,
	int lat,
	ushort cog,
	ushort hdg,

	byte sec,
	byte maneuver,
	byte spare,
	byte raim,

	uint radioStatus)
	: AisPositionReport(isOwnShip, messageType, repeatIndicator, mmsi, lat, lon, cog, hdg, sog),
	IAisVesselReport
{
	/// <summary>
	/// Each positional parameter is stored in a private readonly field. posAcc and raim keep the raw
	/// byte; their properties cast it to the enums.
	/// </summary>
	private readonly byte navStatus = navStatus;
	private readonly int rot = rot;
	private readonly byte posAcc = posAcc;

	private readonly byte sec = sec;
	private readonly byte maneuver = maneuver;
	private readonly byte spare = spare;
	private readonly byte raim = raim;

	private readonly uint radioStatus = radioStatus;

	char IAisVesselReport.Class => 'A';

	/// <summary>
	/// 0 = under way using engine, 1 = at anchor, 2 = not under command, 3 = restricted maneuverability, 4 = constrained by her draught, 5 = moored, 6 = aground, 7 = engaged in fishing, 8 = under way sailing, 9 = reserved for future amendment of navigational status for ships carrying DG, HS, or MP, or IMO hazard or pollutant category C, high speed craft (HSC), 10 = reserved for future amendment of navigational status for ships carrying dangerous goods (DG), harmful substances (HS) or marine pollutants (MP), or IMO hazard or pollutant category A, wing in ground (WIG);	11 = power-driven vessel towing astern (regional use), 12 = power-driven vessel pushing ahead or towing alongside (regional use);	13 = reserved for future use, 14 = AIS-SART (active), MOB-AIS, EPIRB-AIS	15 = undefined = default (also used by AIS-SART, MOB-AIS and EPIRB-AIS under test)
	/// </summary>
	public byte NavStatus => navStatus;

	/// <summary>
	/// This hides the base member instead of overriding it, so code holding an AisPositionReport
	/// reference sees the base value, not this cast of NavStatus.
	/// </summary>
	public new AisNavigationStatus Status => (AisNavigationStatus)NavStatus;

	/// <summary>
	/// 0 to +126 = turning right at up to 708 deg per min or greater, 0 to –126 = turning left at up to 708 deg per min or greater, –127 = no turn information available (default). Values between 0 and 708 deg per min coded by ROTAIS=4.733 SQRT(ROTsensor) degrees per min where ROTsensor is the Rate of Turn as input by an external Rate of Turn Indicator (TI). ROTAIS is rounded to the nearest integer value. +127 = turning right at more than 5 deg per 30 s (No TI available)., –127 = turning left at more than 5 deg per 30 s (No TI available)., –128 (80 hex) indicates no turn information available (default). ROT data should not be derived from COG information.
	/// </summary>
	public int Rot => rot;

	/// <summary>
	/// The <seealso cref="Rot"/> data converted into a <seealso cref="Angle"/>.
	/// </summary>
	public new Angle? RateOfTurn
	{
		// Values 1 to 126 and -1 to -126 go through ConvertRotAis, and 0 gives zero. -128 gives
		// null for "no information", and the remaining 127 and -127 also give zero.
		get
		{
			var rot = Rot;

			if (rot is <= 126 and >= -126)
			{
				if (rot == 0) return Angle.Zero;
				return ConvertRotAis(Rot);
			}
			else if (rot is -128) return default;
			else return Angle.Zero;
		}
	}

	/// <summary>
	/// Inverts ROTAIS = 4.733 * sqrt(ROTsensor). For example, 10 gives (10 / 4.733)^2 ≈ 4.46
	/// degrees per minute, and 126 gives about 708.7.
	/// </summary>
	private static Angle ConvertRotAis(int rot)
	{
		// Squaring drops the sign of the quotient, so the direction has to be reapplied. For
		// example, -10 gives about -4.46.
		var sign = rot < 0 ? -1 : 1;
		var round = rot / 4.733;
		return Angle.Degree * (round * round) * sign;
	}

	public AisPositionAccuracy PositionAccuracy => (AisPositionAccuracy)posAcc;

	/// <summary>
	/// UTC seconds, when the position was captured; or none of these values.
	/// </summary>
	public byte Sec => sec;

	/// <summary>
	/// 0 = not available; 1 = no special maneuver; 2 = special maneuver (such as regional passing arrangement).
	/// </summary>
	public byte Maneuver => maneuver;

	/// <summary>
	/// spare adjust to nibble
	/// </summary>
	public byte Spare => spare;

	/// <summary>
	/// 0 = RAIM not in use (default); 1 = RAIM in use.
	/// </summary>
	public AisRaimStatus Raim => (AisRaimStatus)raim;

	/// <summary>
	/// for <seealso cref="AisRaimStatus.NotInUse"/>, see https://www.itu.int/rec/R-REC-M.1371-5-201402-I/en; Annex 8 (3.3.7)
	/// </summary>
	public uint RadioStatus => radioStatus;

	/// <summary>
	/// Line 1 ADT Specific - <seealso cref="AisPositionReportA"/>.
	/// </summary>
	/// <param name="isOwnShip">True if the sender of the message is own ship, else false.</param>
	/// <param name="armouredPayload">The armoured Payload</param>
	/// <returns>Created <seealso cref="AisPositionReportA"/></returns>
	public static AisPositionReportA Read(bool isOwnShip, ReadOnlyMemory<byte> armouredPayload)
	{
		// The armoured text has to become raw bytes before any field can be read.
		var @byte = AisArmour.Doff(armouredPayload.Span, 0);
		var bit28 = new BitPlayer(@byte.AsSpan());
		return Read(isOwnShip, ref bit28);
	}

	internal static AisPositionReportA Read(bool isOwnShip, ref BitPlayer bitReader)
	{
		// Each read advances the reader, so fields must be read in wire order with exact widths.
		// One wrong width shifts every later field. The widths add up to 168 bits.
		var messageType = bitReader.Read<byte>(6);
		var repeatIndicator = bitReader.Read<byte>(2);
		var mmsi = bitReader.Read<uint>(30);

		var navStatus = bitReader.Read<byte>(4);
		// Read as signed so left turns stay negative and the -128 marker reaches RateOfTurn.
		var rot = bitReader.ReadSigned(8);
		var sog = bitReader.Read<uint>(10);

		var posAcc = bitReader.Read<byte>(1);
		// Longitude and latitude are read as signed values so they can be negative.
		var lon = bitReader.ReadSigned(28);
		var lat = bitReader.ReadSigned(27);

		var cog = bitReader.Read<ushort>(12);
		var hdg = bitReader.Read<ushort>(9);
		var sec = bitReader.Read<byte>(6);

		var maneuver = bitReader.Read<byte>(2);
		// The spare bits are still read so the radio status stays aligned.
		var spare = bitReader.Read<byte>(3);
		var raim = bitReader.Read<byte>(1);
		var radioStatus = bitReader.Read<uint>(19);

		return new AisPositionReportA
		(
			isOwnShip,
			messageType,
			repeatIndicator,
			mmsi,

			navStatus,
			rot,
			sog,
			posAcc,

			lon,
			lat,
			cog,
			hdg,

			sec,
			maneuver,
			spare,
			raim,

			radioStatus
		);
	}

	public override string ToString()
	{
		var stringBuilder = new StringBuilder();
		stringBuilder.Append("AisPositionReportA");
		stringBuilder.Append(" { ");
		// Follows the record text form "AisPositionReportA { ... }". The space before the closing
		// brace is added only when members were printed.
		if (PrintMembers(stringBuilder))
		{
			stringBuilder.Append(' ');
		}

		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}

	protected override bool PrintMembers(StringBuilder builder)
	{
		// The comma is added only when the base printed something, so the output never starts with
		// a separator.
		if (base.PrintMembers(builder))
		{
			builder.Append(", ");
		}
		builder.Append("NavStatus = ");
		builder.Append(NavStatus);
		builder.Append(", Status = ");
		builder.Append(Status);
		builder.Append(", Rot = ");
		builder.Append(Rot);
		builder.Append(", RateOfTurn = ");
		// A null rate of turn appends nothing, so it prints as an empty value.
		builder.Append(RateOfTurn);
		builder.Append(", PositionAccuracy = ");
		builder.Append(PositionAccuracy);
		builder.Append(", Sec = ");
		builder.Append(Sec);
		builder.Append(", Maneuver = ");
		builder.Append(Maneuver);
		builder.Append(", Spare = ");
		builder.Append(Spare);
		builder.Append(", Raim = ");
		builder.Append(Raim);
		builder.Append(", RadioStatus = ");
		builder.Append(RadioStatus);
		return true;
	}

	public override int GetHashCode()
	{
		var hashCode = base.GetHashCode();
		// Must cover the same fields as Equals so that equal records hash equally. Overflow wraps
		// under the default unchecked context.
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(navStatus);
		hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(rot);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(posAcc);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(sec);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(maneuver);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(spare);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(raim);
		hashCode = hashCode * -1521134295 + EqualityComparer<uint>.Default.GetHashCode(radioStatus);
		return hashCode;
	}

	/// <summary>
	/// Relies on base.Equals returning false for null before other is dereferenced. Spare bits take
	/// part, so reports that differ only there are unequal.
	/// </summary>
	public bool Equals(AisPositionReportA? other) => ReferenceEquals(this, other) || (base.Equals(other) && EqualityComparer<byte>.Default.Equals(navStatus, other!.navStatus) && EqualityComparer<int>.Default.Equals(rot, other.rot) && EqualityComparer<byte>.Default.Equals(posAcc, other.posAcc) && EqualityComparer<byte>.Default.Equals(sec, other.sec) && EqualityComparer<byte>.Default.Equals(maneuver, other.maneuver) && EqualityComparer<byte>.Default.Equals(spare, other.spare) && EqualityComparer<byte>.Default.Equals(raim, other.raim) && EqualityComparer<uint>.Default.Equals(radioStatus, other.radioStatus));
}
