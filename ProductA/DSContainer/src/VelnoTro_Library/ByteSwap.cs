/*
 * Reverses byte order. Unsigned 16- and 32-bit integers are handled by masking and shifting, and
 * floats and doubles by reversing the BitConverter bytes before converting back.
 */
using System;
using System.Text;

namespace VelnoTro_Library
{
	public class ByteSwap
	{

		public static UInt16 swap(UInt16 input)
		{

			// Swaps the high and low bytes, so 0x1234 becomes 0x3412.
			return (UInt16)(((UInt16)(input & 65280)) >> 8 |
			   ((UInt16)(input & 255)) << 8);

		}

		public static UInt32 swap(UInt32 input)
		{

			return (UInt32)(((UInt32)(input & (UInt32)4278190080)) >> 24 |
			   ((UInt32)(input & (UInt32)16711680)) >> 8 |
			   ((UInt32)(input & (UInt32)65280)) << 8 |
			   ((UInt32)(input & (UInt32)255)) << 24);

		}

		public static float swap(float input)
		{
			byte[] b = BitConverter.GetBytes(input);
			return BitConverter.ToSingle(new byte[] { b[3], b[2], b[1], b[0] }, 0);
		}
		public static double swap(double input)
		{
			byte[] b = BitConverter.GetBytes(input);
			return BitConverter.ToDouble(new byte[] { b[7], b[6], b[5], b[4], b[3], b[2], b[1], b[0] }, 0);
		}
	}
}
