namespace Barcodes.Code25
{
	/// <summary>
	/// ITF-14: 13 digits and the GTIN check digit, interleaved.
	/// </summary>
	internal class Itf14 : Interleaved25
	{
		public Itf14()
		{
			symbolType = 33;
		}

		public override int[] validate(int[] srcValSeq)
		{
			srcValSeq = base.validate(srcValSeq);
			return srcValSeq.Length == 13 ? srcValSeq : null;
		}

		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			return base.convertToHRI(appendCheckSum(msgSeqVal), false);
		}
	}
}
