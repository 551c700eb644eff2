/*
 * Computes the checksum as the XOR of every byte or char in the content, so the order of input
 * does not change the result. Verify compares that value with either an integer or two hex digits
 * taken from the message.
 */
namespace Zalvedor.Nautical.Nmea;
public struct NmeaChecksum
{
	private byte _checksum;

	public static implicit operator byte(NmeaChecksum cs) => cs.Value;

	public byte Value => _checksum;

	/// <summary>
	/// The cast keeps only the low 8 bits of the char.
	/// </summary>
	public void Add(char c) => Add((byte)c);

	public void Add(byte b) => _checksum ^= b;

	public static byte Compute(ReadOnlySpan<byte> messageContent)
	{
		var checksum = default(NmeaChecksum);
		for (var i = 0; i < messageContent.Length; i++)
		{
			checksum.Add(messageContent[i]);
		}

		return checksum.Value;
	}

	public static byte Compute(ReadOnlySpan<char> messageContent)
	{
		var checksum = default(NmeaChecksum);
		for (var i = 0; i < messageContent.Length; i++)
		{
			checksum.Add(messageContent[i]);
		}

		return checksum.Value;
	}

	public static bool Verify(ReadOnlySpan<byte> messageContent, int checksum) => Compute(messageContent) == checksum;
	public static bool Verify(ReadOnlySpan<char> messageContent, int checksum) => Compute(messageContent) == checksum;

	/// <summary>
	/// Maps '0'–'9', 'A'–'F' and 'a'–'f' to 0–15 with no range check. For example, "4F" gives 4
	/// &lt;&lt; 4 | 15 = 79.
	/// </summary>
	private static int HexCharToByte(int c) => (byte)(c > '9' ? c > 'Z' ? c - 'a' + 10 : c - 'A' + 10 : c - '0');

	/// <summary>
	/// Reads the first two characters only, so a shorter span throws.
	/// </summary>
	private static int GetChecksum(ReadOnlySpan<byte> checksum) => HexCharToByte(checksum[0]) << 4 | HexCharToByte(checksum[1]);

	public static int GetChecksum(ReadOnlySpan<char> checksum) => HexCharToByte(checksum[0]) << 4 | HexCharToByte(checksum[1]);

	public static bool Verify(ReadOnlySpan<byte> messageContent, ReadOnlySpan<byte> checksumFromMessage)
		=> Verify(messageContent, GetChecksum(checksumFromMessage));

	public static bool Verify(ReadOnlySpan<char> messageContent, ReadOnlySpan<char> checksumFromMessage)
		=> Verify(messageContent, GetChecksum(checksumFromMessage));
}
