namespace Barcodes.Code93
{
	/// <summary>
	/// Code 93: 47 characters of three bars and three spaces in nine modules, start and stop '*'
	/// and a termination bar. appendCheckC and appendCheckK append the check characters C and K.
	/// </summary>
	internal abstract class Code93Base : LinearEncoder
	{
		/// <summary>
		/// Values of the four shift characters ($) (%) (/) (+): above the text range, so the text
		/// leaves them out.
		/// </summary>
		internal const int ShiftBase = 0x10000;

		private const string characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

		private static string[] patterns = new string[]
		{
			"131112", "111213", "111312", "111411", "121113", "121212", "121311", "111114", "131211", "141111",
			"211113", "211212", "211311", "221112", "221211", "231111", "112113", "112212", "112311", "122112",
			"132111", "111123", "111222", "111321", "121122", "131121", "212112", "212211", "211122", "211221",
			"221121", "222111", "112122", "112221", "122121", "123111", "121131", "311112", "311211", "321111",
			"112131", "113121", "211131", "121221", "312111", "311121", "122211"
		};

		private const string startStop = "111141";

		private static int indexOf(int value)
		{
			if (value >= ShiftBase)
			{
				return value - ShiftBase;
			}
			return characters.IndexOf((char)value);
		}

		protected override bool validate(int aCharVal)
		{
			return aCharVal < 128 && characters.IndexOf((char)aCharVal) >= 0;
		}

		public override int[] validate(int[] srcValSeq)
		{
			return global::Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq);
		}

		public override int[] convertCodeword(global::Gs1Parsing.Gs1Message userInput)
		{
			return userInput.getValidMsgValSeq(isPrime: true);
		}

		/// <summary>
		/// Appends C: the character values weighted 1 to 20 from the right, repeating, mod 47.
		/// </summary>
		protected int[] appendCheckC(int[] codewordSeq)
		{
			return appendCheck(codewordSeq, 20);
		}

		/// <summary>
		/// Appends K: as C, over the data and C, with weights 1 to 15.
		/// </summary>
		protected int[] appendCheckK(int[] codewordSeq)
		{
			return appendCheck(codewordSeq, 15);
		}

		private static int[] appendCheck(int[] codewordSeq, int maxWeight)
		{
			int sum = 0;
			for (int i = 0; i < codewordSeq.Length; i++)
			{
				sum += indexOf(codewordSeq[codewordSeq.Length - 1 - i]) * (i % maxWeight + 1);
			}
			int check = sum % 47;
			return Codeword.CodewordConverter.appendChecksum(codewordSeq, check < characters.Length ? characters[check] : ShiftBase + check);
		}

		public override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			global::Bars.BarElement[] bars = new global::Bars.BarElement[(codewordSeq.Length + 2) * 6 + 1];
			int index = appendWidths(bars, 0, startStop);
			foreach (int value in codewordSeq)
			{
				index = appendWidths(bars, index, patterns[indexOf(value)]);
			}
			index = appendWidths(bars, index, startStop);
			appendWidths(bars, index, "1");
			return bars;
		}

		public override global::Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
		{
			return null;
		}
	}
}
