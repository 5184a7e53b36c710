namespace Barcodes.Code25
{
	/// <summary>
	/// Identcode: 11 digits and a check digit with weights 4 and 9, interleaved; the text grouped
	/// as 12.345 678.901 2.
	/// </summary>
	internal class Identcode : Interleaved25
	{
		public Identcode()
		{
			symbolType = 34;
		}

		public override int[] validate(int[] srcValSeq)
		{
			srcValSeq = base.validate(srcValSeq);
			return srcValSeq.Length == 11 ? srcValSeq : null;
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return appendWeightedCheck(codewordSeq, 4, 9);
		}

		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			global::Bars.HumanReadableText[] texts = base.convertToHRI(appendCheckSum(msgSeqVal), false);
			texts[0].textStr = texts[0].textStr.Insert(11, " ").Insert(8, ".").Insert(5, " ").Insert(2, ".");
			return texts;
		}
	}
}
