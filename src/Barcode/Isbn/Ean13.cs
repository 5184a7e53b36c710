/*
 * Reuses the EAN-8 encoder for seven digits followed by a five-digit add-on. Only validate is
 * overridden, and the extra translate overload converts the codewords to a string and passes it to
 * convert.
 */
using global::System;

namespace Barcode.Isbn
{
	internal class Ean13 : Ean8
	{
		private static int primaryLength = 7;

		private static int supplementLength = 5;

		public Ean13()
		{
			symbolType = 9;
			isInnerSymbol = true;
		}

		/// <summary>
		/// Accepts exactly 13 values: seven digits, the separator value 2752514 at position 7, then
		/// five add-on digits.
		/// </summary>
		public sealed override int[] validate(int[] srcValSeq)
		{
			srcValSeq = global::Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq, global::Gs1Parsing.Gs1Message.SupplementaryFiveDigitCode);
			int[] valSeq = null;
			// Both the total length and the separator position must match. Otherwise valSeq stays
			// null, the same rejection signal that Ean8.validate returns.
			if (srcValSeq.Length == primaryLength + 1 + supplementLength && srcValSeq[primaryLength] == global::Gs1Parsing.Gs1Message.SupplementaryFiveDigitCode)
			{
				valSeq = new int[primaryLength + 1 + supplementLength];
				global::System.Array.Copy(srcValSeq, 0, valSeq, 0, valSeq.Length);
			}
			return valSeq;
		}

		public global::Bars.BarElement[] translate(int[] codewordSeq, int index)
		{
			return convert(Codeword.CodewordConverter.convertToString(codewordSeq));
		}
	}
}
