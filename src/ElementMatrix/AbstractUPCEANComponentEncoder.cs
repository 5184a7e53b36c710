namespace ElementMatrix
{
	/// <summary>
	/// Base of the RSS encoders that carry a GTIN: 13 digits, the check digit implied (the reader
	/// computes it) and shown in the text after the AI (01).
	/// </summary>
	internal abstract class AbstractUPCEANComponentEncoder : LinearEncoder
	{
		protected override bool validate(int aCharVal)
		{
			return aCharVal >= '0' && aCharVal <= '9';
		}

		public override int[] validate(int[] srcValSeq)
		{
			srcValSeq = Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq);
			return srcValSeq.Length == 13 ? srcValSeq : null;
		}

		public override int[] convertCodeword(Gs1Parsing.Gs1Message userInput)
		{
			return userInput.getValidMsgValSeq(isPrime: true);
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return codewordSeq;
		}

		public override Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
		{
			return null;
		}

		public override Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			Bars.HumanReadableText[] texts = new Bars.HumanReadableText[] { new Bars.HumanReadableText() };
			texts[0].textStr = "(01)" + Codeword.CodewordConverter.convertToString(appendWeightedCheck(msgSeqVal, 3, 1));
			texts[0].distanceY = textDistance;
			return texts;
		}
	}
}
