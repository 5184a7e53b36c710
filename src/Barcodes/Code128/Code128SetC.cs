namespace Barcodes.Code128
{
	/// <summary>
	/// Code 128 character set C, which packs two decimal digits into each codeword.
	/// </summary>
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
		/// An odd-length digit run gets a trailing '0' so every digit has a partner, e.g. "123"
		/// becomes "1230".
		/// </summary>
		public sealed override int[] validate(int[] srcValSeq)
		{
			int[] array = global::Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq);
			int[] array2 = array;
			if (array.Length % 2 != 0)
			{
				array2 = new int[array.Length + 1];
				global::System.Array.Copy(array, 0, array2, 0, array.Length);
				array2[array.Length] = 48;
			}
			return array2;
		}

		public sealed override int[] convertCodeword(global::Gs1Parsing.Gs1Message userInput)
		{
			int[] validMsgValSeq = userInput.getValidMsgValSeq(isPrime: true);
			// One slot per digit pair plus a leading slot for 105; five digits give 3 + 1 = 4
			// slots.
			int[] array = new int[(validMsgValSeq.Length + 1) / 2 + 1];
			array[0] = 105;
			for (int i = 0; i < validMsgValSeq.Length; i += 2)
			{
				int num2 = validMsgValSeq[i] - 48;
				int num3 = 0;
				if (i + 1 < validMsgValSeq.Length)
				{
					num3 = validMsgValSeq[i + 1] - 48;
				}
				// Two digits form one codeword, e.g. '4','7' gives 47.
				array[i / 2 + 1] = num2 * 10 + num3;
			}
			return array;
		}
	}
}
