/*
 * Reads and writes bit fields from a byte span, most significant bit first, through one bit cursor
 * that every call advances. Read<T> copies the next N bits into a zeroed stack buffer,
 * right-aligned, and reinterprets that buffer as T. ReadSigned, ReadFlag and Read6BitChars are all
 * built on Read<T>. AssertBitsRead compares the cursor with an expected total.
 */
using System.Buffers.Binary;
using System.Runtime.InteropServices;

namespace Zalvedor.Nautical.Nmea;
internal ref struct BitPlayer
{
	private int _bitPos;
	private readonly Span<byte> _bytes;

	public int Position
	{
		get => _bitPos;
		set => _bitPos = value;
	}
	private int BytePosition => _bitPos / 8;
	private int BitPositionInByte => _bitPos % 8;
	private int BitShift => 7 - BitPositionInByte;
	private int BitMask => 1 << BitShift;

	public BitPlayer(Span<byte> bytes) : this()
	{
		this._bytes = bytes;
	}

	public void WriteBit(byte bit)
	{
		bit &= 1;
		// The bit is ORed in, so writing 0 never clears a bit that is already set in the span.
		_bytes[BytePosition] |= (byte)(bit << BitShift);
		_bitPos++;
	}

	private int EnsureEnoughBits<T>(int bits) where T : unmanaged
	{
		var size = Marshal.SizeOf<T>();
		if (bits > size * 8)
			throw new InvalidOperationException($"Can't read {bits} bits into a {typeof(T)}");
		return size;
	}

	public int ReadSigned(int bits)
	{
		byte signBit = Read<byte>(1);
		var value = Read<int>(bits - 1);
		if (signBit == 0)
			return value;
		// Sign-extends the value: for 6 bits 101010, the value is 01010 = 10 and the mask is 31,
		// so ~mask fills bits 5 and up, giving -22.
		int mask = (1 << bits - 1) - 1;
		return value | ~mask;
	}

	public T Read<T>(int bits) where T : unmanaged
	{
		int size = EnsureEnoughBits<T>(bits);

		Span<byte> buffer = stackalloc byte[size];
		// The count of leading pad bits: Read<byte>(6) gives remainder 2, so the first bit read
		// lands at bit 5. On little-endian hosts the byte offset is mirrored so the most
		// significant byte goes last.
		var remainder = size * 8 - bits;
		for (var i = 0; i < bits; i++)
		{
			var bit = CurrentBit();
			_bitPos++;
			var offset = remainder / 8;
			if (BitConverter.IsLittleEndian)
				offset = size - 1 - offset;
			var shift = 8 - remainder % 8;
			buffer[offset] |= (byte)((bit & 1) << shift - 1);
			remainder++;
		}
		return MemoryMarshal.Read<T>(buffer);
	}

	private byte CurrentBit() => (byte)((_bytes[BytePosition] >> (BitShift)) & 1);

	internal string Read6BitChars(int nChars)
	{
		Span<char> chars = stackalloc char[nChars];
		for (int i = 0; i < nChars; i++)
		{
			byte b = Read<byte>(6);
			// Values 0–31 map to 64–95 and 32–63 stay as they are, so value 0 becomes '@'.
			// Trailing '@' characters and trailing whitespace are trimmed next.
			chars[i] = (char)(b < 32 ? b + 64 : b);
		}
		chars = chars.TrimEnd('@');
		chars = chars.TrimEnd();
		return chars.ToString();
	}

	public void AssertBitsRead(int nBits)
	{
		// This compares the absolute cursor, so it only counts bits read when the cursor started
		// at 0.
		if (_bitPos != nBits)
			throw new InvalidDataException($"Expected {nBits} bits, read {_bitPos}");
	}

	internal bool ReadFlag() => Read<byte>(1) == 1;
}
