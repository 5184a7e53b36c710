/*
 * Filters a codeword sequence through Gs1Message.filterFunctionCharacter, then accepts it only as
 * 12 values, SupplementaryFiveDigitCode, then 5 values. validate returns a copy of such a sequence
 * or null, and translate builds bar elements from the codewords' string form.
 */
using System;

namespace CodewordValidation
{
	internal class FixedLengthValidator : Barcode.Isbn.ModuleEncoderBase
	{
		private static int HEADINGDATALEN = 12;
		private static int SUPPLEMENTLEN = 5;

		public FixedLengthValidator()
		{
			symbolType = 12;
			isInnerSymbol = true;
		}

		public sealed override int[] validate(int[] srcValSeq)
		{
			srcValSeq = Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq, Gs1Parsing.Gs1Message.SupplementaryFiveDigitCode);
			int[] validatedSeq = null;

			// Exactly 12 + 1 + 5 = 18 entries are required; any other length leaves validatedSeq
			// null.
			if (srcValSeq.Length == HEADINGDATALEN + 1 + SUPPLEMENTLEN)
			{

				if (srcValSeq[HEADINGDATALEN] == Gs1Parsing.Gs1Message.SupplementaryFiveDigitCode)
				{
					validatedSeq = new int[HEADINGDATALEN + 1 + SUPPLEMENTLEN];
					Array.Copy(srcValSeq, 0, validatedSeq, 0, validatedSeq.Length);
				}
			}

			return validatedSeq;
		}

		public Bars.BarElement[] translate(int[] codewordSeq, int index)
		{
			return convert(Codeword.CodewordConverter.convertToString(codewordSeq));
		}
	}
}
