namespace Barcodes.Postnet
{
	/// <summary>
	/// POSTNET (and PLANET, its inverse): each digit five bars, two full and three short in
	/// POSTNET, three full and two short in PLANET; a full frame bar at each end; the mod 10 check
	/// digit. Short bars stand on the baseline with the height ratio given.
	/// </summary>
	internal class Postnet : LinearEncoder
	{
		private static string[] fullBars = new string[]
		{
			"11000", "00011", "00101", "00110", "01001", "01010", "01100", "10001", "10010", "10100"
		};

		private bool planet;

		/// <summary>
		/// The short bars' height as a ratio of the full bars'.
		/// </summary>
		public float shortBarRatio = 0.4f;

		public Postnet(bool planet)
		{
			this.planet = planet;
			symbolType = planet ? 41 : 40;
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
		/// The digit that makes the sum of all digits a multiple of 10.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return appendWeightedCheck(codewordSeq, 1, 1);
		}

		public override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			string bits = "1";
			foreach (int value in codewordSeq)
			{
				bits += fullBars[value - '0'];
			}
			bits += "1";
			global::Bars.BarElement[] bars = new global::Bars.BarElement[bits.Length * 2 - 1];
			for (int i = 0; i < bits.Length; i++)
			{
				appendWidths(bars, i * 2, i < bits.Length - 1 ? "11" : "1");
				bool full = bits[i] == '1' ^ (planet && i > 0 && i < bits.Length - 1);
				if (!full)
				{
					bars[i * 2].setDescender(shortBarRatio);
				}
			}
			return bars;
		}

		public override global::Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
		{
			return null;
		}

		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			global::Bars.HumanReadableText[] texts = new global::Bars.HumanReadableText[] { new global::Bars.HumanReadableText() };
			texts[0].textStr = Codeword.CodewordConverter.convertToString(msgSeqVal);
			texts[0].distanceY = textDistance;
			return texts;
		}
	}
}
