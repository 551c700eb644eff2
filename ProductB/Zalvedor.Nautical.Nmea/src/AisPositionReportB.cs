using System;
using System.Collections.Generic;
using System.Text;
using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// Represents a message type 18 or 19.
/// </summary>
/// <remarks>see more <seealso cref="AisPositionReport"/></remarks>
public record AisPositionReportB(
	bool isOwnShip,
	byte messageType,
	byte repeatIndicator,
	uint mmsi,

	byte regionalReserved,
	uint sog,
	byte posAcc,

	int lon,
	int lat,
	ushort cog,
	ushort hdg,

	byte sec,
	byte regionalReserved2,
	byte csUnit,
	byte displayFlag,
	byte dscFlag,
	byte bandFlag,
	byte msg22Flag,
	byte assignedFlag,
	byte raim,

	byte sotdma,
	uint radioStatus)
	: AisPositionReport(isOwnShip, messageType, repeatIndicator, mmsi, lat, lon, cog, hdg, sog),
	IAisVesselReport
{
	/// <summary>
	/// Every field keeps the raw bits as read; posAcc and raim are cast to their enums by their
	/// properties.
	/// </summary>
	private readonly byte regionalReserved = regionalReserved;
	private readonly byte posAcc = posAcc;

	private readonly byte sec = sec;
	private readonly byte regionalReserved2 = regionalReserved2;
	private readonly byte csUnit = csUnit;
	private readonly byte displayFlag = displayFlag;
	private readonly byte dscFlag = dscFlag;
	private readonly byte bandFlag = bandFlag;
	private readonly byte msg22Flag = msg22Flag;
	private readonly byte assignedFlag = assignedFlag;
	private readonly byte raim = raim;

	private readonly byte sotdma = sotdma;
	private readonly uint radioStatus = radioStatus;

	char IAisVesselReport.Class => 'B';

	/// <summary>
	/// These reports carry no navigation status or rate of turn, so the interface gets fixed
	/// answers: null for rate of turn and a not-defined status.
	/// </summary>
	Angle? IAisVesselReport.RateOfTurn => default;

	AisNavigationStatus IAisVesselReport.Status => AisNavigationStatus.NotDefined;

	public byte RegionalReserved => regionalReserved;

	public AisPositionAccuracy PositionAccuracy => (AisPositionAccuracy)posAcc;

	/// <summary>
	/// UTC seconds, when the position was captured; or none of these values.
	/// </summary>
	public byte Sec => sec;

	public byte RegionalReserved2 => regionalReserved2;

	/// <summary>
	/// 0 = Class B SOTDMA unit, 1 = Class B “CS” unit.
	/// </summary>
	public byte CsUnit => csUnit;

	/// <summary>
	/// 0 = no display available; not supported; 1 = equipped with integrated display, displaying messages 12 and 14.
	/// </summary>
	public byte DisplayFlag => displayFlag;

	/// <summary>
	/// 0 = not equipped with DSC function; 1 = equipped with DSC function (dedicated or time-shared). 
	/// </summary>
	public byte DscFlag => dscFlag;

	/// <summary>
	/// 0 = capable of operating over upper 525 kHz band of the marine band; 1 = capable of operating over whole marine band. (Excluding 1 605 to 1 625 kHz);
	/// </summary>
	public byte BandFlag => bandFlag;

	/// <summary>
	/// 0 = no frequency management via Message 22; 1 = frequency management via Message 22.
	/// </summary>
	public byte Msg22Flag => msg22Flag;

	/// <summary>
	/// 0 = Station operating in autonomous and continuous mode (default); 1 = Station operating in assigned mode. 
	/// </summary>
	public byte AssignedFlag => assignedFlag;

	/// <summary>
	/// 0 = RAIM not in use (default); 1 = RAIM in use.
	/// </summary>
	public AisRaimStatus Raim => (AisRaimStatus)raim;

	public byte Sotdma => sotdma;

	/// <summary>
	/// for <seealso cref="AisRaimStatus.NotInUse"/>, see https://www.itu.int/rec/R-REC-M.1371-5-201402-I/en; Annex 8 (3.3.7)
	/// </summary>
	public uint RadioStatus => radioStatus;

	/// <summary>
	/// Line 1 ADT Specific - <seealso cref="AisPositionReportB"/>.
	/// </summary>
	/// <param name="isOwnShip">True if the sender of the message is own ship, else false.</param>
	/// <param name="bitReader">The Bit Data with a armoured and ready to read payload.</param>
	/// <returns>Created <seealso cref="AisPositionReportB"/></returns>
	internal static AisPositionReportB Read(bool isOwnShip, ref BitPlayer bitReader)
	{
		// Each read advances the reader, so fields must be read in wire order with exact widths.
		// The layout totals 168 bits: 38 header bits, 8 reserved, 10 speed, 1 accuracy, 28 and 27
		// for position, 12 course, 9 heading, 6 seconds, 2 reserved, seven 1-bit flags, 1 sotdma
		// bit and 19 radio status bits.
		var messageType = bitReader.Read<byte>(6);
		var repeatIndicator = bitReader.Read<byte>(2);
		var mmsi = bitReader.Read<uint>(30);

		// These 8 bits sit where the Class A layout holds navigation status and rate of turn, so
		// the interface supplies those two from constants.
		var regionalReserved = bitReader.Read<byte>(8);
		var sog = bitReader.Read<uint>(10);
		var posAcc = bitReader.Read<byte>(1);
		// Longitude and latitude are read as signed values so they can be negative.
		var lon = bitReader.ReadSigned(28);
		var lat = bitReader.ReadSigned(27);

		var cog = bitReader.Read<ushort>(12);
		var hdg = bitReader.Read<ushort>(9);
		var sec = bitReader.Read<byte>(6);
		var regionalReserved2 = bitReader.Read<byte>(2);
		var csUnit = bitReader.Read<byte>(1);
		var displayFlag = bitReader.Read<byte>(1);
		var dscFlag = bitReader.Read<byte>(1);
		var bandFlag = bitReader.Read<byte>(1);
		var msg22Flag = bitReader.Read<byte>(1);
		var assignedFlag = bitReader.Read<byte>(1);
		var raim = bitReader.Read<byte>(1);

		// This bit is kept apart from the 19 radio status bits rather than folded into them.
		var sotdma = bitReader.Read<byte>(1);
		var radioStatus = bitReader.Read<uint>(19);

		return new AisPositionReportB
		(
			isOwnShip,
			messageType,
			repeatIndicator,
			mmsi,

			regionalReserved,
			sog,
			posAcc,

			lon,
			lat,
			cog,
			hdg,

			sec,
			regionalReserved2,
			csUnit,
			displayFlag,
			dscFlag,
			bandFlag,
			msg22Flag,
			assignedFlag,
			raim,

			sotdma,
			radioStatus
		);
	}

	public override string ToString()
	{
		var stringBuilder = new StringBuilder();
		stringBuilder.Append("AisPositionReportB");
		stringBuilder.Append(" { ");
		// Follows the record text form "AisPositionReportB { ... }". The space before the closing
		// brace is added only when members were printed.
		if (PrintMembers(stringBuilder))
		{
			stringBuilder.Append(' ');
		}

		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Only the Class B fields are printed here. Shared fields come from the base, and the comma
	/// follows only when the base printed something.
	/// </summary>
	protected override bool PrintMembers(StringBuilder builder)
	{
		if (base.PrintMembers(builder))
		{
			builder.Append(", ");
		}
		builder.Append("RegionalReserved = ");
		builder.Append(RegionalReserved);
		builder.Append(", PositionAccuracy = ");
		builder.Append(PositionAccuracy);
		builder.Append(", Sec = ");
		builder.Append(Sec);
		builder.Append(", RegionalReserved2 = ");
		builder.Append(RegionalReserved2);
		builder.Append(", CsUnit = ");
		builder.Append(CsUnit);
		builder.Append(", DisplayFlag = ");
		builder.Append(DisplayFlag);
		builder.Append(", DscFlag = ");
		builder.Append(DscFlag);
		builder.Append(", BandFlag = ");
		builder.Append(BandFlag);
		builder.Append(", Msg22Flag = ");
		builder.Append(Msg22Flag);
		builder.Append(", AssignedFlag = ");
		builder.Append(AssignedFlag);
		builder.Append(", Raim = ");
		builder.Append(Raim);
		builder.Append(", Sotdma = ");
		builder.Append(Sotdma);
		builder.Append(", RadioStatus = ");
		builder.Append(RadioStatus);
		return true;
	}

	/// <summary>
	/// Must cover the same fields as Equals so that equal records hash equally. Overflow wraps
	/// under the default unchecked context.
	/// </summary>
	public override int GetHashCode()
	{
		var hashCode = base.GetHashCode();
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(regionalReserved);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(posAcc);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(sec);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(regionalReserved2);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(csUnit);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(displayFlag);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(dscFlag);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(bandFlag);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(msg22Flag);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(assignedFlag);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(raim);
		hashCode = hashCode * -1521134295 + EqualityComparer<byte>.Default.GetHashCode(sotdma);
		hashCode = hashCode * -1521134295 + EqualityComparer<uint>.Default.GetHashCode(radioStatus);
		return hashCode;
	}

	/// <summary>
	/// Declared virtual because the record is not sealed, so a derived record can extend equality.
	/// Relies on base.Equals returning false for null before other is dereferenced.
	/// </summary>
	public virtual bool Equals(AisPositionReportB? other) => ReferenceEquals(this, other) || (base.Equals(other) && EqualityComparer<byte>.Default.Equals(regionalReserved, other!.regionalReserved) && EqualityComparer<byte>.Default.Equals(posAcc, other.posAcc) && EqualityComparer<byte>.Default.Equals(sec, other.sec) && EqualityComparer<byte>.Default.Equals(regionalReserved2, other.regionalReserved2) && EqualityComparer<byte>.Default.Equals(csUnit, other.csUnit) && EqualityComparer<byte>.Default.Equals(displayFlag, other.displayFlag) && EqualityComparer<byte>.Default.Equals(dscFlag, other.dscFlag) && EqualityComparer<byte>.Default.Equals(bandFlag, other.bandFlag) && EqualityComparer<byte>.Default.Equals(msg22Flag, other.msg22Flag) && EqualityComparer<byte>.Default.Equals(assignedFlag, other.assignedFlag) && EqualityComparer<byte>.Default.Equals(raim, other.raim) && EqualityComparer<byte>.Default.Equals(sotdma, other.sotdma) && EqualityComparer<uint>.Default.Equals(radioStatus, other.radioStatus));
}
