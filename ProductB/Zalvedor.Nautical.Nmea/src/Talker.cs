/*
 * Derives the talker id from a sentence identifier and maps it to a readable description of the
 * source. TalkerId takes the first character when the identifier starts with 'P' and the first two
 * otherwise. Describe then returns "Proprietary" for 'P' and "Unknown" for anything shorter than
 * two characters, and passes every other id to the lookup switch. The NmeaMessage extensions run
 * the same path on the message's Identifier, so "GPGGA" yields "GP" and then "Global Positioning
 * System receiver", while "PXABC" yields "P" and then "Proprietary".
 */
namespace Zalvedor.Nautical.Nmea
{
    using System;

    /// <summary>
    /// Holds only static members, so the two methods taking NmeaMessage can be called as extension
    /// methods on a message.
    /// </summary>
    public static class Talker
    {
        /// <summary>
        /// 2 [3]letter id
        /// Note: $P identifies a proprietary sentence. After the identifier is the manufacturer’s mnemonic.
        ///       This identification format provides for an unlimited number of proprietary (that is, device or installation-dependent)
        ///       sentence formats, since manufacturers may create coded messages as needed. A more complete list of manufacturers’ codes
        ///       is normally published with the standard or available from the NMEA club. 
        /// </summary>
        public static ReadOnlySpan<char> TalkerId(this NmeaMessage message) => TalkerId(message.Identifier);

        /// <summary>
        /// textual representation of the Identifier or the <see cref="TalkerId"/>
        /// </summary>
        public static string TalkerDescription(this NmeaMessage message) => Describe(TalkerId(message));

        /// <summary>
        /// Reads identifier[0] without a length check, so an empty identifier throws
        /// IndexOutOfRangeException. A one-character identifier not starting with 'P' throws on the
        /// two-character slice. The returned span is a slice of the identifier, not a copy.
        /// </summary>
        public static ReadOnlySpan<char> TalkerId(ReadOnlySpan<char> identifier) =>
            identifier[0] == 'P' ? identifier[..1] : identifier[..2]; // P or xx

        /// <summary>
        /// Tests for 'P' before checking length, so a lone 'P' reads as proprietary while any other
        /// single character returns "Unknown" without reaching the switch. Only the first two
        /// characters of a longer id are looked at, and an empty id throws on talkerId[0].
        /// </summary>
        public static string Describe(ReadOnlySpan<char> talkerId) =>
            talkerId[0] == 'P' 
                ? "Proprietary" 
                : talkerId.Length < 2 
                    ? "Unknown" 
                    : DescribeTalker(talkerId[0], talkerId[1]);

