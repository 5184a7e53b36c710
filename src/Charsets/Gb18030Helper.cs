/*
 * Checks character values against two double-byte ranges and writes each value to a codeword sink
 * as a 13-bit compact number.
 */
namespace Charsets
{
	internal class Gb18030Helper
	{
		private static int baseValue = 0x91f;
		internal static bool AllInRange(int[] values)
		{
			for (int i = 0;i < values.Length;i++)
			{
				if (!IsTwoByteRange(values[i]))
				{
					return false;
				}
			}
			return true;
		}
		internal static bool IsTwoByteRange(int ch)
		{
			return (ch >= 0x8140 && ch <= 0x9ffc) || (ch >= 0xe040 && !(ch > 0xebbf));
		}
		/// <summary>
		/// Subtracts the range base, then packs high byte times 192 plus low byte: 0x8241 gives
		/// 0x0101, so 1*192+1 = 193; the top value 0xebbf gives 0x2a7f, 42*192+127 = 8191, the
		/// largest 13-bit number.
		/// </summary>
		private static int ToCompactValue(int ch)
		{
			int val = (ch > 0x9ffc)?(ch - 0xc140):(ch - 0x8140);
			return ((val >> 8) & 0xff) * 0xc0 + (val & 0xff);
		}
		internal static void EncodeSequence(int[] values, int offset, int length, global::Barcode.Utilities.CodewordSink sink)
		{
			for (int i = 0;i < length;i++)
			{
				sink.assign(ToCompactValue(values[offset + i]), 13);
			}
		}
	}
}
