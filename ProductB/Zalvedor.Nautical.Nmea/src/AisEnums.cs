namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// The 6-bit message type of ITU-R M.1371; other values are kept as their number.
/// </summary>
public enum AisMessageType : byte
{
	PositionReportScheduled = 1,
	PositionReportAssigned = 2,
	PositionReportResponseToInterrogation = 3,
	BaseStationReport = 4,
	StaticAndVoyageRelatedData = 5,
	BinaryAddressedMessage = 6,
	BinaryAcknowledge = 7,
	BinaryBroadcastMessage = 8,
	StandardSarAircraftPositionReport = 9,
	UtcDateInquiry = 10,
	UtcDateResponse = 11,
	AddressedSafetyRelatedMessage = 12,
	SafetyRelatedAcknowledgement = 13,
	SafetyRelatedBroadcastMessage = 14,
	Interrogation = 15,
	AssignmentModeCommand = 16,
	DgnssBinaryBroadcastMessage = 17,
	StandardClassBPositionReport = 18,
	ExtendedClassBPositionReport = 19,
	DataLinkManagement = 20,
	AidToNavigationReport = 21,
	ChannelManagement = 22,
	GroupAssignmentCommand = 23,
	StaticDataReport = 24,
	SingleSlotBinaryMessage = 25,
	MultipleSlotBinaryMessage = 26,
	PositionReportForLongRangeApplications = 27
}

/// <summary>
/// Navigational status of a class A report (4 bits); Unknown is for a vessel not yet reported.
/// </summary>
public enum AisNavigationStatus
{
	Unknown = -1,
	UnderWayUsingEngine = 0,
	AtAnchor = 1,
	NotUnderCommand = 2,
	RestrictedManoeuverability = 3,
	ConstrainedByHerDraught = 4,
	Moored = 5,
	Aground = 6,
	EngagedInFishing = 7,
	UnderWaySailing = 8,
	ReservedForHsc = 9,
	ReservedForWig = 10,
	PowerDrivenVesselTowingAstern = 11,
	PowerDrivenVesselPushingAheadOrTowingAlongside = 12,
	Reserved = 13,
	AisSartActive = 14,
	NotDefined = 15
}

/// <summary>
/// Type of ship and cargo (8 bits); the first digit gives the kind, the second the cargo
/// category, so only the plain kinds are named.
/// </summary>
public enum AisVesselType : byte
{
	NotAvailable = 0,
	WingInGround = 20,
	Fishing = 30,
	Towing = 31,
	TowingLarge = 32,
	DredgingOrUnderwaterOps = 33,
	DivingOps = 34,
	MilitaryOps = 35,
	Sailing = 36,
	PleasureCraft = 37,
	HighSpeedCraft = 40,
	PilotVessel = 50,
	SearchAndRescueVessel = 51,
	Tug = 52,
	PortTender = 53,
	AntiPollutionEquipment = 54,
	LawEnforcement = 55,
	MedicalTransport = 58,
	NoncombatantShip = 59,
	Passenger = 60,
	Cargo = 70,
	Tanker = 80,
	Other = 90
}

/// <summary>
/// Type of aid to navigation in a type 21 report (5 bits).
/// </summary>
public enum AisNavaidType : byte
{
	NotSpecified = 0,
	ReferencePoint = 1,
	Racon = 2,
	FixedStructureOffShore = 3,
	Spare = 4,
	LightWithoutSectors = 5,
	LightWithSectors = 6,
	LeadingLightFront = 7,
	LeadingLightRear = 8,
	BeaconCardinalNorth = 9,
	BeaconCardinalEast = 10,
	BeaconCardinalSouth = 11,
	BeaconCardinalWest = 12,
	BeaconPortHand = 13,
	BeaconStarboardHand = 14,
	BeaconPreferredChannelPortHand = 15,
	BeaconPreferredChannelStarboardHand = 16,
	BeaconIsolatedDanger = 17,
	BeaconSafeWater = 18,
	BeaconSpecialMark = 19,
	CardinalMarkNorth = 20,
	CardinalMarkEast = 21,
	CardinalMarkSouth = 22,
	CardinalMarkWest = 23,
	PortHandMark = 24,
	StarboardHandMark = 25,
	PreferredChannelPortHand = 26,
	PreferredChannelStarboardHand = 27,
	IsolatedDanger = 28,
	SafeWater = 29,
	SpecialMark = 30,
	LightVessel = 31
}

public enum AisRaimStatus : byte
{
	NotInUse = 0,
	InUse = 1
}

/// <summary>
/// 1 is high accuracy (better than 10 m), 0 low.
/// </summary>
public enum AisPositionAccuracy : byte
{
	Low = 0,
	High = 1
}

/// <summary>
/// Type of electronic position fixing device (4 bits).
/// </summary>
public enum AisFixType : byte
{
	Undefined = 0,
	Gps = 1,
	Glonass = 2,
	CombinedGpsGlonass = 3,
	LoranC = 4,
	Chayka = 5,
	IntegratedNavigationSystem = 6,
	Surveyed = 7,
	Galileo = 8,
	InternalGnss = 15
}
