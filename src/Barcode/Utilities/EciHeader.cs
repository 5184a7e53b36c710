namespace Barcode.Utilities
{
	/// <summary>
	/// QR Code ECI header.
	/// </summary>
	internal class EciHeader
	{
		/// <summary>
		/// Writes mode 0111, then the assignment number: 0-127 in 8 bits, up to 16383 as 10 and 14
		/// bits, up to 999999 as 110 and 21 bits.
		/// </summary>
		internal static void getECICodewordSeq(CodewordSink sink, int value)
		{
			sink.assign(7, 4);
			if (value < 128)
			{
				sink.assign(value, 8);
			}
			else if (value < 16384)
			{
				sink.assign(0x8000 | value, 16);
			}
			else
			{
				sink.assign(0xC00000 | value, 24);
			}
		}
	}
}
