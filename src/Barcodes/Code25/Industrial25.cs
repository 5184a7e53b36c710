namespace Barcodes.Code25
{
	/// <summary>
	/// Industrial 2 of 5: each digit is five bars, two of them wide (width 2, drawn N times the
	/// narrow one), with narrow spaces; its own start and stop; the optional mod 10 check digit.
	/// </summary>
	internal class Industrial25 : LinearEncoder
	{
		/// <summary>
		/// Wide (1) and narrow (0) of the five elements of each digit, shared by the interleaved form.
		/// </summary>
		internal static string[] digitPatterns = new string[]
		{
			"00110", "10001", "01001", "11000", "00101", "10100", "01100", "00011", "10010", "01010"
		};

		public Industrial25()
		{
			symbolType = 31;
		}

		protected override bool validate(int aCharVal)
		{
			return aCharVal >= '0' && aCharVal <= '9';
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
		/// Weights 3 and 1 from the rightmost digit; the digit that makes the sum a multiple of 10.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return appendWeightedCheck(codewordSeq, 3, 1);
		}

		public override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			global::Bars.BarElement[] bars = new global::Bars.BarElement[6 + codewordSeq.Length * 10 + 5];
			int index = appendWidths(bars, 0, "212111");
			foreach (int value in codewordSeq)
			{
				string pattern = digitPatterns[value - '0'];
				for (int k = 0; k < 5; k++)
				{
					index = appendWidths(bars, index, (pattern[k] == '1' ? "2" : "1") + "1");
				}
			}
			appendWidths(bars, index, "21112");
			return bars;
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
			global::Bars.HumanReadableText[] texts = new global::Bars.HumanReadableText[] { new global::Bars.HumanReadableText() };
			texts[0].textStr = Codeword.CodewordConverter.convertToString(msgSeqVal);
			texts[0].distanceY = textDistance;
			return texts;
		}
	}
}
