namespace Barcodes.Code93
{
	internal class Code932 : aq
	{
		public Code932()
		{
			symbolType = 35;
			outputColor = LinearEncoder.hf;
		}

		public sealed override int[] appendCheckSum(int[] codewordSeq)
		{
			int[] array = jz(codewordSeq);
			return jy(array);
		}

		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			// Whether check values appear in the text is decided by ht, not by hasChecksum.
			if (ht)
			{
				msgSeqVal = appendCheckSum(msgSeqVal);
			}
			global::Bars.HumanReadableText[] array = new global::Bars.HumanReadableText[1]
			{
				new global::Bars.HumanReadableText()
			};
			array[0].textStr = Codeword.CodewordConverter.convertToString(msgSeqVal);
			array[0].distanceY = hu;
			return array;
		}
	}
}