        /// <summary>
        /// Only Describe calls this, and Describe has already handled 'P', so 'P' never arrives
        /// here. The switch selects on the first character, and each case's when-guard tests the
        /// second; guards are tried in order. A first character whose guards all fail continues
        /// down to default. Matching is case-sensitive, so "gp" returns "Unknown (gp)".
        /// </summary>
        private static string DescribeTalker(char first, char second)
        {
            switch (first)
            {
                // The 'A' cases cover only the second letters listed. An id such as "AC" matches
                // none of these guards and ends at the default, "Unknown (AC)".
                case 'A' when second == 'B':
                    return "Independent AIS Base Station";
                case 'A' when second == 'D':
                    return "Dependent AIS Base Station";
                case 'A' when second == 'G':
                    return "Autopilot - General";
                case 'A' when second == 'I':
                    return "Mobile AIS Station";
                case 'A' when second == 'N':
                    return "AIS Aid to Navigation";
                case 'A' when second == 'P':
                    return "Autopilot - Magnetic";
                case 'A' when second == 'R':
                    return "AIS Receiving Station";
                case 'A' when second == 'T':
                    return "AIS Transmitting Station";
                case 'A' when second == 'X':
                    return "AIS Simplex Repeater";
                // "BD" here and "GB" further down return the same text, so a description cannot be
                // mapped back to a single talker id.
                case 'B' when second == 'D':
                    return "BeiDou (China)";
                case 'B' when second == 'I':
                    return "Bilge System";
                case 'B' when second == 'N':
                    return "Bridge navigational watch alarm system";
                // The 'C' group includes several ids whose text is marked obsolete; they are still
                // matched and described like any other.
                case 'C' when second == 'A':
                    return "Central Alarm";
                case 'C' when second == 'C':
                    return "Computer - Programmed Calculator (obsolete)";
                case 'C' when second == 'D':
                    return "Communications - Digital Selective Calling (DSC)";
                case 'C' when second == 'M':
                    return "Computer - Memory Data (obsolete)";
                case 'C' when second == 'R':
                    return "Data Receiver";
                case 'C' when second == 'S':
                    return "Communications - Satellite";
                case 'C' when second == 'T':
                    return "Communications - Radio-Telephone (MF/HF)";
                case 'C' when second == 'V':
                    return "Communications - Radio-Telephone (VHF)";
                case 'C' when second == 'X':
                    return "Communications - Scanning Receiver";
                case 'D' when second == 'E':
                    return "DECCA Navigation (obsolete)";
                case 'D' when second == 'F':
                    return "Direction Finder";
                // "DM" and "VM" below also share one description.
                case 'D' when second == 'M':
                    return "Velocity Sensor, Speed Log, Water, Magnetic";
                case 'D' when second == 'P':
                    return "Dynamic Position";
                case 'D' when second == 'U':
                    return "Duplex repeater station";
                case 'E' when second == 'C':
                    return "Electronic Chart Display & Information System (ECDIS)";
                case 'E' when second == 'P':
                    return "Emergency Position Indicating Beacon (EPIRB)";
                case 'E' when second == 'R':
                    return "Engine Room Monitoring Systems";
                case 'F' when second == 'D':
                    return "Fire Door";
                case 'F' when second == 'S':
                    return "Fire Sprinkler";
                // Every 'G' id with a second letter outside the listed guards, such as "GZ",
                // reaches default.
                case 'G' when second == 'A':
                    return "Galileo Positioning System";
                case 'G' when second == 'B':
                    return "BeiDou (China)";
                case 'G' when second == 'I':
                    return "NavIC, IRNSS (India)";
                // These four ids are listed explicitly but produce the same text default would,
                // built from both characters, for example "Unknown (GK)".
                case 'G' when second == 'J':
                case 'G' when second == 'K':
                case 'G' when second == 'M':
                case 'G' when second == 'O':
                    return $"Unknown ({first}{second})";
                case 'G' when second == 'L':
                    return "GLONASS, according to IEIC 61162-1";
                case 'G' when second == 'N':
                    return "Combination of multiple satellite systems (NMEA 1083)";
                case 'G' when second == 'P':
                    return "Global Positioning System receiver";
                // "GQ" and "QZ" return identical text.
                case 'G' when second == 'Q':
                    return "QZSS regional GPS augmentation system (Japan)";
                // Each 'H' id needs one of the five listed second letters; "HA", for instance,
                // falls to default.
                case 'H' when second == 'C':
                    return "Heading - Magnetic Compass";
                case 'H' when second == 'D':
                    return "Hull Door";
                case 'H' when second == 'E':
                    return "Heading - North Seeking Gyro";
                case 'H' when second == 'F':
                    return "Heading - Fluxgate";
                case 'H' when second == 'N':
                    return "Heading - Non North Seeking Gyro";
                case 'H' when second == 'S':
                    return "Hull Stress";
                case 'I' when second == 'I':
                    return "Integrated Instrumentation";
                case 'I' when second == 'N':
                    return "Integrated Navigation";
                // The 'J' block covers second letters 'A' through 'H' one by one; any other 'J'
                // id, such as "JZ", reaches default.
                case 'J' when second == 'A':
                    return "Alarm and Monitoring";
                case 'J' when second == 'B':
                    return "Water Monitoring";
                case 'J' when second == 'C':
                    return "Power Management";
                case 'J' when second == 'D':
                    return "Propulsion Control";
                case 'J' when second == 'E':
                    return "Engine Control";
                case 'J' when second == 'F':
                    return "Propulsion Boiler";
                case 'J' when second == 'G':
                    return "Aux Boiler";
                case 'J' when second == 'H':
                    return "Engine Governor";
                case 'L' when second == 'A':
                    return "Loran A (obsolete)";
                case 'L' when second == 'C':
                    return "Loran C (obsolete)";
                case 'M' when second == 'P':
                    return "Microwave Positioning System (obsolete)";
                case 'M' when second == 'X':
                    return "Multiplexer";
                case 'N' when second == 'L':
                    return "Navigation light controller";
                case 'O' when second == 'M':
                    return "OMEGA Navigation System (obsolete)";
                case 'O' when second == 'S':
                    return "Distress Alarm System (obsolete)";
                case 'Q' when second == 'Z':
                    return "QZSS regional GPS augmentation system (Japan)";
                // As in every other group, each 'R' and 'S' id needs an exact second letter; there
                // is no fallback within the group.
                case 'R' when second == 'A':
                    return "RADAR and/or ARPA";
                case 'R' when second == 'B':
                    return "Record Book";
                case 'R' when second == 'C':
                    return "Propulsion Machinery";
                case 'R' when second == 'I':
                    return "Rudder Angle Indicator";
                case 'S' when second == 'A':
                    return "Physical Shore AUS Station";
                case 'S' when second == 'D':
                    return "Depth Sounder";
                case 'S' when second == 'G':
                    return "Steering Gear";
                case 'S' when second == 'N':
                    return "Electronic Positioning System, other/general";
                case 'S' when second == 'S':
                    return "Scanning Sounder";
                case 'T' when second == 'C':
                    return "Track Control";
                case 'T' when second == 'I':
                    return "Turn Rate Indicator";
                case 'T' when second == 'R':
                    return "TRANSIT Navigation System";
                // This case has no guard, so every id starting with 'U' returns "User Configured"
                // whatever its second character; "U0" and "UZ" give the same result. It is the
                // only first letter handled this way.
                case 'U':
                    return "User Configured";
                // The 'V' group splits into several ids that share the "VHF Data Exchange System"
                // prefix and a set of velocity sensor ids, each matched on its own letter.
                case 'V' when second == 'A':
                    return "Microprocessor controller";
                case 'V' when second == 'D':
                    return "VHF Data Exchange System (VDES), ASM";
                case 'V' when second == 'L':
                    return "Velocity Sensor, Doppler, other/general";
                case 'V' when second == 'M':
                    return "Velocity Sensor, Speed Log, Water, Magnetic";
                case 'V' when second == 'R':
                    return "Voyage Data recorder";
                case 'V' when second == 'S':
                    return "VHF Data Exchange System (VDES), Satellite";
                case 'V' when second == 'T':
                    return "VHF Data Exchange System (VDES), Terrestrial";
                case 'V' when second == 'W':
                    return "Velocity Sensor, Speed Log, Water, Mechanical";
                case 'W' when second == 'D':
                    return "Watertight Door";
                case 'W' when second == 'I':
                    return "Weather Instruments";
                case 'W' when second == 'L':
                    return "Water Level";
                case 'Y' when second == 'C':
                    return "Transducer - Temperature (obsolete)";
                case 'Y' when second == 'D':
                    return "Transducer - Displacement, Angular or Linear (obsolete)";
                // Like the 'G' group above, these 'Y' ids return default-style text such as
                // "Unknown (YE)". Each guard tests a distinct letter, so their position ahead of
                // the named 'Y' cases does not change any result.
                case 'Y' when second == 'E':
                case 'Y' when second == 'Q':
                case 'Y' when second == 'S':
                case 'Y' when second == 'U':
                case 'Y' when second == 'W':
                    return $"Unknown ({first}{second})";
                case 'Y' when second == 'F':
                    return "Transducer - Frequency (obsolete)";
                case 'Y' when second == 'L':
                    return "Transducer - Level (obsolete)";
                case 'Y' when second == 'P':
                    return "Transducer - Pressure (obsolete)";
                case 'Y' when second == 'R':
                    return "Transducer - Flow Rate (obsolete)";
                case 'Y' when second == 'T':
                    return "Transducer - Tachometer (obsolete)";
                case 'Y' when second == 'V':
                    return "Transducer - Volume (obsolete)";
                case 'Y' when second == 'X':
                    return "Transducer";
                // The 'Z' ids cover four second letters; others, such as "ZB", go to default.
                case 'Z' when second == 'A':
                    return "Timekeeper - Atomic Clock";
                case 'Z' when second == 'C':
                    return "Timekeeper - Chronometer";
                case 'Z' when second == 'Q':
                    return "Timekeeper - Quartz";
                case 'Z' when second == 'V':
                    return "Timekeeper - Radio Update, WWV or WWVH";
                // Catches every first letter without a case of its own, such as 'K' or 'X', and
                // every unmatched guard. It embeds both characters so the raw id stays visible in
                // the text.
                default:
                    return $"Unknown ({first}{second})";
            }
        }
    }
}
