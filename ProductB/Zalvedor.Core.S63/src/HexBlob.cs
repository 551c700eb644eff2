/*
 * Holds exactly 8 bytes inline in a fixed buffer, built either from 16 hex characters or from 8
 * raw bytes, and writes them back as hex text or copies them out. Each member that touches the
 * buffer pins it with fixed and wraps it in an 8-byte span before reading or writing. Because this
 * is a struct, each copy carries its own 8 bytes. Equality compares those bytes, and the hash is
 * their big-endian 64-bit value.
 */
using System;
using System.Buffers.Binary;

namespace Zalvedor.Core.S63
{
    public struct HexBlob : IEquatable<HexBlob>
    {
        private const int CHAR_SIZE = 16;
        private unsafe fixed byte _bytes[8];

        unsafe private static Span<byte> ObtainSpan(byte* bytes)
        {
            return new Span<byte>(bytes, 8);
        }
        /// <summary>
        /// Two hex characters per byte, so 16 characters fill the 8-byte buffer.
        /// </summary>
        unsafe public HexBlob(ReadOnlySpan<char> hex)
        {
            if (hex.Length != CHAR_SIZE)
            {
                throw new ArgumentException();
            }

            fixed (byte* bytesPtr = _bytes)
            {
                Span<byte> span = ObtainSpan(bytesPtr);
                hex.GetHexAsBytes(span);
            }
        }

        /// <summary>
        /// Takes raw bytes rather than hex text and is exposed through FromRawBytes. The element
        /// type of the span keeps it apart from the public hex constructor.
        /// </summary>
        unsafe private HexBlob(ReadOnlySpan<byte> bytes)
        {
            if (bytes.Length != 8)
            {
                throw new ArgumentException();
            }

            fixed (byte* bytesPtr = _bytes)
            {
                Span<byte> span = ObtainSpan(bytesPtr);
                bytes.
#pragma warning disable 0618
                    CopyTo
#pragma warning restore 0618
                    (span);
            }
        }
        public static HexBlob FromRawBytes(ReadOnlySpan<byte> bytes)
        {
            return new HexBlob(bytes);
        }
        /// <summary>
        /// Lets hex text be passed wherever a HexBlob is expected; text that isn't 16 characters
        /// throws ArgumentException.
        /// </summary>
        public static implicit operator HexBlob(ReadOnlySpan<char> hex)
        {
            return new HexBlob(hex);
        }
        unsafe internal bool SequenceEqual(ReadOnlySpan<byte> other)
        {
            fixed (byte* bytesPtr = _bytes)
            {
                return ObtainSpan(bytesPtr).SequenceEqual(other);
            }
        }
        /// <summary>
        /// Span CopyTo throws if dest holds fewer than 8 bytes.
        /// </summary>
        unsafe internal void CopyTo(Span<byte> dest)
        {
            fixed (byte* bytesPtr = _bytes)
            {
                ObtainSpan(bytesPtr).
#pragma warning disable 0618
                    CopyTo
#pragma warning restore 0618
                    (dest);
            }
        }

        /// <summary>
        /// Both overloads write the same hex text: as ASCII bytes, which CellPermit.WriteTo needs,
        /// or as chars, which ToString needs.
        /// </summary>
        unsafe internal void WriteHexChars(Span<byte> dest)
        {
            fixed (byte* bytesPtr = _bytes)
            {
                ObtainSpan(bytesPtr).GetBytesAsHex(dest);
            }
        }

        unsafe internal void WriteHexChars(Span<char> dest)
        {
            fixed (byte* bytesPtr = _bytes)
            {
                ObtainSpan(bytesPtr).GetBytesAsHex(dest);
            }
        }

        unsafe public override string ToString()
        {
            Span<char> chars = stackalloc char[CHAR_SIZE];
            WriteHexChars(chars);
            fixed (char* charsPtr = &chars.GetPinnableReference())
            {
                return new string(charsPtr, 0, CHAR_SIZE);
            }
        }
        public override bool Equals(object obj)
        {
            if (obj is HexBlob)
            {
                HexBlob blob = (HexBlob)obj;
                return Equals(blob);
            }
            return false;
        }
        unsafe public bool Equals(HexBlob other)
        {
            fixed (byte* bytesPtr = _bytes)
            {
                Span<byte> span = ObtainSpan(bytesPtr);
                // Compares this blob's bytes with the other's; they are equal only when all 8
                // bytes match in order.
                return other.SequenceEqual(span);
            }
        }
        unsafe public override int GetHashCode()
        {
            fixed (byte* bytesPtr = _bytes)
            {
                return BinaryPrimitives.ReadUInt64BigEndian(ObtainSpan(bytesPtr)).GetHashCode();
            }
        }
        public static bool operator ==(HexBlob left, HexBlob right)
        {
            return left.Equals(right);
        }
        public static bool operator !=(HexBlob left, HexBlob right)
        {
            return !(left == right);
        }
    }
}
