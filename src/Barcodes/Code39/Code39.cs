namespace Barcodes.Code39
{
	/// <summary>
	/// Code 39: each character is five bars and four spaces, three of them wide (width 2, drawn N
	/// times the narrow one); start and stop '*', a gap between characters, and the optional mod 43
	/// check character.
	/// </summary>
	internal class Code39 : LinearEncoder
	{
		private const string characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

		/// <summary>
		/// Wide (1) and narrow (0) elements, bar first, in the order of characters; then '*'.
		/// </summary>
		private static string[] patterns = new string[]
		{
			"000110100", "100100001", "001100001", "101100000", "000110001", "100110000", "001110000", "000100101", "100100100", "001100100",
			"100001001", "001001001", "101001000", "000011001", "100011000", "001011000", "000001101", "100001100", "001001100", "000011100",
			"100000011", "001000011", "101000010", "000010011", "100010010", "001010010", "000000111", "100000110", "001000110", "000010110",
			"110000001", "011000001", "111000000", "010010001", "110010000", "011010000", "010000101", "110000100", "011000100", "010101000",
			"010100010", "010001010", "000101010", "010010100"
		};

		/// <summary>
		/// Whether the text shows the start and stop characters.
		/// </summary>
		public bool showStartStop = true;

		public Code39()
		{
			symbolType = 30;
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
		/// The sum of the characters' values mod 43, as a character.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int sum = 0;
			foreach (int value in codewordSeq)
			{
				sum += characters.IndexOf((char)value);
			}
			return Codeword.CodewordConverter.appendChecksum(codewordSeq, characters[sum % 43]);
		}

		public override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			global::Bars.BarElement[] bars = new global::Bars.BarElement[(codewordSeq.Length + 2) * 9];
			int index = appendCharacter(bars, 0, patterns[43]);
			foreach (int value in codewordSeq)
			{
				index = appendCharacter(bars, index, patterns[characters.IndexOf((char)value)]);
			}
			appendCharacter(bars, index, patterns[43]);
			bars[bars.Length - 1].setInterval(false);
			return bars;
		}

		/// <summary>
		/// A character's nine elements; the gap between characters follows its last bar.
		/// </summary>
		private static int appendCharacter(global::Bars.BarElement[] bars, int index, string pattern)
		{
			index = appendWidths(bars, index, pattern.Replace('1', '2').Replace('0', '1'));
			bars[index - 1].setInterval(true);
			return index;
		}

		public override global::Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
		{
			return null;
		}

		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			if (hasChecksum && showCheckSumInText)
			{
				msgSeqVal = appendCheckSum(msgSeqVal);
			}
			string text = Codeword.CodewordConverter.convertToString(msgSeqVal);
			global::Bars.HumanReadableText[] texts = new global::Bars.HumanReadableText[] { new global::Bars.HumanReadableText() };
			texts[0].textStr = showStartStop ? "*" + text + "*" : text;
			texts[0].distanceY = textDistance;
			return texts;
		}
	}
}
