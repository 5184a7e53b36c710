namespace Barcodes.Code93
{
	internal class Code932 : aq
	{
		public Code932()
		{
			hg = 35;
			hw = aa.ak.hf;
		}

		public sealed override int[] appendCheckSum(int[] codewordSeq)
		{
			int[] array = jz(codewordSeq);
			return jy(array);
		}

		public override global::ag.HumanReadableInfo[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			// Whether check values appear in the text is decided by ht, not by hasChecksum.
			if (ht)
			{
				msgSeqVal = appendCheckSum(msgSeqVal);
			}
			global::ag.HumanReadableInfo[] array = new global::ag.HumanReadableInfo[1]
			{
				new global::ag.HumanReadableInfo()
			};
			array[0].textStr = f.TextConverter.convertToString(msgSeqVal);
			array[0].distanceY = hu;
			return array;
		}
	}
}
