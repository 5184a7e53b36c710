/*
 * Handles digit-only data by packing two digits into each codeword after a leading start value of
 * 105.
 */
namespace Barcodes.Code128
{
	internal class Code128SetC : Code128
	{
		public Code128SetC()
		{
			symbolType = 25;
		}

		protected override bool validate(int aCharVal)
		{
			if (aCharVal < 48 || aCharVal > 57)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// An odd number of digits gets a trailing '0' (48), so "123" becomes "1230" and every
		/// digit has a partner.
		/// </summary>
		public sealed override int[] validate(int[] srcValSeq)
		{
			int[] values = global::Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq);
			int[] digits = values;
			if (values.Length % 2 != 0)
			{
				digits = new int[values.Length + 1];
				global::System.Array.Copy(values, 0, digits, 0, values.Length);
				digits[values.Length] = 48;
			}
			return digits;
		}

		public sealed override int[] convertCodeword(global::Gs1Parsing.Gs1Message userInput)
		{
			int[] digits = userInput.getValidMsgValSeq(isPrime: true);
			// One slot for the start value plus one per digit pair, rounded up: 3 digits need (3 +
			// 1) / 2 + 1 = 3 slots.
			int[] codewords = new int[(digits.Length + 1) / 2 + 1];
			codewords[0] = 105;
			for (int i = 0; i < digits.Length; i += 2)
			{
				int high = digits[i] - 48;
				int low = 0;
				if (i + 1 < digits.Length)
				{
					low = digits[i + 1] - 48;
				}
				// Digits "1234" give codewords 105, 12, 34; an unpaired last digit becomes the
				// tens place with a units digit of 0.
				codewords[i / 2 + 1] = high * 10 + low;
			}
			return codewords;
		}
	}
}
