using System.Collections;

namespace Barcode.Utilities
{
	/// <summary>
	/// A growing string of bits: assign appends the low bits of a value, highest first.
	/// </summary>
	internal class CodewordSink
	{
		private BitArray bits = new BitArray(0);
		private int length;

		public void assign(int value, int bitCount)
		{
			if (bits.Length < length + bitCount)
			{
				bits.Length = (length + bitCount) * 2;
			}
			for (int i = bitCount - 1; i >= 0; i--)
			{
				bits[length++] = ((value >> i) & 1) == 1;
			}
		}

		public int getLength()
		{
			return length;
		}

		public bool getBit(int index)
		{
			return bits[index];
		}
	}
}
